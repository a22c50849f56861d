/*
 * Spawns an animated icon under this object. CreateIconAnimation loads a prefab by number through
 * ResourceManager, instantiates it as a child of this transform at its origin and unit scale, and
 * starts its UGUISpriteAnimation.
 */
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Tool.iOSTool;
using UnityEngine;

namespace Assets.Scripts.Game.CSD.UI
{
    public class CSDKuangEffect : MonoBehaviour
    {
        public GameObject IconAnimation;
        public GameObject KuangEffect; 
       
        public void CreateIconAnimation(int value) {
            // The number is appended to the prefab path, so 3 loads "Game/CSD/Prefabs/GameIcon3".
            // IconAnimation then points at the newest instance.
            IconAnimation= GameObject.Instantiate(ResourceManager.LoadABGameObject("Game/CSD/Prefabs/GameIcon" + value));

            // SetParent keeps the world position by default, so the local position and scale are
            // reset afterwards to place the icon at this object's origin.
            IconAnimation.transform.SetParent(this.transform);
            IconAnimation.transform.localPosition = Vector3.zero;
            IconAnimation.transform.localScale = Vector3.one;

            IconAnimation.transform.GetComponent<UGUISpriteAnimation>().Play();
        }
    }
}
