/*
 * Runs one seat widget at a betting table, showing a player's avatar, frame, nickname, VIP badge
 * and gold. Gold is stored in thousandths and shown divided by 1000 with two decimals. Start
 * caches the seat's x position, hooks the avatar click and resets the seat to its empty look, and
 * RefreshPlayer then fills it from a PlayerBase. Seats are told apart by the name of their parent
 * object. Seats "0" and "1" record their shown amount, while seat "7" during settlement rolls its
 * amount back so that ShowAddMoneyText and JumpNumber can animate the change. GetDownChip turns
 * cumulative bet totals into per-round increments, and ChipClear resets them between rounds.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BRNN.Ui;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.DDZ.Manager;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDPlayer
{
    public class LHDPlayerInfo : MonoBehaviour
    {

        //移动的Transform
        public Transform Movetransform;
        //头像
        public Image HeadImg;
        public Text Name;
        //位置
        public int PosIndex;
        public Text Money;
        //玩家数据
        private PlayerBase PlayerBase_;
        //信息界面
        private GameObject m_PlayerMinInfiPanel;
        public Transform m_PlayerMinInfiParent;
        //vip头部
        public Image HeadVIP;
        public Image VIP;
        public GameObject AddMoney;
        public GameObject reduceMoney;
        //玩家id
        public long UserID;
        //移动速度
        private float m_Speed = 0.05F;
        private float m_PosX;
        public GameObject PlayerInfo;
        //筹码筛选字典
        public Dictionary<int, Dictionary<int, int>> m_Chip_Dic;
        //金额显示时间
        private int MoneyShowTime = 3;
        /// <summary>
        /// Runs once, so m_PosX is the world x at that moment, and BetsAnimation always returns the
        /// seat to it.
        /// </summary>
        private void Start()
        {
            m_Chip_Dic = new Dictionary<int, Dictionary<int, int>>();
            m_PosX = this.transform.position.x;
            UGUIEventTriggerListener.Get(HeadImg.gameObject).onClick += HeadImg_onClick;
            DefaultData();
        }
        //默认数据（开局就空位）
        public void DefaultData()
        {
            // The parent must be named with an integer or int.Parse throws; only seats named 5 or
            // lower are reset and hidden at zero scale.
            if (int.Parse(this.transform.parent.name) <= 5)
            {
                this.Name.text = "等待加入...";
                this.Money.text = "0";
                this.HeadVIP.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_1");
                this.HeadImg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_1");
                this.VIP.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_0");
                this.AddMoney.GetComponentInChildren<Text>().text = "";
                this.AddMoney.SetActive(false);
                this.reduceMoney.gameObject.SetActive(false);
                this.gameObject.transform.localScale = Vector3.zero;
            }
        }

        //清除本轮下注缓存
        public void ChipClear()
        {
            m_Chip_Dic.Clear();
        }
        //添加本轮下注
        public int GetDownChip(ChipData _ChipData)
        {
            // Returns only the growth since the last report. For amount 100 and region 2, a Sum of
            // 3 returns 3, then a Sum of 5 returns 2 and stores 5, then 5 again returns 0.
            if (m_Chip_Dic.ContainsKey(_ChipData.Amount))
            {
                var _dic = m_Chip_Dic[_ChipData.Amount];
                if (_dic.ContainsKey(_ChipData.Region))
                {
                    var _data = _dic[_ChipData.Region];
                    var _sum = _ChipData.Sum - _data;
                    if (_sum > 0)
                    {
                        m_Chip_Dic[_ChipData.Amount][_ChipData.Region] = _ChipData.Sum;
                        return _sum;
                    }
                    else
                    {
                        // A total that did not grow leaves the stored value unchanged.
                        return 0;
                    }

                }
                else
                {
                    m_Chip_Dic[_ChipData.Amount][_ChipData.Region] = _ChipData.Sum;
                    return _ChipData.Sum;
                }
            }
            else
            {
                var D = new Dictionary<int, int>();
                D.Add(_ChipData.Region, _ChipData.Sum);
                m_Chip_Dic.Add(_ChipData.Amount, D);
                return _ChipData.Sum;
            }
        }
        //刷新玩家数据
        public void RefreshPlayer(PlayerBase _data, GameObject _PlayerMinInfiPanel)
        {
            // Restores the scale that DefaultData set to zero, so the seat shows again.
            this.gameObject.transform.localScale = Vector3.one;
            PlayerBase_ = _data;
            UserID = PlayerBase_.roleId;
            Name.text = PlayerBase_.nick_name;
            // For example, gold 123456 shows as "123.46".
            Money.text = (PlayerBase_.gold / 1000F).ToString("#0.00");
            // These recorded amounts are the base that ShowAddMoneyText adds winnings to for seats
            // "0" and "1".
            if (transform.parent.name=="0")
            {
                player1_money = float.Parse(Money.text);
            }
            if (transform.parent.name == "1")
            {
                player2_money = float.Parse(Money.text);
            }
            GetPlayerMoneyChange();
            m_PlayerMinInfiPanel = _PlayerMinInfiPanel;
            HeadVIP.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + PlayerBase_.head_frame);
            HeadImg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + PlayerBase_.head_icon);
            // Levels of 9 and above all share the num_vip_9 sprite.
            if (PlayerBase_.vip_level >= 9)
            {
                VIP.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_9");
            }
            else
            {
                VIP.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_" + PlayerBase_.vip_level);
            }
        }
        //结算界面进来金额判断
        public void GetPlayerMoneyChange()
        {
            // Outside settlement this just shows the current gold, so a refresh during settlement
            // must not overwrite the rolled-back amount.
            if (GameSingle<LHDManger>.Instance.RecordGameState == GameState.GameSettlement)
            {
                if (transform.parent.name == "7")
                {
                    // Keeps the amount before rollback so ShowAddMoneyText can restore it.
                    thismoney = float.Parse(Money.text);
                    if (GameSingle<LHDManger>.Instance.SonGameType_==SonGameType.LHD)
                    {
                        // Integer division means the rollback only happens when the own settlement
                        // value is at least 1000. For example, shown 50.00 with value 12000
                        // becomes 38.00.
                        if (GameSingle<LHDManger>.Instance.PBDragonResult_.calc_base.self_calc != null && GameSingle<LHDManger>.Instance.PBDragonResult_.calc_base.self_calc.value / 1000L > 0)
                        {
                            Money.text = (float.Parse(Money.text) - GameSingle<LHDManger>.Instance.PBDragonResult_.calc_base.self_calc.value / 1000F).ToString("#0.00");
                        }
                    }
                    else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
                    {
                        if (GameSingle<LHDManger>.Instance.PBRedBlackResult_.calc_base.self_calc != null && GameSingle<LHDManger>.Instance.PBRedBlackResult_.calc_base.self_calc.value / 1000L > 0)
                        {
                            Money.text = (float.Parse(Money.text) - GameSingle<LHDManger>.Instance.PBRedBlackResult_.calc_base.self_calc.value / 1000F).ToString("#0.00");
                        }
                    }

                }
            }
            else
            {
                Money.text = (PlayerBase_.gold / 1000F).ToString("#0.00");
            }
        }
        //点击头像事件
        private void HeadImg_onClick(GameObject obj)
        {
            // PosIndex -1 disables the click, and 0 opens the online list instead of a profile
            // card.
            if (PosIndex == -1) return;
            if (PosIndex == 0)
            {
                GameSingle<LHDManger>.Instance.OpenPanel(LHDType.OnLine);
                return;
            }
            if (PlayerBase_ == null) return;
            // A new card is only pulled when this seat has none or its card is hidden.
            if (PlayerInfo == null || !PlayerInfo.activeSelf)
            {
                var _Clon = GameSingle<GamePoolManager>.Instance.GetPool("Common/Lobby/Prefab/PlayerInfoItem", Vector3.zero, m_PlayerMinInfiPanel.transform);
                // The pool can hand back a card that another seat still references, so that seat's
                // reference is cleared first and only one seat owns the card.
                for (int i = 0; i < FindObjectsOfType<LHDPlayerInfo>().Length; i++)
                {
                    if (FindObjectsOfType<LHDPlayerInfo>()[i].PlayerInfo != null && _Clon == FindObjectsOfType<LHDPlayerInfo>()[i].PlayerInfo)
                    {
                        FindObjectsOfType<LHDPlayerInfo>()[i].PlayerInfo = null;
                        break;
                    }
                }
                PlayerInfo = _Clon;
                PlayerInfo.GetComponent<LHDPlayerInfoItem>().SetData(PlayerBase_, PosIndex, m_PlayerMinInfiParent);
                NuiTool.RefreshRectTransFrom(PlayerInfo, m_PlayerMinInfiPanel.gameObject);
                // Registers the card with the manager, which later removes these cards when the
                // card's timer ends.
                GameSingle<LHDPlayerManger>.Instance.AddPlayerInfoItemList(PlayerInfo);
            }
        }
        //减去金额
        public void ReduceMoney(float value)
        {
            // The value is in display units. For example, 2.5 removes 2500 from gold.
            if (PlayerBase_ != null)
                PlayerBase_.gold -= (long)(value * 1000);
            if (Money != null)
                Money.text = (PlayerBase_.gold / 1000F).ToString("#0.00");
        }

        //玩家赢的金额增加界面
        public IEnumerator ShowAddMoneyText(float money,bool isthis = false)
        {
            GameDebug.Log("红黑结算金额" + money.ToString());
            // Seat "7" returns to the amount saved before rollback, with gold kept in step.
            if (transform.parent.name == "7")
            {
                Money.text = thismoney.ToString("#0.00");
                PlayerBase_.gold = (long)(thismoney * 1000);
            }
            // Seats "0" and "1" add the win to the amount recorded in RefreshPlayer, and only for
            // a positive result.
            if (transform.parent.name == "0" && money > 0)
            {
                Money.text = (player1_money + money).ToString("#0.00");
                PlayerBase_.gold = (long)((player1_money + money) * 1000);
            }
            if (transform.parent.name == "1" && money > 0)
            {
                Money.text = (player2_money + money).ToString("#0.00");
                PlayerBase_.gold = (long)((player2_money + money) * 1000);
            }
            if (money > 0)
            {

                AddMoney.SetActive(true);
                AddMoney.transform.localPosition = new Vector3(7, 0, 0);
                // Own results show two decimals and play the win sound. Others are truncated to
                // whole units, so 12.8 shows as "+12元".
                if (isthis)
                {
                    AddMoney.GetComponentInChildren<Text>().text = "+" + money.ToString("#0.00") + "元";
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath + LHDAudioType.win_game);
                }
                else
                {
                    AddMoney.GetComponentInChildren<Text>().text = "+" + ((int)money).ToString() + "元";
                }
                // The popup rises to y 30 over one second and is then hidden after MoneyShowTime
                // seconds.
                AddMoney.transform.DOLocalMoveY(30, 1);
                yield return new WaitForSeconds(MoneyShowTime);
                AddMoney.GetComponentInChildren<Text>().text = "";
                AddMoney.SetActive(false);
            }
            else
            {
                reduceMoney.transform.localPosition = new Vector3(-4, -3, 0);
                reduceMoney.GetComponentInChildren<Text>().text = money.ToString("#0.00") + "元";
                reduceMoney.gameObject.SetActive(true);

                reduceMoney.transform.DOLocalMoveY(30, 1);
                yield return new WaitForSeconds(3);
                reduceMoney.gameObject.SetActive(false);
            }
            
        }

        /// <summary>
        /// Amounts shown at refresh for seats "0" and "1", used as the settlement base.
        /// </summary>
        float player1_money=0;
        float player2_money=0;
        //玩家输的金额动画
        public IEnumerator JumpNumber(float value, bool IsAdd = true)
        {
            // Counts in 20 steps: 19 increments, each yielding one frame, and then a snap to the
            // exact target. For example, 10.00 plus 2 shows 10.10 through 11.90, then 12.00.
            if (IsAdd)
            {
                float TempValue = 0;
                float StartValue = float.Parse(Money.text);
                float target = float.Parse(Money.text) + value;
                float lerp = 20;
                float changeValue = (target - StartValue) / lerp;
                TempValue = StartValue;
                for (int i = 0; i < lerp - 1; i++)
                {
                    TempValue += changeValue;
                    Money.text = TempValue.ToString("#0.00");
                    yield return 1;
                }
                TempValue = target;
                Money.text = TempValue.ToString("#0.00");
            }
            else
            {
                float changeValue = 0;
                float target = float.Parse(Money.text);
                float StartValue = float.Parse(Money.text) - value;
                // The step count equals value, capped at 20 once value reaches 50. The text ends
                // at the starting amount minus value.
                if (value >= 50)
                    value = 20;
                float lerp = value;
                float stepValue = (target - StartValue) / lerp;
                changeValue = StartValue;
                for (int i = 0; i < lerp - 1; i++)
                {
                    changeValue -= stepValue;
                    Money.text = changeValue.ToString("#0.00");
                    yield return 1;
                }
                changeValue = StartValue;
                Money.text = changeValue.ToString("#0.00");
            }
        }
        /// <summary>
        /// Seat "7" amount saved before the settlement rollback.
        /// </summary>
        float thismoney;
        //玩家下注动画
        public void BetsAnimation(int _pos)
        {
            // Odd positions jolt left and even ones right by 0.5 world units, then a second tween
            // delayed by half the duration pulls the seat back to m_PosX.
            if (_pos % 2 == 1)
            {
                Movetransform.transform.DOMoveX(m_PosX - 0.5f, m_Speed);
            }
            else
            {
                Movetransform.transform.DOMoveX(m_PosX + 0.5f, m_Speed);
            }
            Movetransform.transform.DOMoveX(m_PosX, m_Speed).SetDelay(m_Speed / 2);
        }

    }
}
