/*
 * Shows the end-of-round result for a DDZ hand. When DDZManager dispatches "RefreshDDZResult", a
 * coroutine first flashes a win or lose image for the local player, or plays the spring effect and
 * doubles the local multiplier. After a pause it fills one row per player with name, base stake,
 * multiplier and gold change, broadcasts the gold changes, and shows the local win/lose layout and
 * sound. A countdown taken from the result, or the continue button, then removes the panel.
 * IsDizhu, IsWin, DIzhuID, GGBeishu and Showtime_ carry state between these steps.
 */
namespace Assets.Scripts.Game.DDZ.UI
{
    using System.Collections;
    using System.Collections.Generic;
    using foundation;
    using Assets.Scripts.Core;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.Card;
    using Assets.Scripts.Game.Common.Card;
    using Assets.Scripts.Game.DDZ;
    using Assets.Scripts.Game.DDZ.Manager;
    using Assets.Scripts.Module.Common.Manager;
    using Assets.Scripts.Module.EldatoHall.Mananger;
    using Assets.Scripts.NetWork.Common;
    using Assets.Scripts.NetWork.DDZ;

    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    public class SettlementPanel : NBasePanel
    {
        // -------------------------------------------------------------------------
        public GameObject Img_NMWin;
        public GameObject Img_NMLose;
        public GameObject Img_DZWin;
        public GameObject Img_DZLose;

        /// <summary>
        /// Hidden at start and shown when CalculationBeishu fills in the result rows.
        /// </summary>
        public GameObject OBJ;

        public GameObject WinAmt;

        public GameObject MyLose;
        public GameObject MyWin;

        public GameObject MyLose_nm_;
        public GameObject MyLose_dz_;

        public GameObject MyWin_nm_;
        public GameObject MyWin_dz_;

        public Button BtnBackGame;
        public Button BtnConGame;
        public Button BtnBeishu;

        public GameObject BeishuPanel; // 倍数
        public Text Qiangdz;
        public Text Zhadan;
        public Text Chuntian;

        public Text DzSum;

        public Text NMname; // 牛蛮名字
        public Text ggBeishu; // 公共倍数文本
        public Text nmBeishu; // 牛蛮倍数文本
        public Text nmSum; // 牛蛮当前总倍数

        /// <summary>
        /// Row 0 always holds the local player; rows 1 onward take the other players in the order
        /// they appear in the result.
        /// </summary>
        public settlementitem[] settPlayer;

        public Button ExitBtn;
        /// <summary>
        /// Set in ShowImg from the duty list, then read by CalculationBeishu and SetFraction to
        /// choose the layout.
        /// </summary>
        private bool IsDizhu;
        /// <summary>
        /// Set only while the local player's result row is processed; if that row is absent it
        /// keeps the value from an earlier round.
        /// </summary>
        private bool IsWin;
        
        /// <summary>
        /// Id from the duty entry whose param2 is 1; compared with each row id to decide which
        /// multiplier that row shows.
        /// </summary>
        private long DIzhuID;
        /// <summary>
        /// Common multiplier, recomputed for every result row even though it depends only on the
        /// result's common values.
        /// </summary>
        private long GGBeishu;
        private long NNbeishu;
        private long NmJiabei = 1;
        /// <summary>
        /// Seconds of delay before the breakdown appears. ShowImg increments it in the spring case,
        /// and the increment persists on this instance for later rounds.
        /// </summary>
        int Showtime_ = 1;
        // -------------------------------------------------------------------------
        public Dictionary<long, long> addgoldlist = new Dictionary<long, long>();
        protected override void OnInit()
        {
            // The listener is added once here and removed again before the panel is removed, in
            // SetTime and OnConGame.
            GameSingle<DDZManager>.Instance.addEventListener("RefreshDDZResult", RefreshData);
        }

        protected override void OnRemove()
        {
        }

        protected override void OnStart()
        {
            Initialization();
        }

        // -------------------------------------------------------------------------
        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialization()
        {
            // Button handlers are wired in OnStart, so they exist only after the panel has
            // started.
            BtnBackGame.onClick.AddListener(OnBackGame);
            BtnConGame.onClick.AddListener(OnConGame);
            BtnBeishu.onClick.AddListener(OnBeishu);
            ExitBtn.onClick.AddListener(OnExitBeishuPanel);

            // All four outcome images start hidden; Img_Amt shows one of them briefly.
            Img_NMWin.SetActive(false);
            Img_NMLose.SetActive(false);
            Img_DZWin.SetActive(false);
            Img_DZLose.SetActive(false);
            OBJ.SetActive(false);
        }
        // -------------------------------------------------------------------------
        /// <summary>
        /// 显示牛人或牛蛮胜负图片
        /// </summary>
        public void RefreshData(EventX x)
        {
            // The event payload must be a PBDDZSynResult; any other type makes the cast throw
            // InvalidCastException.
            var PBDDZSynResult_ = (PBDDZSynResult)x.mData;
            StartCoroutine(ShowImg(PBDDZSynResult_));
        }

        IEnumerator ShowImg(PBDDZSynResult PBDDZSynResult_)
        {
            // When calResult is null or empty, nothing is shown and CalculationBeishu is never
            // reached.
            if (PBDDZSynResult_.calResult != null)
            {
                // Every path through the loop body ends in yield break, so the body runs at most
                // once and the loop acts only as a non-empty check on calResult.
                for (int j = 0; j < PBDDZSynResult_.calResult.Length; j++)
                {
                    // common.three == 2 selects the spring branch. It shows no win/lose image,
                    // only the doubled multiplier and the spring effect.
                    if (PBDDZSynResult_.common.three == 2)
                    {
                        foreach (var id in PBDDZSynResult_.result)
                        {
                            if (id.param1 == CommonManager.UserId)
                            {
                                // The first duty entry with param2 == 1 supplies DIzhuID; if none
                                // matches, DIzhuID keeps its earlier value.
                                foreach (PBFourLong item in PBDDZSynResult_.dutys)
                                {
                                    if (item.param2 == 1)
                                    {
                                        DIzhuID = item.param1;
                                        break;
                                    }
                                }
                                if (DIzhuID == CommonManager.UserId)
                                {
                                    IsDizhu = true;
                                }
                                else
                                {
                                    IsDizhu = false;
                                }
                                break;
                            }
                        }
                        GameDebug.LogGreen("春天");

                        // Doubles the local player's displayed multiplier by parsing its text, so
                        // "3" becomes 6. The text must hold an integer, or int.Parse throws.
                        GameSingle<DDZManager>.Instance.playerPanel_.player[0].UpdateBeishu(int.Parse(GameSingle<DDZManager>.Instance.playerPanel_.player[0].Beishu.text) * 2);
                        GameSingle<DDZManager>.Instance.playerPanel_.player[0].ShowEffectItem_.ShowChuntian();

                        // Both static flags stay off during the pause and are switched back on
                        // before the breakdown is shown.
                        BaseNMaskCollider.IsCollider = false;
                        BaseNMaskCollider.IsColor= false;

                        // The pre-increment makes the first spring pause last 2 seconds instead of
                        // 1. Later timings that read Showtime_ also use the larger value.
                        yield return new WaitForSeconds(++Showtime_);
                        BaseNMaskCollider.IsCollider = true;
                        BaseNMaskCollider.IsColor = true;
                        CalculationBeishu(PBDDZSynResult_);
                        yield break;
                    }

                    foreach (PBFourLong id in PBDDZSynResult_.result)
                    {
                        if (id.param1 == CommonManager.UserId)
                        {
                            foreach (PBFourLong item in PBDDZSynResult_.dutys)
                            {
                                if (item.param2 == 1)
                                {
                                    DIzhuID = item.param1;
                                    break;
                                }
                            }
                            if (DIzhuID == CommonManager.UserId)
                            {
                                IsDizhu = true;
                                // param3 / 1000d >= 0 holds exactly when param3 >= 0, so a zero
                                // change counts as a win.
                                if (id.param3 / 1000d >= 0)
                                {
                                    Img_Amt(Img_DZWin);
                                }
                                else
                                {
                                    Img_Amt(Img_DZLose);
                                }
                            }
                            else
                            {
                                IsDizhu = false;
                                if (id.param3 / 1000d >= 0)
                                {
                                    Img_Amt(Img_NMWin);
                                }
                                else
                                {
                                    Img_Amt(Img_NMLose);
                                }
                            }
                            GameDebug.LogGreen("输赢" + DIzhuID + "//" + IsDizhu + "//" + (id.param3 / 1000d));
                            break;
                        }
                    }
                    // Waits Showtime_ seconds; the image tween lasts 0.3 s less, so it has
                    // finished before the breakdown is shown.
                    yield return new WaitForSeconds(Showtime_);
                    CalculationBeishu(PBDDZSynResult_);
                    yield break;
                }
            }
        }



        // -------------------------------------------------------------------------
        private void Img_Amt(GameObject obj)
        {
            obj.SetActive(true);
            // Lifts the image 30 units, then tweens it to local Y 0 over Showtime_ - 0.3 seconds
            // (0.7 s when Showtime_ is 1) and hides it when done. The end position is 0, not the
            // starting Y.
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y + 30, obj.transform.localPosition.z);
            obj.transform.DOLocalMoveY(0, Showtime_ - 0.3f).OnComplete(() =>
            {
                obj.SetActive(false);
            });

        }
        // -------------------------------------------------------------------------
        /// <summary>
        ///  计算倍数
        /// </summary>
        private void CalculationBeishu(PBDDZSynResult _PBDDZSynResult)
        {
            //玩家倍数
            OBJ.SetActive(true);
            if (_PBDDZSynResult.result != null)
            {
                // Slot index for players other than the local one, starting just after row 0.
                int NMNUM = 1;
                foreach (PBFourLong id in _PBDDZSynResult.result)
                {
                    long param1 = id.param1;
                    long param3 = id.param3;
                    string name_;
                    var p = GameSingle<DDZManager>.Instance.GetIdOutPlayer(param1);
                    // A player that cannot be found still gets a row, named "**".
                    if (p == null)
                    {
                        Debug.LogError("不存在此玩家--SettlementPanel 329");
                        name_ = "**";
                    }
                    else
                    {
                        name_ = p.Name.text;
                    }
                    GameDebug.LogGreen("名称" + name_);
                    bool IS_Dizhu = false;
                    if (_PBDDZSynResult.dutys != null)
                    {
                        // Every duty entry for this player is checked, so the last matching entry
                        // decides IS_Dizhu; a param2 of 1 also updates DIzhuID.
                        foreach (PBFourLong item in _PBDDZSynResult.dutys)
                        {
                            if (item.param1 == param1)
                            {
                                if (item.param2 == 1)
                                {
                                    DIzhuID = item.param1;
                                    IS_Dizhu = true;

                                }
                                else
                                {
                                    IS_Dizhu = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("数据异常--SettlementPanel 353");
                    }
                    // Holds the first calResult param2 for this player, which is read below as
                    // GoJia; later duplicates are ignored.
                    Dictionary<long, long> dzz = new Dictionary<long, long>();
                    if (_PBDDZSynResult.calResult != null)
                    {
                        for (int j = 0; j < _PBDDZSynResult.calResult.Length; j++)
                        {
                            if (_PBDDZSynResult.calResult[j].param1 == param1)
                            {
                                if (!dzz.ContainsKey(param1))
                                {
                                    dzz.Add(param1, _PBDDZSynResult.calResult[j].param2);
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("数据异常--SettlementPanel 369");
                    }

                    // twosum is 1 when common.two is 0 or 1, and (two - 1) * 2 above that; for
                    // example, two = 3 gives 4.
                    long twosum = 0;
                    GGBeishu = 0;
                    if (_PBDDZSynResult.common.two <= 1)
                    {
                        twosum = 1;
                    }
                    if (_PBDDZSynResult.common.two > 1)
                    {
                        twosum = (_PBDDZSynResult.common.two - 1) * 2;
                    }

                    // Example: one = 2, two = 3 and three = 2 give 2 * 4 * 2 = 16.
                    GGBeishu = _PBDDZSynResult.common.one * twosum * _PBDDZSynResult.common.three;
                    GameDebug.LogGreen("公共倍数" + GGBeishu + "/" + _PBDDZSynResult.common.one + "/*/" + twosum + "/" + _PBDDZSynResult.common.two + "/" + _PBDDZSynResult.common.three);
                    if (param1 == CommonManager.UserId)
                    {
                        // A zero change counts as a win.
                        if (param3 >= 0)
                        {
                            IsWin = true;
                        }
                        else
                        {
                            IsWin = false;
                        }
                        long GoJia = 0;
                        // If this player has no calResult entry, no row is filled and SetFraction
                        // is skipped.
                        if (dzz.TryGetValue(param1, out GoJia))
                        {
                            // A zero factor falls back to DDZManager.Difen.
                            if (GoJia == 0)
                            {
                                GoJia = GameSingle<DDZManager>.Instance.Difen;
                            }
                            // The DIzhuID row shows the common multiplier alone, while other rows
                            // show it times GoJia, so 16 with GoJia 2 gives "32".
                            settPlayer[0].Initialization(name_, AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote, param1 == DIzhuID ? GGBeishu.ToString() : (GGBeishu * GoJia).ToString(), param3, IS_Dizhu);
                            // The breakdown receives common.two - 1 and common.three - 1, so a
                            // value of 1 in either is shown as "--".
                            SetFraction(_PBDDZSynResult.common.one, _PBDDZSynResult.common.two - 1, _PBDDZSynResult.common.three - 1, (int)GoJia);
                        }
                    }
                    else
                    {
                        long GoJia = 0;
                        if (dzz.TryGetValue(param1, out GoJia))
                        {
                            if (GoJia == 0)
                            {
                                GoJia = GameSingle<DDZManager>.Instance.Difen;
                            }
                            settPlayer[NMNUM].Initialization(name_, AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote, param1 == DIzhuID ? GGBeishu.ToString() : (GGBeishu * GoJia).ToString(), param3, IS_Dizhu);
                        }
                        // NMNUM advances even when no row was filled, so each slot still follows
                        // the result order.
                        NMNUM++;
                    }

                    // If an id repeats, only its first gold change is kept.
                    if (!addgoldlist.ContainsKey(param1))
                    {
                        addgoldlist.Add(param1, param3);
                    }
                }
                GameSingle<DDZManager>.Instance.simpleDispatch("RefreshPlayerGold", addgoldlist);
            }
            // The outcome layout combines IsDizhu from ShowImg with IsWin from the local player's
            // row.
            if (IsDizhu)
            {
                if (IsWin)
                {

                    WinAmt.SetActive(true);
                    MyWin.SetActive(true);
                    MyWin_dz_.SetActive(true);

                    MyLose.SetActive(false);
                    MyWin_nm_.SetActive(false);
                    MyLose_dz_.SetActive(false);
                    MyLose_nm_.SetActive(false);

                    GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.win, 2);
                }
                else
                {
                    WinAmt.SetActive(false);
                    MyLose.SetActive(true);
                    MyWin.SetActive(false);

                    MyWin_dz_.SetActive(false);
                    MyLose_dz_.SetActive(true);
                    MyWin_nm_.SetActive(false);
                    MyLose_nm_.SetActive(false);

                    GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.lose, 2);
                }
            }
            else
            {
                if (IsWin)
                {

                    WinAmt.SetActive(true);
                    MyWin.SetActive(true);
                    MyWin_dz_.SetActive(false);
                    

                    MyLose.SetActive(false);
                    MyWin_nm_.SetActive(true);
                    MyLose_dz_.SetActive(false);
                    MyLose_nm_.SetActive(false);
                    GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.win, 2);
                }
                else
                {
                    WinAmt.SetActive(false);
                    MyLose.SetActive(true);
                    MyWin.SetActive(false);
                    MyWin_dz_.SetActive(false);

                    MyWin_nm_.SetActive(true);
                    MyLose_dz_.SetActive(false);
                    MyLose_nm_.SetActive(true);
                    GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.lose, 2);
                }
            }

            // The countdown is shortened by the delay already spent, so a countdown of 10 with
            // Showtime_ 1 counts down from 9.
            StartCoroutine(SetTime(_PBDDZSynResult.countdown - Showtime_));
            addgoldlist.Clear();

        }
        // -------------------------------------------------------------------------
        /// <summary>
        ///  返回倒计时
        /// </summary>
        IEnumerator SetTime(float time)
        {
            // Shows the remaining seconds on the continue button's second child and ticks once per
            // second. A start value of 0 or less removes the panel at once.
            while (time > 0)
            {
                BtnConGame.transform.GetChild(1).GetComponent<Text>().text = time.ToString();
                yield return new WaitForSeconds(1);
                time--;

            }
            if (time <= 0)
            {
                // Unity's null check on ExitBtn is false once the button has been destroyed, and
                // in that case none of the cleanup runs.
                if (ExitBtn != null)
                {
                    GameSingle<DDZManager>.Instance.playerPanel_.ShowWaitFor(true);
                    GameSingle<DDZManager>.Instance.removeEventListener("RefreshDDZResult", RefreshData); //避免销毁前再次接收消息
                    RemoveStaticPanel();   // 销毁此窗体
                }
            }
        }
        // -------------------------------------------------------------------------
        /// <summary>
        /// 返回游戏
        /// </summary>
        private void OnBackGame()
        {
            // Sends the exit request to the hall manager; the panel itself is not removed here.
            AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
        }
        // -------------------------------------------------------------------------
        /// <summary>
        /// 继续游戏
        /// </summary>
        private void OnConGame()
        {
            // Runs the same cleanup as the end of the countdown, so either path leaves the same
            // state.
            if (ExitBtn != null)
            {
                GameSingle<DDZManager>.Instance.playerPanel_.ShowWaitFor(true);
                GameSingle<DDZManager>.Instance.removeEventListener("RefreshDDZResult", RefreshData); //避免销毁前再次接收消息
                RemoveStaticPanel();   // 销毁此窗体
            }
        }
        // -------------------------------------------------------------------------
        /// <summary>
        /// 显示倍数
        /// </summary>
        private void OnBeishu()
        {
            // Toggles the multiplier panel; ExitBtn only ever hides it.
            if (BeishuPanel.activeSelf)
            {
                BeishuPanel.SetActive(false);
            }
            else
            {
                BeishuPanel.SetActive(true);
            }
        }
        // -------------------------------------------------------------------------
        /// <summary>
        /// 关闭倍数 界面
        /// </summary>
        private void OnExitBeishuPanel()
        {
            BeishuPanel.SetActive(false);
        }
        // -------------------------------------------------------------------------
        /// <summary>
        /// 统计倍数
        /// </summary>
        private void SetFraction(int qiangdizhu, int zhadan, int chuntian, int NmJiabei_)
        {
            // Child 0 of BeishuPanel is the Dizhu layout and child 1 is the other layout, so the
            // prefab's child order must match.
            if (IsDizhu)
            {
                BeishuPanel.transform.GetChild(0).gameObject.SetActive(true);
                BeishuPanel.transform.GetChild(1).gameObject.SetActive(false);
                DzSum.text = (GGBeishu).ToString();
            }
            else
            {
                BeishuPanel.transform.GetChild(0).gameObject.SetActive(false);
                BeishuPanel.transform.GetChild(1).gameObject.SetActive(true);
                NMname.text = CommonManager.UserData.nick;
                ggBeishu.text = GGBeishu.ToString();
                // A factor of 3 is both displayed and multiplied as 1; with GGBeishu 16, a factor
                // of 2 shows a total of 32.
                if (NmJiabei_ == 3)
                    NmJiabei_ = 1;
                nmBeishu.text = NmJiabei_.ToString();
                nmSum.text = (GGBeishu * NmJiabei_).ToString();
            }
            // Zero shows "--"; any other value shows "x" and the number, so 2 gives "x2".
            Qiangdz.text = qiangdizhu == 0 ? "--" : "x" + qiangdizhu;
            Zhadan.text = zhadan == 0 ? "--" : "x" + zhadan;
            Chuntian.text = chuntian == 0 ? "--" : "x" + chuntian;
        }
    }
}
