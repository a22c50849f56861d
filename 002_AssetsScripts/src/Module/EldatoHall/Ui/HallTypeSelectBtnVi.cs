/*
 * Calls its onClick callback with itself when the Button on the same GameObject is clicked, so the
 * handler can read the button's select type and its list of third-party sub-game entries.
 */
using Assets.Scripts.Module.GameH5;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Scripts.Module.EldatoHall.Ui
{
    public class HallTypeSelectBtnVi : MonoBehaviour
    {
        public EHallSelectType selectType;
        public Action<HallTypeSelectBtnVi> onClick;
        //子游戏数据
        public List<ThirdGameItem> thirdSubGameDatas;

        private void Start()
        {
            this.gameObject.GetComponent<Button>().onClick.AddListener(onBtnClick);
        }

        private void onBtnClick()
        {
            if (onClick != null)
            {
                onClick(this);
            }
        }
    }
}
