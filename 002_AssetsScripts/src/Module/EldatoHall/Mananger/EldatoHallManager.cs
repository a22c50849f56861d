/*
 * Coordinates the lobby side of the client. It keeps the game list and the last chosen game and
 * room, sends lobby requests through NetWorkManager, and handles server replies that EventManager
 * delivers to the listeners registered in Init. Room data arrives through ResetRoomInfo, which
 * fills GameLists and may resend an enter request for a game still in progress; SendJoinGame and
 * JumpHallErJiRoom record the player's choice, and OnBackEnterGame turns a successful reply into a
 * scene load through StartTheGameById. Leaving a game runs OnBackExitGame, which clears the choice
 * and sets isBackToHall so that the LoginSuccess handler loads the Hall scene instead of
 * re-entering a game. Profile, phone binding, password reset and rename go either through socket
 * packets or through HTTP URLs built with PhpUrl, and money, avatar and name changes are written
 * into CommonManager.UserData and announced with simpleDispatch events.
 */
using Assets.Loader.Scripts.Logic;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.Loader.Scriptes.Logic;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Loading.Mananger;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoHall.HallErJiUi;
using Assets.Scripts.Module.EldatoPersonInfo.Ui;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Mananger;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Ui;
using Assets.Scripts.Module.GameH5;
using Assets.Scripts.Module.Login.Mananger;
using Assets.Scripts.Module.Login.Ui;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.Common;
using foundation;
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LuaFramework;
using UnityEngine;

namespace Assets.Scripts.Module.EldatoHall.Mananger {
    using Game = global::Game;
    /// <summary>
    /// 大厅专用管理类
    /// </summary>
    public class EldatoHallManager : AlwaySingle<EldatoHallManager> {

        #region 字段

        /// <summary>
        /// 房间列表
        /// </summary>
        private Game[] _game;

        /// <summary>
        /// 上一次选择的游戏
        /// </summary>
        private Game _lastSelectGame;

        /// <summary>
        /// 上一次选择的场次
        /// </summary>
        private Room _lastSelectRoomType;

        /// <summary>
        /// Https的请求
        /// </summary>
        private LoaderWWW httpsloader;
        /// <summary>
        /// 头像框里的数据
        /// </summary>
        public List<headfemedata> headdata;

        /// <summary>
        /// 头顶框（初始化时的数据，后续可分配修改）
        /// </summary>
        public List<headfemedata> frame;

        /// <summary>
        /// 当前需要跳转的界面
        /// </summary>
        public HallModuleType JumpToPanel;
        /// <summary>
        /// 已经实例化的绑定界面
        /// </summary>
        public RegisterAccountPanel RegisterPanel;
        /// <summary>
        /// 已经实例化的改名界面
        /// </summary>
        private RenamePanel renamePanel;
        /// <summary>
        /// 已经实例化的个人信息界面
        /// </summary>
        private PersonalInfoPanel personalInfoPanel;


        public bool ZhuCeDot;

        public bool YueRuDot;
        /// <summary>
        /// 是否返回大厅
        /// </summary>
        private bool isBackToHall;

        /// <summary>
        /// 用来加载密咒网络返回数据
        /// </summary>
        public PhpLoader<PhpResetpwd> MyPhpData;

        /// <summary>
        /// Recorded by StartGameH5 when an H5 game is started.
        /// </summary>
        public ScreenOrientation lastScreenOrientation;

        /// <summary>
        /// H5第三方游戏类型目录
        /// </summary>
        public ThirdGameCategoryRoot thirdGameCategoryRoot;

        /// <summary>
        /// 上次选择的H5游戏大厅分类
        /// </summary>
        public EHallSelectType lastHallSelectedType;
        /// <summary>
        /// Filled by ResetRoomInfo and read by LoginHallSeverStait, which compares its game_type
        /// and room_type with the last selection.
        /// </summary>
        PBBeginSucc _beginSuccdata;
        #endregion

        #region 属性
        /// <summary>
        /// 首个进入游戏后，这个变量将始终不变，除非内存回收回来
        /// </summary>
        public Game[] GameLists {
            // Returns the array stored by ResetRoomInfo, the only place in this class that assigns
            // it, so it is null until that call has run.
            get {
                return this._game;
            }
            private set {
                this._game = value;
            }
        }


        /// <summary>
        /// 上一次选择的游戏
        /// </summary>
        public Game LastSelectGame {
            // Set by JumpHallErJiRoom, OnBackEnterGame and ResetRoomInfo, and cleared to null by
            // SendJumpHall.
            get {
                return _lastSelectGame;
            }

            private set {
                _lastSelectGame = value;
            }
        }

        /// <summary>
        /// 上一次选择的场次
        /// </summary>
        public Room LastSelectRoomType {
            // Set by SendJoinGame, OnBackEnterGame and ResetRoomInfo, and cleared to null by
            // SendJumpHall.
            get {
                return _lastSelectRoomType;
            }

            private set {
                _lastSelectRoomType = value;
            }
        }

        public float TweenTimer => 0.3f;

        public PBBeginSucc beginSuccdata {
            get {
                return _beginSuccdata;
            }

            private set {
                _beginSuccdata = value;
            }
        }

        #endregion

        #region 初始化
        /// <summary>
        /// Registers every network listener this manager needs and builds the portrait and frame
        /// lists, marking the user's current choices as selected.
        /// </summary>
        protected override void Init()
        {
            // 监听重连事件
            AlwaySingle<LoginManager>.Instance.addEventListener("LoginSuccess", LoginHallSeverStait);
            // Each listener added here is removed again in OnReset, so the two lists have to be
            // changed together.
            AlwaySingle<EventManager>.Instance.AddVoEventListener<BackExitGame>(OnBackExitGame);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBGameEnterGameRs>(OnBackEnterGame);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBChangeHeadFream>(OnBackChangeHeadFream);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBBindPhone>(OnBackBindPhone);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBPairLongToMoney>(OnPBLong);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBRename>(OnRename);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBPhoneSetPass>(OnPBPhoneSetPass);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBIntMail>(OnPBIntMail);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBPairLong>(BackYinHangCunQu);
            // Twelve portraits with ids 0 to 11, each carrying a Vip_leve of -1.
            headdata = new List<headfemedata>
            {
                new headfemedata() {headid = 0,Vip_leve = -1},
                new headfemedata() {headid = 1,Vip_leve = -1},
                new headfemedata() {headid = 2,Vip_leve = -1},
                new headfemedata() {headid = 3,Vip_leve = -1},
                new headfemedata() {headid = 4,Vip_leve = -1},
                new headfemedata() {headid = 5,Vip_leve = -1},
                new headfemedata() {headid = 6,Vip_leve = -1},
                new headfemedata() {headid = 7,Vip_leve = -1},
                new headfemedata() {headid = 8,Vip_leve = -1},
                new headfemedata() {headid = 9,Vip_leve = -1},
                new headfemedata() {headid = 10,Vip_leve = -1},
                new headfemedata() {headid = 11,Vip_leve = -1},
            };
            // Twelve head frames with ids 0 to 11 whose Vip_leve rises from 0 to 6; for example
            // frames 6, 7 and 8 all carry 5.
            frame = new List<headfemedata>()
            { new headfemedata() { frameid = 0,Vip_leve = 0},
                new headfemedata() { frameid = 1,Vip_leve = 0},
                new headfemedata() { frameid = 2,Vip_leve = 1},
                new headfemedata() { frameid = 3,Vip_leve = 2},
                new headfemedata() { frameid = 4,Vip_leve = 3},
                new headfemedata() { frameid = 5,Vip_leve = 4},
                new headfemedata() { frameid = 6,Vip_leve = 5},
                new headfemedata() { frameid = 7,Vip_leve = 5},
                new headfemedata() { frameid = 8,Vip_leve = 5},
                new headfemedata() { frameid = 9,Vip_leve = 6},
                new headfemedata() { frameid = 10,Vip_leve = 6},
                new headfemedata() { frameid = 11,Vip_leve = 6},
            };
            // The list index equals the id, so these lines mark the current portrait and frame;
            // UserData.portrait and headFrame must be within 0 to 11, or the List indexer throws
            // ArgumentOutOfRangeException.
            headdata[CommonManager.UserData.portrait].select = true;
            frame[CommonManager.UserData.headFrame].select = true;
        }
        /// <summary>
        /// 登陆大厅服务器成功，下一步成功玩家，登陆游戏
        /// </summary>
        /// <param name="x"></param>
		private void LoginHallSeverStait(EventX x)
        {

            // 如果是从游戏返回大厅服务器，然后主动退出返回大厅
            if (isBackToHall)
            {
                // A finished exit, flagged by OnBackExitGame, ends here: the Hall scene loads and
                // the flag is cleared, so the next login runs the re-enter check below instead.
                AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.Hall);
                isBackToHall = false;
                return;
            }


            // 进入在游戏中
            if (LastSelectRoomType != null && LastSelectGame != null && beginSuccdata.game_type != LastSelectGame.id && beginSuccdata.room_type != LastSelectRoomType.roomType)
            {
                // Reached only when a game and a room are both selected and beginSuccdata's
                // game_type and room_type both differ from them; for example, a selection of game
                // 5 and room 2 against begin data with 0 and 0 resends an enter request for 5 and
                // 2. beginSuccdata must already have been set by ResetRoomInfo.
                Debug.Log("重连的时候    检测上次是否在游戏内的  room_type: " + LastSelectRoomType.roomType + "  game_type " + LastSelectGame.id + "  " + beginSuccdata.game_type + " " + beginSuccdata.room_type);
                PBGameEnterGame packet = new PBGameEnterGame
                {
                    game_type = LastSelectGame.id,
                    room_type = LastSelectRoomType.roomType
                };
                AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
            }
        }

        #endregion

        #region Override function

        /// <summary>
        /// Undoes Init's registrations, removing the LoginSuccess handler and each of the nine
        /// packet listeners.
        /// </summary>
        protected override void OnReset()
        {
#pragma warning disable CS0618 // 类型或成员已过时
            // removeEventListener is marked obsolete, which is why the warning is suppressed
            // around this single call.
            AlwaySingle<LoginManager>.Instance.removeEventListener("LoginSuccess", LoginHallSeverStait);
#pragma warning restore CS0618 // 类型或成员已过时
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBRename>(OnRename);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<BackExitGame>(OnBackExitGame);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBGameEnterGameRs>(OnBackEnterGame);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBChangeHeadFream>(OnBackChangeHeadFream);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBBindPhone>(OnBackBindPhone);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBPairLongToMoney>(OnPBLong);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBPhoneSetPass>(OnPBPhoneSetPass);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBIntMail>(OnPBIntMail);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBPairLong>(BackYinHangCunQu);
        }

        #endregion

        private void OnPBPhoneSetPass(EventX obj)
        {
            PBPhoneSetPass phoneSetPass = (PBPhoneSetPass)obj.mData;
            // The open register panel is closed whatever the outcome of the password change.
            if (RegisterPanel != null)
            {
                RegisterPanel.RemoveStaticPanel();
            }

            // 200 is the success code here, as in the other reply handlers in this class.
            if (phoneSetPass.code_back == 200)
            {
                // The phone number doubles as the account name. The account is added to
                // LoginManager's stored list and made the current login data before CCSDKSequest
                // is called with the device setting.
                AccountItemData item = new AccountItemData();
                item.PhoneNumber = phoneSetPass.Phone_back;//账号 等于 电话号
                item.password = phoneSetPass.new_pass;
                //保存移动端的账号存储部分
                AlwaySingle<LoginManager>.Instance.AddUserAccount(item);
                AlwaySingle<LoginManager>.Instance.LoginUserdate = item;
                AlwaySingle<LoginManager>.Instance.CCSDKSequest(AppConfig.device);
            }
            else
            {
                UGUITool.ShowSingleMessage("更改密码失败！");
            }
        }

        /// <summary>
        /// 发送验证码
        /// </summary>
        /// <param name="iphoneNo">手机号码</param>
        public void sendCodeRequest(string iphoneNo)
        {
            // The request carries the phone number and the current user id; the reply is not
            // parsed, only logged by the loader handlers.
            PhpUrl phpUrl = new PhpUrl(AppConfig.WebUrl + "/api/platform/smscaptcha", true);
            phpUrl.AddParameter("mobile", iphoneNo);
            phpUrl.AddParameter("uid", CommonManager.UserId.ToString());
            RequestHttps(phpUrl.GetPhpUrl());
        }

        /// <summary>
        /// 协议
        /// </summary>
        /// <param name="url"></param>
        public void RequestHttps(string url)
        {
            // A single LoaderWWW is created on first use and reused for later requests.
            if (this.httpsloader == null)
                this.httpsloader = new LoaderWWW();

            GameDebug.Log("RequestHttps url: " + url);
            //处理http访问
            httpsloader.LoadAsync(url);
            // LoaderHeadOnOnCompleted and LoaderHeadOnOnError each unsubscribe themselves when
            // they fire.
            httpsloader.OnCompleted += LoaderHeadOnOnCompleted;
            httpsloader.OnError += LoaderHeadOnOnError;
        }

        private void LoaderHeadOnOnCompleted()
        {
            GameDebug.Log("LoaderHeadOnOnCompleted");
            httpsloader.OnCompleted -= LoaderHeadOnOnCompleted;
        }

        private void LoaderHeadOnOnError(LoaderErrorArgs loaderErrorArgs)
        {
            GameDebug.Log("LoaderHeadOnOnError error: " + JsonMapper.ToJson(loaderErrorArgs));
            httpsloader.OnError -= LoaderHeadOnOnError;
        }

        /// <summary>
        /// 发送进入游戏，里面的游戏类型从Game类中来
        /// </summary>
        /// <param name="room"></param>
		public void SendJoinGame(Room room)
        {
            // The room is stored before sending, so it is already recorded when the reply reaches
            // OnBackEnterGame. LastSelectGame must have been set earlier, for example by
            // JumpHallErJiRoom, or reading its id throws NullReferenceException.
            LastSelectRoomType = room;
            PBGameEnterGame packet = new PBGameEnterGame
            {
                game_type = LastSelectGame.id,
                room_type = room.roomType
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        /// <summary>
        /// The server's answer comes back as a PBRename handled by OnRename.
        /// </summary>
        public void SendReName(string value)
        {
            PBRename packet = new PBRename
            {
                newName = value
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        /// <summary>
        /// 返回大厅
        /// </summary>
        private void SendJumpHall()
        {
            // Both selections are cleared after the packet goes out, so a later login finds no
            // game to re-enter.
            JumpHall packet = new JumpHall();
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
            LastSelectRoomType = null;
            LastSelectGame = null;
        }
        /// <summary>
        /// 前端注册账户（绑定手机）
        /// </summary>
		public void RegisterAccount(string phone, string code, string password)
        {
            // The reply arrives as a PBBindPhone and is handled by OnBackBindPhone.
            PBBindPhone packet = new PBBindPhone
            {
                phone = phone,
                code = code,
                password = password
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        /// <summary>
        /// 重置密码
        /// </summary>
        public void RePassword(string phone, string code, string password, Action callbak = null)
        {
            // Builds the reset URL from phone, captcha, password and the current user id, then
            // lets PhpLoader fetch and decode the reply into PhpResetpwd.
            PhpUrl phpUrl = new PhpUrl(AppConfig.WebUrl + "/api/user/resetpwd", true);
            phpUrl.AddParameter("mobile", phone);
            phpUrl.AddParameter("captcha", code);
            phpUrl.AddParameter("pwd", password);
            phpUrl.AddParameter("uid", CommonManager.UserId.ToString());
            string url = phpUrl.GetPhpUrl();
            GameDebug.Log("RePassword url: " + AppConfig.WebUrl + "/api/user/resetpwd");
            // The first callback runs when the loader finishes and checks the decoded code; the
            // last callback runs when the request itself fails and only shows a failure message.
            MyPhpData = new PhpLoader<PhpResetpwd>(url,
                 () =>
                 {

                     // On code 200 the same account-saving steps as in OnPBPhoneSetPass follow,
                     // then a confirmation message and the optional callback.
                     if (MyPhpData.PhpLoaderData.code == 200)
                     {
                         //保存临时账号密码
                         temporaryAccountNumber = phone;
                         temporaryPassword = password;

                         AccountItemData item = new AccountItemData();
                         item.PhoneNumber = phone;//账号 等于 电话号
                         item.password = password;
                         //保存移动端的账号存储部分
                         AlwaySingle<LoginManager>.Instance.AddUserAccount(item);
                         AlwaySingle<LoginManager>.Instance.LoginUserdate = item;
                         AlwaySingle<LoginManager>.Instance.CCSDKSequest(AppConfig.device);
                         UGUITool.ShowMessageLog("更改密码成功！");
                         callbak?.Invoke();
                     }
                     else
                     {
                         MonoBehaviour.print(MyPhpData.PhpLoaderData.msg);
                         // A null msg is shown as an empty string.
                         UGUITool.ShowMessageLog(MyPhpData.PhpLoaderData.msg ?? "");
                     }
                 },
                false,
                false,
                () =>
                {
                    MonoBehaviour.print("===========");
                    UGUITool.ShowMessageLog("更改密码失败！");
                });
        }

        /// <summary>
        /// 大厅主动发送退出游戏
        /// </summary>
        public void SendExitGame()
        {
            GameDebug.LogYellow("SendExitGame cmd: 915");
            // Command 915 is sent as a bare CPacket with no fields; the answer arrives as
            // BackExitGame in OnBackExitGame.
            CPacket packet = new CPacket { cmd = 915 };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        /// <summary>
        /// 发送头像头顶框选中
        /// </summary>
        /// <param name="headIndex"></param>
        /// <param name="freamIndex"></param>
        public void SendChangeHeadFream(int headIndex, int freamIndex)
        {
            // Command 909 carries the portrait index as key and the frame index as value; the
            // server's answer reaches OnBackChangeHeadFream.
            PBPairInt chageHeadFream = new PBPairInt()
            {
                cmd = 909,
                key = headIndex,
                value = freamIndex
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(chageHeadFream);
        }

        /// <summary>
        /// 获取新邮件通知
        /// </summary>
        /// <param name="obj"></param>
        private void OnPBIntMail(EventX obj)
        {
            // Only raises MailDot with true; no mail content is read here.
            simpleDispatch("MailDot", true);
        }

        /// <summary>
        /// 返回银行存取信息
        /// </summary>
        /// <param name="obj"></param>
        private void BackYinHangCunQu(EventX obj)
        {
            // key is written as gold and value as the bank balance through the two-argument
            // SetMoneyData, which also raises SetMoney.
            PBPairLong packet = (PBPairLong)obj.mData;
            SetMoneyData(packet.key, packet.value);
            UGUITool.ShowSingleMessage("请查看保险箱余额");
        }

        /// <summary>
        /// 改名
        /// </summary>
        /// <param name="obj"></param>
        private void OnRename(EventX obj)
        {
            PBRename packet = (PBRename)obj.mData;
            if (packet.code == 200)
            {
                // Success is applied only while a rename panel is open. The new nickname is read
                // from the packet's ErrorCoede field, and SetUserName tells listeners to refresh.
                if (renamePanel != null)
                {
                    UGUITool.ShowMessageLog("修改成功", false);
                    renamePanel.RemoveStaticPanel();
                    CommonManager.UserData.nick = packet.ErrorCoede;
                    simpleDispatch("SetUserName");
                }
            }
            else
            {
                // On failure the same ErrorCoede field holds the message that is shown.
                UGUITool.ShowMessageLog(packet.ErrorCoede, false);
            }
        }

        /// <summary>
        /// 当内购成功后请求金额
        /// </summary>
        /// <param name="obj"></param>
        private void OnPBLong(EventX obj)
        {
            PBPairLongToMoney packet = (PBPairLongToMoney)obj.mData;
            // A positive value triggers ShowAlawd, while the gold balance in key is applied in
            // every case; for example, key 5000 with value 0 only updates gold to 5000.
            if (packet.value > 0)
            {
                UGUITool.ShowAlawd(packet.value);
            }
            SetMoneyData(packet.key);
        }


        /// <summary>
        /// 通过GameID得到固定的Game
        /// </summary>
        /// <param name="gameID">ID</param>
        /// <returns>Game</returns>
		public Game GetGameByGameID(int gameID)
        {
            // Linear scan that returns the first game with a matching id, or null when none
            // matches; GameLists must already have been filled by ResetRoomInfo.
            foreach (var item in GameLists)
            {
                if (item.id == gameID)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 确定是哪个Room
        /// </summary>
        /// <param name="game"></param>
        /// <param name="RoomID"></param>
        /// <returns></returns>
        public Room GetRoomByGameID(Game game, int RoomID)
        {
            // Returns the first room whose roomType matches RoomID, or null; game must not be
            // null.
            foreach (var item in game.room)
            {
                if (item.roomType == RoomID)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 返回进入游戏
        /// </summary>
        /// <param name="obj"></param>
        private void OnBackEnterGame(EventX obj)
        {
            // Handles the server's answer to every enter request this class sends, whether from
            // SendJoinGame, a re-enter or ResetRoomInfo.
            PBGameEnterGameRs packet = (PBGameEnterGameRs)obj.mData;
            if (packet.code == 200)
            {
                //确定是哪个Game
                LastSelectGame = GetGameByGameID(packet.game_type);
                //确定游戏的房间
                LastSelectRoomType = GetRoomByGameID(LastSelectGame, packet.room_type);

                // On the lobby socket the game scene is loaded; any other socket type means a
                // reconnect, so NetWorkManager raises ReconnectionGame instead.
                if (AlwaySingle<NetWorkManager>.Instance.socketType == SocketType.Lobby)
                {
                    StartTheGameById((GameRoomType)LastSelectGame.id);
                }
                else
                {
                    //断线重连
                    AlwaySingle<NetWorkManager>.Instance.simpleDispatch("ReconnectionGame", true);
                }

            }
            else if (packet.code == 101)
            {
                // Code 101 means the player is still in a room. Confirming records the
                // server-reported game and room as the last selection and resends an enter request
                // for them.
                UGUITool.ShowDoubleMessage("您还游戏房间内，是否立即重连！", () =>
                {
                    //确定重连
                    PBGameEnterGame rePacket = new PBGameEnterGame
                    {
                        game_type = packet.game_type,
                        room_type = packet.room_type
                    };

                    LastSelectGame = GetGameByGameID(packet.game_type);
                    LastSelectRoomType = GetRoomByGameID(LastSelectGame, packet.room_type);

                    AlwaySingle<NetWorkManager>.Instance.SendPacket(rePacket);
                });
            }
            else
            {
                // Any other code shows the server's error text with an empty close callback.
                UGUITool.ShowSingleMessage(packet.error, delegate
                {
                });
            }
        }

        /// <summary>
        /// 返回头像，头顶框的数据
        /// </summary>
        /// <param name="obj"></param>
		private void OnBackChangeHeadFream(EventX obj)
        {
            
            PBChangeHeadFream changeHeadFream = (PBChangeHeadFream)obj.mData;
            // UserData changes and HeadAndFreamUpdata is raised only when the portrait or frame
            // differs from what is stored, so a repeated reply causes no refresh.
            if (changeHeadFream.headindex != CommonManager.UserData.portrait || changeHeadFream.freamindex != CommonManager.UserData.headFrame)
            {
                CommonManager.UserData.portrait = changeHeadFream.headindex;
                CommonManager.UserData.headFrame = changeHeadFream.freamindex;
                simpleDispatch("HeadAndFreamUpdata", changeHeadFream);
            }
        }

        /// <summary>
        /// 返回绑定
        /// </summary>
		private void OnBackBindPhone(EventX obj)
        {
            PBBindPhone packet = (PBBindPhone)obj.mData;
            GameDebug.Log(string.Format("OnBindPhone errorcode:{0} errorString:{1}", packet.errorcode, packet.errorString));
            //返回绑定
            if (packet.errorcode == 200)
            {
                UGUITool.ShowSingleMessage("绑定成功");
                // On success errorString carries the bound phone number, which is written to
                // UserData and to LoginManager's selected account.
                CommonManager.UserData.phoneNo = packet.errorString;
                AlwaySingle<LoginManager>.Instance.selectUserdate.PhoneNumber = packet.errorString;

                // The register and ZhuCe panels are looked up and closed if open, and the personal
                // info panel, when it was opened through JumpPersonalInfoRoom, refreshes its
                // register button.
                RegisterAccountPanel Panel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<RegisterAccountPanel>(typeof(RegisterAccountPanel));
                if (Panel != null)
                {
                    Panel.RemoveStaticPanel();
                }
                ZhuCePanel panel2 = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ZhuCePanel>(typeof(ZhuCePanel));
                if (panel2 != null)
                {
                    panel2.RemoveStaticPanel();
                }
                if (personalInfoPanel != null)
                {
                    personalInfoPanel.setRegisterButton();
                }
            }
            else
            {
                UGUITool.ShowSingleMessage(packet.errorString);
            }
        }


        /// <summary>
        /// 请求进入制定ID的游戏
        /// </summary>
        /// <param name="gametype">游戏Id</param>
		public void StartTheGameById(GameRoomType gametype)
        {
            // Stops when the sub-game's files are not ready; in that case GetAssetBundleRes has
            // already started loading the Hall scene.
            if (!GetAssetBundleRes(gametype))
            {
                return;
            }

            switch (gametype)
            {
                case GameRoomType.BaiRenNiuNiu:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameBRNN);
                    break;
                case GameRoomType.BuYu:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameFishing);
                    break;
                case GameRoomType.LongHuDou13:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameLHD);
                    break;
                // HongHei loads the same LHD scene as LongHuDou13.
                case GameRoomType.HongHei:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameLHD);
                    break;
                case GameRoomType.DouDiZhu:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameDDZ);
                    break;
                case GameRoomType.MingPaiNiuNiu:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameMPQZ);
                    break;
                case GameRoomType.QiangZhuangNiuNiu:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameQZNN);
                    break;
                case GameRoomType.PaoDeKuai:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GamePDK);
                    break;
                case GameRoomType.LanmelinShenDao:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameLanmelinShenDao);
                    break;
                case GameRoomType.QiangHongBao:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameQHB);
                    break;
                case GameRoomType.ZhaJinHua:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameZjh);
                    break;
                case GameRoomType.ErRenMaJiang:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameERMJ);
                    break;
                case GameRoomType.BaiJiaLe:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.BJL_Horizontal);
                    break;
                case GameRoomType.Tgpd:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameTGPD);
                    break;
                case GameRoomType.Dzpk:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.DZPK);
                    break;
                case GameRoomType.BlackJack:
                    AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.BlackJack);
                    break;
                // A type without a case loads no scene.
                default:
                    break;
            }
            // The socket type switches to Room whenever the resource check passed, including for a
            // type without a case.
            AlwaySingle<NetWorkManager>.Instance.socketType = SocketType.Room;
        }

        /// <summary>
        /// Checks the sub-game version held by VersionManager and the extracted folder game/ plus
        /// its Name under AppConst.ExtractResourcePath. A version of -1 fails at once; a missing
        /// folder first sets the version to -1, so the next call fails on the version check without
        /// touching the disk. Either failure loads the Hall scene and returns false.
        /// </summary>
        private bool GetAssetBundleRes(GameRoomType _GameRoomType)
        {

            GameDebug.Log("进入游戏======== " + _GameRoomType);
            VersionData versionData = AppFacade.Instance.GetManager<VersionManager>(ManagerName.Version).GetVersionData((int)_GameRoomType);
            GameDebug.Log(versionData.Name);
            if (AppFacade.Instance.GetManager<VersionManager>(ManagerName.Version).GetSubGameVersion((int)_GameRoomType) == -1)
            {
                AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.Hall);
                return false;
            }
            if (!System.IO.Directory.Exists(AppConst.ExtractResourcePath + "game/" + versionData.Name))
            {
                AppFacade.Instance.GetManager<VersionManager>(ManagerName.Version).SetSubGameVersion((int)_GameRoomType, -1);
                AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.Hall);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 退出游戏收到返回
        /// </summary>
        private void OnBackExitGame(EventX obj)
        {
            // Only a Success value of 200 acts. isBackToHall is set before SendJumpHall so that
            // LoginHallSeverStait, on the next LoginSuccess, takes the Hall branch.
            if (((BackExitGame)obj.mData).Success == 200)
            {
                isBackToHall = true;
                SendJumpHall();
            }
        }

        #region H5游戏
        public void StartGameH5()
        {
            AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameH5);//开始加载的跳转
            AlwaySingle<NetWorkManager>.Instance.socketType = SocketType.Room;
            // Switches the socket to Room as for native games and saves the current orientation
            // after the H5 scene load has begun.
            lastScreenOrientation = Screen.orientation;
        }


        /// <summary>
        ///重员在游戏内信息
        /// </summary>
        /// <param name="data"></param>
		public void ResetRoomInfo(PBBeginSucc data)
        {
            // Replaces the begin data and game list on every call, even when no game is in
            // progress.
            beginSuccdata = data;
            Game[] gameInfolist = data.game;
            GameLists = gameInfolist;


            // 可能存在进入大厅的时候有游戏数据的问题
            if (data.game_type != 0)
            {
                //确定是哪个Game
                LastSelectGame = GetGameByGameID(data.game_type);
            }

            // The room lookup uses LastSelectGame, which holds the game just found when game_type
            // is non-zero.
            if (data.room_type != 0)
            {
                //确定游戏的房间
                LastSelectRoomType = GetRoomByGameID(LastSelectGame, data.room_type);
            }

            // 没有数据的话直接返回
            if (data.game_type == 0 || data.room_type == 0)
                return;


            // With both types non-zero, for example game_type 5 and room_type 3, the player was
            // still in a game, so an enter request for 5 and 3 is sent at once.
            Debug.Log("进入大厅的时候有断线信息 game_type: " + data.game_type + "  room_type " + data.room_type);
            PBGameEnterGame packet = new PBGameEnterGame
            {
                game_type = data.game_type,
                room_type = data.room_type
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }



        #endregion

        /// <summary>
        /// 获取游戏列表
        /// </summary>
        /// <returns></returns>
		public List<Game> GetGamesList()
        {
            // With GetExternalNetwork set, only games with id 17, 28 or 26 are returned, in
            // GameLists order, and each id is logged; otherwise the whole list is returned.
            if (AppConst.GetExternalNetwork)
            {
                if (GameLists != null && GameLists.Length > 0)
                {
                    var temp = GameLists.toList();
                    List<Game> gameList = new List<Game>();
                    foreach (var g in temp)
                    {
                        GameDebug.LogRed(g.id.ToString());
                        if (g.id == 17 || g.id == 28 || g.id == 26)//第二行中的斗地主跑的快和二人麻将
                        {
                            gameList.Add(g);
                        }
                    }
                    return gameList;
                }
                else
                {
                    // Null or empty GameLists shows a message and returns null in both branches,
                    // so callers must check for null.
                    UGUITool.ShowSingleMessage("游戏列表获取失败");
                    return null;
                }
            }
            else
            {
                if (GameLists != null && GameLists.Length > 0)
                {
                    var temp = GameLists.toList();
                    return temp;
                }
                else
                {
                    UGUITool.ShowSingleMessage("游戏列表获取失败");
                    return null;
                }
            }
        }

        /// <summary>
        /// 跳到注册界面但不实例化登录界面
        /// </summary>
        public void JumpRegisteredPanel()
        {
            // The panel is kept in RegisterPanel so OnPBPhoneSetPass can close it; false opens it
            // in register mode, while JumpRePasswordPanel passes true for password reset.
            RegisterPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<RegisterAccountPanel>(typeof(RegisterAccountPanel));
            RegisterPanel.ChangeToRePassword(false);
        }

        /// <summary>
        /// 跳到魔改密码界面但不实例化登录界面
        /// </summary>
        public void JumpRePasswordPanel()
        {
            RegisterPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<RegisterAccountPanel>(typeof(RegisterAccountPanel));
            RegisterPanel.ChangeToRePassword(true);
        }

        /// <summary>
        /// 跳转到大厅二级菜单
        /// </summary>
        /// <param name="gameType">游戏类型</param>
        public void JumpHallErJiRoom(Game gameType)
        {
            LastSelectGame = gameType;
            GameDebug.Log("JumpHallErJiRoom gameType id:" + gameType.id + " type:" + gameType.type + " len:" + gameType.room.Length);
            // A game with exactly one room joins that room straight away; otherwise the hall
            // shifts left and the second-level room panel opens.
            if (LastSelectGame.room.Length == 1)
            {
                this.SendJoinGame(LastSelectGame.room[0]);
                return;
            }
            SetHallMoveLeft();
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<EldatoHalErJiPanel>(typeof(EldatoHalErJiPanel));
        }

        /// <summary>
        /// 跳转到个人信息界面
        /// </summary>
        public void JumpPersonalInfoRoom()
        {
            // Kept so OnBackBindPhone can refresh its register button.
            personalInfoPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<PersonalInfoPanel>(typeof(PersonalInfoPanel));
        }

        /// <summary>
        /// 跳转到改名界面
        /// </summary>
        public void JumpRenamePanel()
        {
            // Only a renameCount of exactly 1 blocks the rename; the opened panel is kept so
            // OnRename can close it.
            if(CommonManager.UserData.renameCount == 1)
            {
                UGUITool.ShowSingleMessage("改名次数已经达到上限");
                return;
            }
            renamePanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<RenamePanel>(typeof(RenamePanel));
        }

        /// <summary>
        /// 用游戏ID反射得到实际游戏名字
        /// </summary>
        /// <param name="id">游戏ID</param>
        public string GetIdToGameName(int id)
        {
            // Types without a case here, such as Tgpd and LanmelinShenDao, return the error text.
            switch (id)
            {
                case (int)GameRoomType.BaiRenNiuNiu:    //百人牛牛
                    return "百人牛牛";
                case (int)GameRoomType.BuYu:    //捕鱼
                    return "捕鱼";
                case (int)GameRoomType.LongHuDou13:    //龙虎斗
                    return "龙虎斗";
                case (int)GameRoomType.HongHei:    //红黑
                    return "红黑";
                case (int)GameRoomType.DouDiZhu:    //斗地主
                    return "斗地主";
                case (int)GameRoomType.MingPaiNiuNiu:    //明牌牛牛
                    return "明牌牛牛";
                case (int)GameRoomType.BaiJiaLe:    //百家乐
                    return "百家乐";
                case (int)GameRoomType.QiangZhuangNiuNiu:    //抢庄牛牛
                    return "抢庄牛牛";
                case (int)GameRoomType.ZhaJinHua:    //扎金花
                    return "炸金花";
                case (int)GameRoomType.ErRenMaJiang:    //二人麻将
                    return "二人麻将";
                case (int)GameRoomType.QiangHongBao:    //抢红包
                    return "抢红包";
                case (int)GameRoomType.PaoDeKuai:    //跑得快
                    return "跑得快";
                case (int)GameRoomType.BlackJack:    //21点
                    return "21点";
                case (int)GameRoomType.Dzpk:    //德州扑克
                    return "德州扑克";
                default:
                    return "错误游戏Id";
            }
        }

        /// <summary>
        /// 设置金钱数据  及刷新金额显示
        /// </summary>
        /// <param name="money">现有金额</param>
        /// <param name="bank">银行存储金额</param>
        public void SetMoneyData(long money,long bank)
        {
            // Both values replace the stored ones before SetMoney is raised, so listeners read the
            // new figures.
            CommonManager.UserData.gold = money;
            CommonManager.UserData.bank = bank;
            simpleDispatch("SetMoney");
        }

        /// <summary>
        /// 设置金钱数据  及刷新金额显示
        /// </summary>
        /// <param name="money">现有金额</param>
        public void SetMoneyData(long money)
        {
            // Only gold changes; the bank balance keeps its stored value.
            CommonManager.UserData.gold = money;
            simpleDispatch("SetMoney");
        }

        // 位移UI到某个地方
        public void MoveTarget(bool back = false)
        {
            // back set to true raises MoveTargetBack; otherwise MoveTarget is raised.
            simpleDispatch(back ? "MoveTargetBack" : "MoveTarget");
        }

        public void SetJumpToModule(HallModuleType type)
        {
            // Held until JumpToModule consumes it.
            JumpToPanel = type;
        }

        public void JumpToModule()
        {
            // After the jump the target is reset to Null so it is not reused, and YueRuMananger is
            // restarted.
            AlwaySingle<ModuleControl>.Instance.JumpModule(JumpToPanel);
            JumpToPanel = HallModuleType.Null;
            AlwaySingle<YueRuMananger>.Instance.Restart();
        }

        /// <summary>
        /// 是否需要屏蔽的一次性红包
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool GetNotKaiFangId(int id)
        {
            return new List<int>().Contains(id);
        }

        public void GotoChongZhi()
        {
            // The external-network setting picks ChongZhiPanel2; otherwise ChongZhiPanel opens.
            if (AppConst.GetExternalNetwork)
            {
                AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel2>(typeof(ChongZhiPanel2));
            }
            else
            {
                AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel));
            }
        }

        /// <summary>
        /// 前往Vip面板
        /// </summary>
        public void GoToVipPanel()
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<VipPanel>(typeof(VipPanel));
        }

        /// <summary>
        /// 大厅向左平移
        /// </summary>
        public void SetHallMoveLeft()
        {
            simpleDispatch("SetHallMoveLeft");
        }

        /// <summary>
        /// Written together with temporaryPassword by the RePassword success callback.
        /// </summary>
        private string temporaryAccountNumber = string.Empty;
        private string temporaryPassword = string.Empty;
    }
}
