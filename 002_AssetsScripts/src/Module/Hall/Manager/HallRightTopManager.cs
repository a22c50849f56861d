/*
 * A singleton that supplies the item list for the hall's right-top area. It builds a new list on
 * each call. MyDontDestroyOnLoad returns false here, while HallNoticeManager returns true.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Hall.Ui;

namespace Assets.Scripts.Module.Hall.Manager
{
    public class HallRightTopManager : AlwaySingle<HallRightTopManager>
    {
        protected override bool MyDontDestroyOnLoad
        {
            get
            {
                return false;
            }
        }
        
        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }

        /// <summary>
        /// Returns two entries, SetUp then Help, each paired with its sprite path. The list is new
        /// on every call.
        /// </summary>
        public List<HallRightItemData> GetHallRightItemDataList(bool smrz)
        {
            return new List<HallRightItemData>
            {
                new HallRightItemData
                {
                    Index = HallRightItemEnum.SetUp,
                    NameSprite = "Image/Hall/img-sz",
                },
                new HallRightItemData
                {
                    Index = HallRightItemEnum.Help,
                    NameSprite = "Image/Hall/img-gz",
                },
            };
        }
    }
}
