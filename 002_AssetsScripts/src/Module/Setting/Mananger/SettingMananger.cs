/*
 * Keeps two integer choices, SetZhuoZiType and SetBrandType, and stores each in PlayerPrefs under
 * its key. Init reads both back once. SetUpTypeState and SetDownTypeState write PlayerPrefs and
 * the property together, so later reads need no PlayerPrefs lookup. GetUpItemDatas and
 * GetDownItemDatas supply the four-entry lists that SettingPanel's game tab shows, and the two
 * GoTo methods jump to the Setting and GameSetting modules.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Setting.Ui;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Login.Mananger;

namespace Assets.Scripts.Module.Setting.Mananger
{
    public class SettingMananger : AlwaySingle<SettingMananger>
    {
        public int SetZhuoZiType { get; set; }

        public int SetBrandType { get; set; }

        /// <summary>
        /// Changing either key string leaves saved values under the old key, and LoadTypeState then
        /// reads 0 for the new one.
        /// </summary>
        public string ZhuoZiTypeKey="ZhuoZiTypeKey";

        public string BrandTypeKey="BrandTypeKey";

        public void GoToSettingPanel()
        {
            AlwaySingle<ModuleControl>.Instance.JumpModule(HallModuleType.Setting);
        }

        public void GoToGameSettingPanel()
        {
            AlwaySingle<ModuleControl>.Instance.JumpModule(HallModuleType.GameSetting);
        }


        protected override void Init()
        {
            LoadTypeState();
        }

        protected override void OnReset()
        {
        }

        public override void Restart()
        {
            base.Restart();
        }

        private void LoadTypeState()
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so on first run both choices start
            // at 0.
            SetZhuoZiType = UnityEngine.PlayerPrefs.GetInt(ZhuoZiTypeKey);
            SetBrandType = UnityEngine.PlayerPrefs.GetInt(BrandTypeKey);
        }

        public void SetUpTypeState(int index)
        {
            // SetInt alone does not force a write to disk; Unity saves PlayerPrefs on a normal
            // application quit or when PlayerPrefs.Save is called.
            UnityEngine.PlayerPrefs.SetInt(ZhuoZiTypeKey, index);
            SetZhuoZiType = index;
        }

        public void SetDownTypeState(int index)
        {
            UnityEngine.PlayerPrefs.SetInt(BrandTypeKey, index);
            SetBrandType = index;
        }

        public List<GameSettingItemData> GetUpItemDatas()
        {
            // A new list is built on each call. IsUpIndex is 0 for every entry here and 1 in
            // GetDownItemDatas, and that value is what tells the two lists' entries apart.
            return new List<GameSettingItemData>()
            {
                 new GameSettingItemData
                    {
                        ImageUrl="Image/Setting/lan",
                        IsUpIndex=0

                    },
                 new GameSettingItemData
                    {
                        ImageUrl="Image/Setting/lv",
                        IsUpIndex=0

                    },
                  new GameSettingItemData
                    {
                        ImageUrl="Image/Setting/zi",
                        IsUpIndex=0

                    },
                   new GameSettingItemData
                    {
                        ImageUrl="Image/Setting/huang",
                        IsUpIndex=0

                    },
            };
        }

        public List<GameSettingItemData> GetDownItemDatas()
        {
            return new List<GameSettingItemData>()
            {
                 new GameSettingItemData
                    {
                        // Each path here is the matching path from GetUpItemDatas with a trailing
                        // dash, in the same order.
                        ImageUrl="Image/Setting/lan-",
                        IsUpIndex=1

                    },
                 new GameSettingItemData
                    {
                        ImageUrl="Image/Setting/lv-",
                        IsUpIndex=1

                    },
                  new GameSettingItemData
                    {
                        ImageUrl="Image/Setting/zi-",
                        IsUpIndex=1

                    },
                   new GameSettingItemData
                    {
                        ImageUrl="Image/Setting/huang-",
                        IsUpIndex=1

                    },
            };
        }
    
    }
}
