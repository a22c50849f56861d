/*
 * Builds the row of selectable chips from configuration and keeps their enabled and selected state
 * in step with a gold amount. SetBetsItem creates the chips and fills Chiplist and
 * GameUIManager._ConfigJson. OnInit subscribes three GameUIManager events whose handlers walk
 * Chiplist by index, and OnRemove unsubscribes them. Chip index i corresponds to button id i+1,
 * and the handlers treat Chiplist as ascending by value. IsFirstBet, reset in OnStart, limits the
 * automatic pick in RefreshBtnIsOn to once per start.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BRNN;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Game.LongHuDou.UI.LongHuDouBG;
using foundation;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace Assets.Scripts.Game.BRNN.Ui
{
    public class ChipPanel : NBasePanel
    {
        List<BetItem> m_BetItemData = new List<BetItem>();//所有筹码集合
        public GameObject ChipParent;//父物体
        public List<BetItem> Chiplist;//创建的筹码对象集合

        int LimitedQuantity = 4; //限制创建的个数
        /// <summary>
        /// 每一轮保留一个刷新
        /// </summary>
        bool IsFirstBet = true;
        protected override void OnStart()
        {
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
            IsFirstBet = true;

        }
        protected override void OnInit()
        {
            GameSingle<GameUIManager>.Instance.addEventListener("RefreshBtnIsOn", RefreshBtnIsOn, 0);
            GameSingle<GameUIManager>.Instance.addEventListener("RefreshSetChipSelect", SetChipSelect, 0);
            GameSingle<GameUIManager>.Instance.addEventListener("RefreshBtnIsOn_", RefreshBtnIsOn_, 0);
           

        }
        protected override void OnRemove()
        {
            GameSingle<GameUIManager>.Instance.removeEventListener("RefreshBtnIsOn", RefreshBtnIsOn);
            GameSingle<GameUIManager>.Instance.removeEventListener("RefreshSetChipSelect", SetChipSelect);
            GameSingle<GameUIManager>.Instance.removeEventListener("RefreshBtnIsOn_", RefreshBtnIsOn_);
        }
        /// <summary>
        /// 初始化创建筹码
        /// </summary>
        public void SetBetsItem(ConfigJson[] ConfigJson_)
        {
            // count both indexes _ConfigJson and caps creation: the check count <= 4 admits five
            // chips, matching the five-slot array.
            int count = 0;//统计创建多少个对象
            // The shared array is replaced on each call, so slots beyond the chips created stay
            // null.
            GameSingle<GameUIManager>.Instance._ConfigJson = new ConfigJson[5];
            for (int i = 0; i < ConfigJson_.Length; i++)
            {
                //是否满足创建条件
                if (ConfigJson_[i].game_type == 2 && count <= 4)
                {
                    //父物体
                    GameObject EmptyGameObject = new GameObject();
                    EmptyGameObject.gameObject.AddComponent<RectTransform>();
                    EmptyGameObject.transform.SetParent(ChipParent.transform);
                    EmptyGameObject.transform.localScale = Vector3.one;
                    EmptyGameObject.transform.localPosition = Vector3.zero;

                    //子物体
                    string sPath = "Common/Chip/Prefab/Chip_";
                    // The prefab is chosen by amount divided by 1000, so an amount of 5000 loads
                    // Chip_5 and names the object 5.
                    GameObject gameObject = GameObject.Instantiate(ResourceManager.LoadABGameObject(sPath + (ConfigJson_[i].amount / 1000).ToString()));
                    gameObject.GetComponent<Image>().raycastTarget = true;
                    gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(123, 123);

                    //添加组件
                    BetItem _betItem = gameObject.AddComponent<BetItem>();
                    gameObject.gameObject.name = (ConfigJson_[i].amount / 1000).ToString();
                    m_BetItemData.Add(_betItem);
                    //实例化数据
                    gameObject.transform.SetParent(EmptyGameObject.transform);
                    gameObject.transform.localScale = Vector3.one;
                    gameObject.transform.localPosition = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);

                    _betItem.SetBetItemDate(ConfigJson_[i], false, ConfigJson_[i].chip_id);
                    GameSingle<GameUIManager>.Instance._ConfigJson[count] = ConfigJson_[i];
                    Chiplist.Add(_betItem);
                    count++;
                }
            }
        }

        public void SetChipSelect(EventX x)
        {
            // mData is the 1-based button id; -1 means no chip is chosen.
            int btnid = (int)x.mData;

            if (btnid == -1) return;

            for (int i = 0; i < Chiplist.Count; i++)
            {
                // Selects only chip btnid - 1, and only while gold divided by 1000 is strictly
                // greater than its BetsValue. This reads PBBankerRoomInfo_, so that must be set.
                if ((btnid - 1) == i && (((float)GameSingle<GameUIManager>.Instance.PBBankerRoomInfo_.self_info.gold / 1000) > Chiplist[i].BetsValue))
                {
                    Chiplist[i].SetBetsState(true);

                    Chiplist[i].gameObject.GetComponent<Toggle>().isOn = true;
                }
            }
        }

        /// <summary>
        /// 刷新按钮点击状态
        /// </summary>
        public void RefreshBtnIsOn(EventX x)
        {
            GameDebug.LogGreen("測試看看這裡觸發222222222喔！！！");
            float goldnum = (float)x.mData;//收到的金额
            bool isOn = false;
            for (int i = 0; i < Chiplist.Count; i++)
            {
                if (goldnum == 0)
                {
                    Chiplist[i].SetBetsState(false);
                    continue;
                }
                // A chip is enabled when its value fits in a tenth of goldnum: with 500 and values
                // 1, 5, 10, 50, 100, all but 100 are enabled. Zero gold disables every chip and
                // leaves isOn false.
                if (Chiplist[i].BetsValue <= (goldnum / 10))
                {

                    Chiplist[i].SetBetsState(true);

                    isOn = true;
                }
                else
                {
                    Chiplist[i].SetBetsState(false);
                }
            }

            if (isOn)
            {
                //金砖从加载进来就升序排列好的
                for (int i = (Chiplist.Count - 1); i >= 0; i--)
                {
                    if (Chiplist[i].BetsValue <= (goldnum / 10) && IsFirstBet)
                    {
                        Chiplist[i].GetComponent<BetItem>().OnToggleClick(true);
                        GameDebug.LogGreen("我被點擊到了喔   " + Chiplist[i].BetsValue);
                        IsFirstBet = false;
                    }

                }
            }
        }

        public void RefreshBtnIsOn_(EventX x)
        {
            float goldnum = (float)x.mData;//收到的金额

            int index = 0;
            for (int i = 0; i < Chiplist.Count; i++)
            {
                // BesSum is added to each chip's value here, and index ends at the last affordable
                // chip. With goldnum 300, BesSum 10 and values 1, 5, 10, 50, the cap is 30 and
                // index becomes 2.
                if (Chiplist[i].BetsValue + GameSingle<GameUIManager>.Instance.BesSum <= (goldnum / 10))
                {
                    Chiplist[i].SetBetsState(true);
                    index = i;
                }
                else
                {
                    Chiplist[i].SetBetsState(false);
                }
                // Inside the loop, goldnum below 50 turns each chip off regardless of the
                // affordability result.
                if (goldnum == 0 || goldnum < 50)
                {
                    Chiplist[i].SetBetsState(false);
                }
            }
            // index stays 0 when nothing qualifies, so this test also covers that case, and
            // Chiplist must hold at least one chip. Setting btnid to -1 marks that no chip is
            // chosen.
            if (goldnum == 0 || Chiplist[index].BetsValue + GameSingle<GameUIManager>.Instance.BesSum > (goldnum / 10))
            {
                Chiplist[index].SetBetsState(false);
                Chiplist[index].gameObject.GetComponent<Toggle>().isOn = false;

                GameSingle<GameUIManager>.Instance.btnid = -1;
            }
            else
            {
                // When the chosen button id is at or above the highest affordable chip, selection
                // moves down to that chip and its data is sent: btnid 4 with index 2 selects the
                // third chip.
                if ((index + 1) <= GameSingle<GameUIManager>.Instance.btnid)
                {
                    Chiplist[index].SetBetsState(true);
                    Chiplist[index].gameObject.GetComponent<Toggle>().isOn = true;
                    Chiplist[index].ActiveSendData();
                }
            }

        }
    }
}
