/*
 * A singleton that builds the item list for the hall's down area, sorted in ascending Order before
 * it is returned.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Hall.Ui;

namespace Assets.Scripts.Module.Hall.Manager
{
    public class HallDownManager : AlwaySingle<HallDownManager>
    {
        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }

        /// <summary>
        /// Ascending comparison on Order: for example, orders 5 and 3 give 1, so the item with 3
        /// comes first. Equal orders give 0, and List.Sort is not stable, so their relative order
        /// is not kept.
        /// </summary>
        private int SortList(HallDownItemData a, HallDownItemData b)
        {
            if (a.Order > b.Order)
                return 1;
            if (a.Order < b.Order)
                return -1;
            return 0;
        }

        public List<HallDownItemData> GetHallDownItemDataList()
        {
            // New items need an Order value; the sort below decides where they appear, not where
            // they are written here.
            List<HallDownItemData> myList = new List<HallDownItemData>
            {
                new HallDownItemData
                {
                    Index = HallDownItemEnum.More,
                    NameSprite = "Image/Hall/img-more",
                    Order = 5,
                },
            };

            myList.Sort(SortList);
            return myList;
        }
    }
}
