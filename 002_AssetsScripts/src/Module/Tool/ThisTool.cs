/*
 * Extension helpers that grey out a graphic by swapping its material, plus a helper that colours
 * an Outline according to ownership.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Tool
{
	public static class ThisTool
    {
        /// <summary>
        /// Loads GreyMaterial when grey is true and otherwise assigns null, which returns the
        /// graphic to its default material; it throws when no MaskableGraphic is found.
        /// </summary>
        public static void SetGrey(this MaskableGraphic trans,bool grey)
        {
            MaskableGraphic mask = trans.GetComponent<MaskableGraphic>();
            if(mask == null)
            {
                throw new Exception("设置灰色材质失败，缺少MaskableGraphic组建");
            }
            mask.material = grey ? ResourceManager.LoadABMaterial("Common/Lobby/Shader/GreyMaterial") : null;
        }

        /// <summary>
        /// Works like the MaskableGraphic overload, but looks the graphic up from a GameObject.
        /// </summary>
        public static void SetGrey(this GameObject trans, bool grey)
        {
            MaskableGraphic mask = trans.GetComponent<MaskableGraphic>();
            if (mask == null)
            {
                throw new Exception("设置灰色材质失败，缺少MaskableGraphic组建");
            }
            mask.material = grey ? ResourceManager.LoadABMaterial("Common/Lobby/Shader/GreyMaterial") : null;
        }

        public static void SetTxetColor(GameObject _obj,bool isMine)
        {
            Outline outLine= _obj.GetComponent<Outline>();
            // Without an Outline this does nothing; isMine picks an orange tint and otherwise a
            // yellow-olive one.
            if (outLine!=null)
            {
                Color _color=new Color();
                if (isMine)
                {
                    _color = new Color(0.92f, 0.443f, 0.243f);
                }
                else
                {
                    _color = new Color(0.698f, 0.674f, 0.25f);
                }
                outLine.effectColor = _color;
            }
        }
    }
}
