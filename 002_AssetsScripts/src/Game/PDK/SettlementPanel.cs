/*
 * Shows the end-of-round result for the table in two stages. ShowImg reads the server's result
 * entries, updates each known player's money, marks seats whose param4 is 4, and picks one banner
 * for the local player from param4 and param3. Img_Amt then drops that banner in, waits Showtime_
 * seconds, hides all banners and calls SettlementData. SettlementData fills one row per player,
 * with the local player always in row 0, and starts settime, which counts down and closes the
 * panel into the wait state. The leave and play-again buttons clear the seat markers before
 * closing.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.Common.Card;
using Assets.Scripts.Game.Common.DDZPDK;
using Assets.Scripts.Game.NNCommon;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.NetWork.PDK;
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.PDK
{
    public class SettlementPanel : NBasePanel
    {
        #region  设置图片

        /// <summary>
        /// Large result banners. Inta hides them by scaling them to zero, and ShowImg with Img_Amt
        /// reveals at most one. OBJ is the result table container, which stays inactive while a
        /// banner plays.
        /// </summary>
        public GameObject Img_win, Img_lose, Img_Beiguanle, Img_Fanguanle, Img_Beibaopei, Img_Baopei, Img_Danguan, Img_Shuangguan, OBJ;
        #endregion

        #region items
        public GameObject win;//胜利标志
        public GameObject lose;//失败标志

        public GameObject leaveGame;//离开游戏

        public GameObject playAgain;//再来一局
        public Text TiemText;//时间


        #endregion
        #region gameobject
        /// <summary>
        /// One row per player: index 0 is always the local player, and the others fill from index 1
        /// in result order. Each row needs Text on children 0 to 3 (name, base stake, param2,
        /// score) and an Image on child 4 for the status icon.
        /// </summary>
        public GameObject[] SettlementPlay;
        #endregion
        /// <summary>
        /// Sprite folder prefix; SetImgState appends a sprite name to it.
        /// </summary>
        private string Path = "Game/PDK/Image/";
        /// <summary>
        /// Seconds the banner stays up before the table appears. settime subtracts this from the
        /// server countdown, so the banner time and the visible count together span countdowm
        /// seconds.
        /// </summary>
        private int Showtime_ = 2;
        #region init
        protected override void OnInit()
        {
            UGUIEventTriggerListener.Get(leaveGame).onClick += LeaveGame;
            UGUIEventTriggerListener.Get(playAgain).onClick += PlayAgain;
        }

        #endregion
        #region  remove
        protected override void OnRemove()
        {

        }
        #endregion
        #region on start
        protected override void OnStart()
        {
        }
        #endregion
        #region  关掉所有要显示的大标志
        /// <summary>
        /// Scaling to zero hides the banners but keeps them active, so Img_Amt can show one again
        /// just by scaling it back to one.
        /// </summary>
        private void Inta()
        {
            Img_win.transform.localScale = Vector3.zero;
            Img_lose.transform.localScale = Vector3.zero;
            Img_Beiguanle.transform.localScale = Vector3.zero;
            Img_Fanguanle.transform.localScale = Vector3.zero;
            Img_Beibaopei.transform.localScale = Vector3.zero;
            Img_Baopei.transform.localScale = Vector3.zero;
            Img_Danguan.transform.localScale = Vector3.zero;
            Img_Shuangguan.transform.localScale = Vector3.zero;
            OBJ.SetActive(false);
        }

        #endregion

        #region 更新显示


        /// <summary>
        /// obj keeps the banner chosen by the last local-player entry. If no entry chooses one, it
        /// stays null and Img_Amt only waits before showing the table.
        /// </summary>
        public void ShowImg(PBSynResult Packer)
        {
            GameObject obj = null;
            foreach (var nn in Packer.result)
            {
                // Player lookup can return null for unknown ids, so the money update is guarded;
                // the param4 == 4 branch below is guarded the same way.
                if (GameSingle<GameUIManager>.Instance.GetIDOutPlayer(nn.param1))
                {
                    // param3 is scaled by 1000 for display, e.g. 1500 becomes 1.50 as in the rows below.
                    GameSingle<GameUIManager>.Instance.GetIDOutPlayer(nn.param1).UpdataMoney(nn.param3 / 1000F);
                }
                // The param4 value 4 is checked before the local-player test, so such an entry
                // gets the Laofang marker on its seat instead of a banner.
                if (nn.param4 == 4)
                {
                    var marked = GameSingle<GameUIManager>.Instance.GetIDOutPlayer(nn.param1);
                    if (marked)
                    {
                        marked.ShowEffectItem_.Show_img(ShowImgType.Laofang,true);
                    }
                }
                else if (nn.param1 == CommonManager.UserId)
                {
                    GameDebug.LogYellow("结算" + (int)nn.param4 + "输赢" + nn.param3 / 1000f);
                    switch ((int)nn.param4)
                    {

                        // Case 0 picks a banner by the sign of param3, and a zero param3 picks the
                        // win banner here.
                        case 0:
                            if (nn.param3 / 1000d >= 0)
                            {
                                obj = Img_win;
                            }
                            else
                            {
                                obj = Img_lose;
                            }
                            break;
                        case 1:
                            obj = Img_Baopei;
                            break;
                        case 2:
                            obj = Img_Danguan;
                            break;
                        case 3:
                            obj = Img_Shuangguan;
                            break;
                        case 4:
                            obj = Img_Beiguanle;
                            break;
                        case 5:
                            obj = Img_Fanguanle;
                            break;



                    }
                }
            }
            // The coroutine starts even when obj is null, so the table still appears after the
            // delay.
            StartCoroutine(Img_Amt(obj, Packer));


        }


        IEnumerator Img_Amt(GameObject obj, PBSynResult Packer)
        {
            if (obj != null)
            {
                GameDebug.LogYellow(obj.name + "应该显示的物体");
                obj.transform.localScale = Vector3.one;
                // The banner is raised by 100 units and then tweened to local y 0 over Showtime_ -
                // 1.5 = 0.5 s. It then holds still for the rest of the 2 s wait.
                obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y + 100, obj.transform.localPosition.z);
                obj.transform.DOLocalMoveY(0, Showtime_ - 1.5f);
            }
            yield return new WaitForSeconds(Showtime_);
            // Banners are hidden and OBJ is deactivated first, and SettlementData then reactivates
            // OBJ, so only the table remains on screen.
            Inta();
            SettlementData(Packer);
        }
        #endregion
        #region 更新数据
        public void SettlementData(PBSynResult Packer)
        {

            OBJ.SetActive(true);
            // Next row for other players; row 0 is reserved for the local player wherever it
            // appears in result.
            int play = 1;
            for (int i = 0; i < Packer.result.Length; i++)
            {
                if (Packer.result[i].param1 == CommonManager.UserId)
                {
                    SettlementPlay[0].transform.GetChild(0).GetComponent<Text>().text = CommonManager.UserData.nick;
                    // The base stake comes from the last selected room type in thousandths, so
                    // 5000 shows as 5.00.
                    SettlementPlay[0].transform.GetChild(1).GetComponent<Text>().text = (AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote / 1000.00).ToString("#0.00");
                    SettlementPlay[0].transform.GetChild(2).GetComponent<Text>().text = Packer.result[i].param2 + "";
                    // Only a positive score shows the win marker and plays the win sound. For
                    // example, 2500 shows +2.50, 0 shows 0.00 with the lose marker, and -1200
                    // shows -1.20.
                    if (Packer.result[i].param3 / 1000F > 0)
                    {
                        win.SetActive(true);
                        lose.SetActive(false);
                        SettlementPlay[0].transform.GetChild(3).GetComponent<Text>().text = "+" + (Packer.result[i].param3 / 1000.00).ToString("#0.00");
                        GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.win, 2);
                    }
                    else
                    {
                        win.SetActive(false);
                        lose.SetActive(true);

                        SettlementPlay[0].transform.GetChild(3).GetComponent<Text>().text = (Packer.result[i].param3 / 1000.00).ToString("#0.00");
                        GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.lose, 2);
                    }
                    SetImgState(SettlementPlay[0].transform.GetChild(4).gameObject, Packer.result[i].param4);
                }
                else
                {
                    var temp = GameSingle<GameUIManager>.Instance.GetIDOutPlayer(Packer.result[i].param1);
                    // For an unknown id the row keeps its previous name text, but the other
                    // columns are still filled.
                    if (temp)
                    {
                        SettlementPlay[play].transform.GetChild(0).GetComponent<Text>().text = temp.name_;
                    }
                    else
                    {
                        Debug.Log("不存在此玩家");
                    }
                    SettlementPlay[play].transform.GetChild(1).GetComponent<Text>().text = (AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote / 1000.00).ToString("#0.00");
                    SettlementPlay[play].transform.GetChild(2).GetComponent<Text>().text = Packer.result[i].param2 + "";
                    if (Packer.result[i].param3 / 1000F > 0)
                    {

                        SettlementPlay[play].transform.GetChild(3).GetComponent<Text>().text = "+" + (Packer.result[i].param3 / 1000.00).ToString("#0.00");
                    }
                    else
                    {
                        SettlementPlay[play].transform.GetChild(3).GetComponent<Text>().text = (Packer.result[i].param3 / 1000.00).ToString("#0.00");
                    }

                    SetImgState(SettlementPlay[play].transform.GetChild(4).gameObject, Packer.result[i].param4);
                    play++;
                }
            }
            // countdowm comes from the packet. With 10 and a Showtime_ of 2, the timer shows 8
            // down to 1 once a second.
            StartCoroutine(settime(Packer.countdowm));

        }
        #endregion
        #region  设置图片
        private void SetImgState(GameObject obj, long type)
        {
            // Type 0 hides the icon, and types 1 to 5 load a sprite and resize it to its native
            // size. Any other value leaves the icon as it was.
            if (type <= 5)
                switch (type)
                {
                    case 0:
                        obj.transform.localScale = Vector3.zero;
                        break;
                    case 1:
                        obj.transform.localScale = Vector3.one;
                        obj.GetComponent<Image>().sprite = ResourceManager.LoadABSprite(Path + "lose_all");
                        obj.GetComponent<Image>().SetNativeSize();
                        break;
                    case 2:
                        obj.transform.localScale = Vector3.one;
                        obj.GetComponent<Image>().sprite = ResourceManager.LoadABSprite(Path + "win_detail1");
                        obj.GetComponent<Image>().SetNativeSize();
                        break;
                    case 3:
                        obj.transform.localScale = Vector3.one;
                        obj.GetComponent<Image>().sprite = ResourceManager.LoadABSprite(Path + "win_detail2");
                        obj.GetComponent<Image>().SetNativeSize();
                        break;
                    case 4:
                        obj.transform.localScale = Vector3.one;
                        obj.GetComponent<Image>().sprite = ResourceManager.LoadABSprite(Path + "lose_detail1");
                        obj.GetComponent<Image>().SetNativeSize();
                        break;
                    case 5:
                        obj.transform.localScale = Vector3.one;
                        obj.GetComponent<Image>().sprite = ResourceManager.LoadABSprite(Path + "lose_detail2");
                        obj.GetComponent<Image>().SetNativeSize();
                        break;
                }
        }
        #endregion
        private IEnumerator settime(int time)
        {
            time -= Showtime_;
            while (time > 0)
            {
                TiemText.text = time.ToString();
                yield return new WaitForSeconds(1);
                time--;
            }
            // This is reached when the count ends. A countdowm of Showtime_ or less closes the
            // panel as soon as the table appears.
            if (time <= 0)
            {
                GameSingle<GameUIManager>.Instance.playerPanel.ShowWaitFor(true);
                RemoveStaticPanel();
            }
        }






        public void LeaveGame(GameObject go)
        {
            // Sends the exit request, then clears the Laofang marker on every seat before closing.
            AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
            for (int i = 0; i < GameSingle<GameUIManager>.Instance.playerPanel.player.Length; i++)
            {
                GameSingle<GameUIManager>.Instance.playerPanel.player[i].ShowEffectItem_.Show_img(ShowImgType.Laofang, false);
            }
            RemoveStaticPanel();
        }

        /// <summary>
        /// Closes the panel the same way the countdown's end does, and also clears the seat
        /// markers, without sending an exit request.
        /// </summary>
        public void PlayAgain(GameObject go)
        {
            StopCoroutine(settime(0));
            GameSingle<GameUIManager>.Instance.playerPanel.ShowWaitFor(true);
            for (int i = 0; i < GameSingle<GameUIManager>.Instance.playerPanel.player.Length; i++)
            {
                GameSingle<GameUIManager>.Instance.playerPanel.player[i].ShowEffectItem_.Show_img(ShowImgType.Laofang, false);
            }
            RemoveStaticPanel();
        }
        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                StartCoroutine(Img_Amt(Img_win, null));
            }
        }
    }
}
