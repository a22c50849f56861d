/*
 * Builds the chip buttons for game type 23 and keeps which ones can be used in step with the
 * player's money. SetBetsItem creates up to eight chips and records their configs in
 * GameUIManager._ConfigJson. RefreshBtnIsOn and RefreshBtnIsOn_ enable the chips the money covers,
 * then let SetChipSelect reselect the chip stored in GameUIManager.Btnid. Money is passed scaled
 * by 1000 and compared against chip values after dividing.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Game.LongHuDou.UI.LongHuDouBG;
using Assets.Scripts.Game.BJL.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.BJL.UI
{
    public class ChipPanel : NBasePanel
    {
        public GameObject ChipParent;

        public List<BetItem> Chiplist;

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void OnStart()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
        }

        /// <summary>
        /// Takes only configs with game_type 23, at most eight, to fill the eight-slot _ConfigJson
        /// array created anew on each call; Chiplist is appended to, not cleared. Each chip sits in
        /// its own RectTransform holder under ChipParent, and its prefab suffix and object name are
        /// amount / 1000, e.g. amount 5000 gives Chip__5.
        /// </summary>
        public void SetBetsItem(ConfigJson[] ConfigJson_)
        {
            var k = 0;
            GameSingle<GameUIManager>.Instance._ConfigJson = new ConfigJson[8];
            for (var i = 0; i < ConfigJson_.Length; i++)
            {
                if (ConfigJson_[i].game_type == 23 && k <= 7)
                {
                    var _obj = new GameObject();
                    _obj.gameObject.AddComponent<RectTransform>();
                    _obj.transform.SetParent(ChipParent.transform);
                    _obj.transform.localScale = Vector3.one;
                    _obj.transform.localPosition = Vector3.zero;
                    _obj.transform.localRotation = Quaternion.Euler(Vector3.zero);

                    var str = "Common/Chip/Prefab/Chip__";

                    var obj = Object.Instantiate(
                        ResourceManager.LoadABGameObject(str + (ConfigJson_[i].amount / 1000)));
                    obj.GetComponent<Image>().raycastTarget = true;
                    obj.GetComponent<RectTransform>().sizeDelta = new Vector2(123f, 123f);
                    var Item = obj.AddComponent<BetItem>();
                    obj.gameObject.name = (ConfigJson_[i].amount / 1000).ToString();
                    obj.transform.SetParent(_obj.transform);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = new Vector3(obj.transform.position.x, obj.transform.position.y, 0f);
                    Item.SetBetItemDate(ConfigJson_[i], false, ConfigJson_[i].chip_id);
                    Item.GetComponent<Image>().SetNativeSize();
                    GameSingle<GameUIManager>.Instance._ConfigJson[k] = ConfigJson_[i];
                    Chiplist.Add(Item);
                    k++;
                    obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
                }
            }
        }

        /// <summary>
        /// Selects chip x counted from 1, with -1 meaning the first, and fires its toggle handler,
        /// but only if the money exceeds 50 units and that chip's value; x of 0 or past the end
        /// selects nothing.
        /// </summary>
        public void SetChipSelect(int x)
        {
            var m_X = x;
            if (m_X == -1)
            {
                m_X = 1;
            }

            for (var i = 0; i < Chiplist.Count; i++)
            {
                if (GameSingle<GameUIManager>.Instance.ThisMoney / 1000f > 50 &&
                    (m_X - 1) == i &&
                    GameSingle<GameUIManager>.Instance.ThisMoney / 1000f > Chiplist[i].BetsValue)
                {
                    Chiplist[i].SetBetsState(true);
                    Chiplist[i].gameObject.GetComponent<Toggle>().isOn = true;
                    GameDebug.LogGreen("預設下注成功  " + m_X);
                    Chiplist[i].gameObject.GetComponent<BetItem>().OnToggleClick(true);
                }
            }
        }

        /// <summary>
        /// The rebet button is updated once per cleared DeskPanel.IsSavedBet flag: opaque and
        /// enabled when GameUIManager holds saved bets, half transparent and disabled otherwise.
        /// </summary>
        public void RefreshBtnIsOn(float x = 0f)
        {
            var flag = false;

            //续押按钮显示
            DeskPanel _panel = FindObjectOfType<DeskPanel>();

            if (_panel && !_panel.IsSavedBet)
            {
                _panel.IsSavedBet = true;
                GameDebug.LogGreen("測試刷新籌碼顯示  儲存下注資訊數量 " + FindObjectOfType<GameUIManager>().SavedBetInfo.Count);
                if (FindObjectOfType<GameUIManager>().SavedBetInfo.Count > 0)
                {
                    GameDebug.LogGreen("測試續押按鈕開啟了！！！！");
                    _panel.RebetBtn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    _panel.RebetBtn.enabled = true;
                }
                else
                {
                    GameDebug.LogGreen("測試續押按鈕關閉了！！！！");
                    _panel.RebetBtn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    _panel.RebetBtn.enabled = false;
                }
            }

            var xx = x / 1000f;
            for (var i = 0; i < Chiplist.Count; i++)
            {
                // Under 50 units every chip is disabled; otherwise each chip is enabled when its
                // value fits, e.g. x 120000 gives 120 and enables chips of 10 and 100 but not 500.
                // Any enabled chip leads to reselecting Btnid.
                if (xx == 0 || xx < 50)
                {
                    Chiplist[i].SetBetsState(false);
                }
                else
                {
                    if (Chiplist[i].BetsValue <= xx)
                    {
                        flag = true;
                        Chiplist[i].SetBetsState(true);
                    }
                    else
                        Chiplist[i].SetBetsState(false);
                }
            }

            if (flag)
            {
                SetChipSelect(GameSingle<GameUIManager>.Instance.Btnid);
            }
        }


        /// <summary>
        /// Same chip rule but needs more than 50 units, and temp ends at the last chip that fits,
        /// or 0 when none does.
        /// </summary>
        public void RefreshBtnIsOn_(float x)
        {
            var flag = false;

            var xx = x / 1000f;
            var temp = 0;
            GameDebug.LogRed("money" + xx);
            if (xx > 50)
            {
                for (var i = 0; i < Chiplist.Count; i++)
                {
                    if (Chiplist[i].BetsValue <= xx)
                    {
                        Chiplist[i].SetBetsState(true);
                        temp = i;
                        flag = true;
                    }
                    else
                        Chiplist[i].SetBetsState(false);

                    if (xx == 0 || xx < 50)
                    {
                        Chiplist[i].SetBetsState(false);
                    }
                }

                // True only when no chip fits, since temp is then 0 and chip 0 exceeds the money;
                // the selection is cleared and Btnid reset to -1.
                if (xx == 0 || Chiplist[temp].BetsValue > xx)
                {
                    Chiplist[temp].SetBetsState(false);
                    Chiplist[temp].gameObject.GetComponent<Toggle>().isOn = false;
                    GameSingle<GameUIManager>.Instance.Btnid = -1;
                }
                else if (temp + 1 <= GameSingle<GameUIManager>.Instance.Btnid)
                {
                    // When Btnid points at or beyond the last affordable chip, that chip is
                    // switched on; e.g. with chips 1, 10, 100, 60 units and Btnid 3, chip 10 is
                    // turned on and SetChipSelect then skips the unaffordable 100.
                    Chiplist[temp].SetBetsState(true);
                    Chiplist[temp].gameObject.GetComponent<Toggle>().isOn = true;
                }
            }
            else
            {
                for (var i = 0; i < Chiplist.Count; i++)
                {
                    Chiplist[i].SetBetsState(false);
                }
            }

            if (flag)
            {
                SetChipSelect(GameSingle<GameUIManager>.Instance.Btnid);
            }
        }
    }
}
