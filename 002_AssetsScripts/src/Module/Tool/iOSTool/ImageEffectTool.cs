using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Tool.iOSTool
{
    /// <summary>
    /// 图片色调/对比度效果, kept as properties of the image's material.
    /// </summary>
    public static class ImageEffectTool
    {
        private const string ToneIntensity = "_ToneIntensity";
        private const string Contrast = "_Contrast";

        /// <summary>
        /// Gives the image its own copy of its material, so its effect values do not reach other images.
        /// </summary>
        public static void CloneSelfMaterial(this Image image)
        {
            image.material = new Material(image.material);
        }

        /// <summary>
        /// No tone and normal contrast.
        /// </summary>
        public static void ResetDefaultImageEffect(this Image image)
        {
            image.SetToneIntensity(0);
            image.SetContrast(1);
        }

        public static void SetToneIntensity(this Image image, float intensity)
        {
            image.material.SetFloat(ToneIntensity, intensity);
        }

        public static void SetContrast(this Image image, float contrast)
        {
            image.material.SetFloat(Contrast, contrast);
        }
    }
}
