/*
 * End-of-round settlement popup for BRNN. On each "RefreshShowSettlement" event it reads a
 * PBNiu100Result and shows a win, lose or even result for the local player (as banker or as
 * bettor). It also shows the banker's name, avatar and net amount, and up to three ranked players.
 * The panel is shown and hidden by changing its scale while it stays active, and the shared
 * BaseNMaskCollider flags are switched on and off with it. An 8-second countdown on the Continue
 * button, or a click on it, hides the panel again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BRNN.Ui;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.Game.Common;
using foundation;
using Assets.Scripts.NetWork.BRNN;
using LitJson;

namespace Assets.Scripts.Game.BRNN.UI
{
    public class BRNNWin_LosePanel : NBasePanel
    {
        public GameObject Win_Img;  //胜利框

        public GameObject Lose_Img; //失败框


        /// <summary>
        /// Shown instead of the win and lose frames when the local player's settled value is
        /// exactly zero.
        /// </summary>
        public GameObject Baimang_Img;

        public Text My_WinText;//赢得的钱

        public Text My_LoseTest;//输掉的钱

        public Image frale_this;    //自己的头框

        public Image icon_this; //自己的头像

        public Image frale_zhuang;//庄家的头框

        public Image icon_zhuang;//庄家的头像

        public Text zhuang_name;    //庄家的名称

        public Text zhuang_addmoney;//庄家加的钱

        /// <summary>
        /// Ranking slots indexed by rank: Sort fills only slots 0 to 2, so at least three must be
        /// assigned.
        /// </summary>
        public BRNNSettlementInfoitem[] BRNNSettlementInfoitem_;//玩家结算排名的 item

        public Button Continue;


        /// <summary>
        /// Starts hidden: all result frames off, texts empty, scale zero and the mask flags
        /// cleared. The object stays active, so SetShowData can still start its coroutine later.
        /// </summary>
        protected override void OnStart() {
            Win_Img.SetActive(false);

            Lose_Img.SetActive(false);

            Baimang_Img.SetActive(false);

            My_WinText.text = "";

            My_LoseTest.text = "";

            Continue.GetComponentInChildren<Text>().text = "";//便倒计时数字

            zhuang_name.text = "";

            zhuang_addmoney.text = "";

            Continue.onClick.AddListener(Exit);

            gameObject.transform.localScale = Vector3.zero;

            BaseNMaskCollider.IsCollider = false;

            BaseNMaskCollider.IsColor = false;
            for (int i = 0; i < BRNNSettlementInfoitem_.Length; i++) {
                BRNNSettlementInfoitem_[i].gameObject.SetActive(false);
            }
        }

        protected override void OnInit() {
            // The listener is added in OnInit and removed in OnRemove with the same delegate, so
            // the subscription lasts as long as the panel.
            GameSingle<GameUIManager>.Instance.addEventListener("RefreshShowSettlement", SetShowData);
        }

        protected override void OnRemove() {
            GameSingle<GameUIManager>.Instance.removeEventListener("RefreshShowSettlement", SetShowData);
        }

        /// <summary>
        /// Amounts arrive scaled by 1000 and are shown with two decimals. For example, 12500
        /// becomes "+12.50元" and -3000 becomes "-3.00元".
        /// </summary>
        public void SetShowData(EventX x) {

            PBNiu100Result data = (PBNiu100Result)x.mData;
            gameObject.transform.localScale = Vector3.one;
            BaseNMaskCollider.IsCollider = true;
            BaseNMaskCollider.IsColor = true;

            // ThisISZhuang picks whose figure is the local player's result: banker_calc when the
            // player is banker, otherwise self_calc. Either way the player's own frame and icon
            // come from self_info.
            if (!GameSingle<GameUIManager>.Instance.ThisISZhuang)    //若自己非庄
            {
                // A null self_calc means no settled value for the player. The own-result frames,
                // texts and avatar are then left as they were.
                if (data.calc_base.self_calc != null) { //自己是否下注
                    if (data.calc_base.self_calc.value / 1000f > 0f) {
                        Win_Img.SetActive(true);

                        Lose_Img.SetActive(false);

                        Baimang_Img.SetActive(false);

                        My_LoseTest.text = "";

                        My_WinText.text = "+" + (data.calc_base.self_calc.value / 1000f).ToString("#0.00") + "元";

                        AlwaySingle<Manager.Audio.AudioManager>.Instance.PlayAloneSound(GameSingle<GameUIManager>.Instance.AudioPath + BRNNAudioType.win);
                    } else if (data.calc_base.self_calc.value / 1000f < 0f) {
                        Lose_Img.SetActive(true);

                        Win_Img.SetActive(false);

                        Baimang_Img.SetActive(false);

                        My_WinText.text = "";

                        My_LoseTest.text = (data.calc_base.self_calc.value / 1000f).ToString("#0.00") + "元";  //输

                        AlwaySingle<Manager.Audio.AudioManager>.Instance.PlayAloneSound(GameSingle<GameUIManager>.Instance.AudioPath + BRNNAudioType.lose);
                    } else {
                        Baimang_Img.SetActive(true);

                        Win_Img.SetActive(false);

                        Lose_Img.SetActive(false);

                        My_WinText.text = "";

                        My_LoseTest.text = "";

                        AlwaySingle<Manager.Audio.AudioManager>.Instance.PlayAloneSound(GameSingle<GameUIManager>.Instance.AudioPath + BRNNAudioType.valid);
                    }

                    frale_this.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + data.calc_base.self_info.head_frame.ToString());

                    icon_this.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + data.calc_base.self_info.head_icon.ToString());
                }
            } else {
                if (data.calc_base.banker_calc != null) {
                    if (data.calc_base.banker_calc.value / 1000f > 0f) {
                        Win_Img.SetActive(true);

                        Lose_Img.SetActive(false);

                        Baimang_Img.SetActive(false);

                        My_LoseTest.text = "";

                        My_WinText.text = "+" + (data.calc_base.banker_calc.value / 1000f).ToString("#0.00") + "元";
                        AlwaySingle<Manager.Audio.AudioManager>.Instance.PlayAloneSound(GameSingle<GameUIManager>.Instance.AudioPath + BRNNAudioType.win);
                    } else if (data.calc_base.banker_calc.value / 1000f < 0f) {
                        Lose_Img.SetActive(true);

                        Win_Img.SetActive(false);

                        Baimang_Img.SetActive(false);

                        My_WinText.text = "";

                        My_LoseTest.text = (data.calc_base.banker_calc.value / 1000f).ToString("#0.00") + "元";  //输
                        AlwaySingle<Manager.Audio.AudioManager>.Instance.PlayAloneSound(GameSingle<GameUIManager>.Instance.AudioPath + BRNNAudioType.lose);
                    } else {
                        Baimang_Img.SetActive(true);

                        Win_Img.SetActive(false);

                        Lose_Img.SetActive(false);

                        My_WinText.text = "";

                        My_LoseTest.text = "";
                        AlwaySingle<Manager.Audio.AudioManager>.Instance.PlayAloneSound(GameSingle<GameUIManager>.Instance.AudioPath + BRNNAudioType.valid);
                    }
                    frale_this.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + data.calc_base.self_info.head_frame.ToString());

                    icon_this.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + data.calc_base.self_info.head_icon.ToString());
                }
            }

            // The banker block runs for every player, not only the banker. It is skipped entirely
            // when banker_calc is null, so the previous round's banker texts stay.
            if (data.calc_base.banker_calc != null) {
                // The key "系统" marks the system banker, shown as "系统庄". Other keys are shown as
                // the banker's name, and their avatar is set only when bank_info is present.
                if (data.calc_base.banker_calc.key == "系统") {
                    zhuang_name.text = "系统庄";
                    frale_zhuang.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + data.calc_base.bank_info.bank_player.head_frame.ToString());
                    icon_zhuang.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + data.calc_base.bank_info.bank_player.head_icon.ToString());

                } else {
                    zhuang_name.text = data.calc_base.banker_calc.key;
                    if (data.calc_base.bank_info != null) {
                        frale_zhuang.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + data.calc_base.bank_info.bank_player.head_frame.ToString());
                        icon_zhuang.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + data.calc_base.bank_info.bank_player.head_icon.ToString());
                    }
                }
                // A "+" is added only for positive values, so zero shows "0.00" and losses keep
                // their minus sign.
                if (data.calc_base.banker_calc.value / 1000f > 0f) {
                    zhuang_addmoney.text = "+" + (data.calc_base.banker_calc.value / 1000f).ToString("#0.00");
                } else {
                    zhuang_addmoney.text = (data.calc_base.banker_calc.value / 1000f).ToString("#0.00");
                }
            }

            if (data.calc_base.showPlayerResult != null) {
                Sort(data.calc_base.showPlayerResult);
            }
            // The panel starts its 8-second auto-close and then clears ThisInput and ThisISZhuang.
            // ThisISZhuang must therefore be set again before the next settlement arrives, or the
            // player is treated as a non-banker.
            StartCoroutine(SetTime(8));
            GameSingle<GameUIManager>.Instance.ThisInput = false;
            GameSingle<GameUIManager>.Instance.ThisISZhuang = false;

        }

        /// <summary>
        /// Decrements before displaying, so the button shows 7 down to 0, one second apart. After
        /// showing 0 it waits one more second and then calls Exit, 8 seconds in all for time 8.
        /// </summary>
        public IEnumerator SetTime(int time) {

            while (time > 0) {
                time--;
                Continue.GetComponentInChildren<Text>().text = time.ToString();
                yield return new WaitForSeconds(1);
            }
            if (time <= 0) {
                Exit();
            }
        }

        /// <summary>
        /// Hides the ranking slots, clears the mask flags and scales the panel to zero. It is
        /// reached from the Continue button or the countdown.
        /// </summary>
        void Exit() {

            for (int i = 0; i < BRNNSettlementInfoitem_.Length; i++) {
                BRNNSettlementInfoitem_[i].gameObject.SetActive(false);
            }
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
            gameObject.transform.localScale = Vector3.zero;
        }

        /// <summary>
        /// Selection sort, descending by value, over the non-zero entries only. Entries with
        /// negative values stay in and can rank. Example: values [5000, 0, -2000, 9000] filter to
        /// [5000, -2000, 9000], sort to [9000, 5000, -2000] and fill slots 0 to 2 with 9.00, 5.00
        /// and -2.00.
        /// </summary>
        public void Sort(PBPairLong[] list) { //排序筛选出收获的前三

            List<PBPairLong> validList = new List<PBPairLong>();
            for (int j = 0; j < list.Length; j++) {
                if (list[j].value != 0) {
                    validList.Add(list[j]);
                }
            }

            // An empty or all-zero list shows no ranking at all.
            if (validList.Count == 0) {
                return;
            }
            for (int i = 0; i < validList.Count - 1; i++) {
                int max = i;
                for (int j = i + 1; j < validList.Count; j++) {
                    if (validList[j].value > validList[max].value) {
                        max = j;
                    }
                }
                PBPairLong t = validList[max];
                validList[max] = validList[i];
                validList[i] = t;
            }
            for (int i = 0; i < validList.Count; i++) {
                if (i < 3) {
                    // A player that playerPanel cannot find by key leaves its slot hidden. Later
                    // ranks do not shift up, so slot i always means rank i+1.
                    if (GameSingle<GameUIManager>.Instance.playerPanel.GetPlayerId(validList[i].key) != null) {
                        BRNNSettlementInfoitem_[i].SetInfoData(GameSingle<GameUIManager>.Instance.playerPanel.GetPlayerId(validList[i].key).head_frame.sprite,
                            GameSingle<GameUIManager>.Instance.playerPanel.GetPlayerId(validList[i].key).headImg.sprite,
                            validList[i].key,
                            validList[i].value / 1000f);
                        BRNNSettlementInfoitem_[i].gameObject.SetActive(true);
                    }
                }
            }
        }

    }
}
