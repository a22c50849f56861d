/*
 * Loads a prefab from the asset bundle by path, instantiates it under the given parent and runs
 * NuiTool.InitPrefabs on the copy; candy creation also attaches a TGView and sets its type.
 */
using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.View;
using UnityEngine;

namespace Assets.Scripts.Game.TGPD.Mananger
{
    public class TGPrefabMananger : GameSingle<TGPrefabMananger>
    {
        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }

        public TGView CreateTg(TGTypeEnum type, Transform parent)
        {
            // The path ends with the enum's integer value, so a type whose value is 3 loads
            // "Game/TGPD/Prefabs/Tg/3".
            var go = ResourceManager.LoadABGameObject("Game/TGPD/Prefabs/Tg/" + ((int)type));
            // A missing prefab throws instead of returning null, so callers never get a view
            // without a model.
            if (go == null)
                throw  new Exception("无这种糖果："+type);
            var temp = GameObject.Instantiate(go);
            temp.transform.SetParent(parent);
            NuiTool.InitPrefabs(temp);
            var tgView = temp.AddComponent<TGView>();
            tgView.SetType(type);
            return tgView;
        }

        public void CreateTdDieTx(Transform parent)
        {
             var go = ResourceManager.LoadABGameObject("Game/TGPD/Prefabs/Tx/UIEffect_028");
            var temp = GameObject.Instantiate(go);
            temp.transform.SetParent(parent);
            NuiTool.InitPrefabs(temp); 
        }

        public void CreateTdWu(Transform parent)
        {
            var go = ResourceManager.LoadABGameObject("Game/TGPD/Prefabs/Tx/Wu");
            var temp = GameObject.Instantiate(go);
            temp.transform.SetParent(parent);
            NuiTool.InitPrefabs(temp);
            // The offset is set after parenting, so it is relative to the parent.
            temp.transform.localPosition=new Vector3(7,-22,0);
            // This effect removes itself after 1.35 seconds.
            GameObject.Destroy(temp,1.35f);
        } 
    }
}
