/*
 * Runs the account login flow as a singleton. It keeps saved accounts as a JSON array in
 * PlayerPrefs and sends a device or phone login to the center server. When the center reply
 * succeeds, it records the role id and token and sends PbBegin; the PBBeginSucc that comes back
 * either loads the Hall scene or restores a room. Init registers the listeners that carry this
 * chain, and OnReset removes the four registered through EventManager. A typical path runs
 * LoginGameByUserNameAndPassword (or a saved selection), then CCSDKSequest, the
 * "ConcatenonSeverStait" event calling FastLogin, CenterServerBack handling PBLoginSucc, and
 * LoginResult handling PBBeginSucc. Most members first ask the hotfix interface for a Lua function
 * under their own key and, when one exists, pass the call to it and return its result instead of
 * running the C# body.
 */
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Loading.Mananger;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Login.Ui;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.Manager.PlayerPrefs;
using Assets.Scripts.Core.Common;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using System;
using UnityEngine;
using LitJson;
using System.Linq;
using LuaFramework;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoPersonInfo.Ui;
using System.Collections;
using System.IO;
using foundation;

namespace Assets.Scripts.Module.Login.Mananger
{
    /// <summary>
    /// State shared across the flow lives in instance fields. LoginUserdate carries the account
    /// being logged in from the login request to CenterServerBack. UserListData and selectUserdate
    /// hold the saved accounts and the current choice. _ip and City are copied into every PbBegin
    /// packet.
    /// </summary>
    public class LoginManager : AlwaySingle<LoginManager>
    {
        /// <summary>
        /// Cached client IP. GetIp fills it from AppConfig.ClientIp only while it is null or empty,
        /// GetIpAddressRoutine may overwrite it, and it is sent as trueip in PbBegin.
        /// </summary>
        string _ip;
        /// <summary>
        /// PlayerPrefsManager key under which SetProtocolState writes "1" or "0" and
        /// LoadProtocolState reads the value back.
        /// </summary>
        private const string LoginManagerProtocolState = "LoginManagerProtocolState";
        public string LoginDownText= "抵制不良游戏，拒绝盗版游戏。 注意自我保护，谨防受骗上当。 适度游戏益脑，沉迷游戏伤身。 合理安排时间，享受健康生活。";
        public string LoginProtocolText = "沉迷学习伤身，多玩游戏少读书，多撸管少喝奶，你很棒棒哟";
        public string BanBenHao = "1.1v";
        private AndroidJavaClass jc;
        private AndroidJavaObject jo;
        /// <summary>
        /// Backing store for DataResultInHall, used when no hotfix function serves the property.
        /// </summary>
        private PBBeginSucc bmx;
        private MSG_GP_S_Registert bmy;
        private bool bmz;
        public bool session;

        /// <summary>
        /// Last PBBeginSucc stored by LoginResult. The setter is private, so only this class
        /// replaces it; with hotfix active, the getter and setter may both be served by Lua instead
        /// of the bmx field.
        /// </summary>
        public PBBeginSucc DataResultInHall
        {
            get
            {
                // Each hotfix check looks up a Lua function by a HotfixDefine key. A null lookup
                // falls through to the C# code, so the field is used whenever hotfix is off or has
                // no override for this key.
                if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
                {
                    var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                        Hotfix_LuaInterface.HotfixDefine.C_LoginManager_getDataResultInHall);
                    if (func != null)
                    {
                        // The Lua result is cast directly, so a Lua function returning any other
                        // type makes this cast throw InvalidCastException.
                        return (PBBeginSucc) func.Call(this);
                    }
                }
                return bmx;
            }
            private set
            {
                if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
                {
                    var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                        Hotfix_LuaInterface.HotfixDefine.C_LoginManager_setDataResultInHall);
                    if (func != null)
                    {
                        func.Call(this,value);
                        return;
                    }
                }
                bmx = value;
            }
        }

        /// <summary>
        /// Last registration reply stored by RegistertResult. It follows the same hotfix-or-field
        /// pattern, backed by bmy.
        /// </summary>
        public MSG_GP_S_Registert DataRegistertResult
        {
            get
            {
                if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
                {
                    var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                        Hotfix_LuaInterface.HotfixDefine.C_LoginManager_getDataRegistertResult);
                    if (func != null)
                    {
                        return (MSG_GP_S_Registert) func.Call(this);
                    }
                }
                return bmy;
            }
            private set
            {
                if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
                {
                    var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                        Hotfix_LuaInterface.HotfixDefine.C_LoginManager_setDataRegistertResult);
                    if (func != null)
                    {
                        func.Call(this,value);
                        return;
                    }
                }
                bmy = value;
            }
        }

        /// <summary>
        /// Whether the protocol is accepted. LoadProtocolState sets it from prefs during Init, and
        /// SetProtocolState changes and persists it; it is backed by bmz.
        /// </summary>
        public bool ProtocolState
        {
            get
            {
                if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
                {
                    var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                        Hotfix_LuaInterface.HotfixDefine.C_LoginManager_getProtocolState);
                    if (func != null)
                    {
                        return (bool) func.Call(this);
                    }
                }
                return bmz;
            }
            private set
            {
                if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
                {
                    var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                        Hotfix_LuaInterface.HotfixDefine.C_LoginManager_setProtocolState);
                    if (func != null)
                    {
                        func.Call(this,value);
                        return;
                    }
                }
                bmz = value;
            }
        }

        public string _szName = "";
        public string _szMD5Pass = "";

        public int LoginNameId;

        /// <summary>
        /// 更换账号界面
        /// </summary>
        public ChangeAccountPanel changeAccountPanel;
        /// <summary>
        /// 用户数据列表
        /// </summary>
        public List<AccountItemData> UserListData;
        /// <summary>
        /// 单击选择的用户
        /// </summary>
        public AccountItemData selectUserdate;
        /// <summary>
        /// 最后登录的用户
        /// </summary>
        public AccountItemData LoginUserdate;

        /// <summary>
        /// Returns true only when AppConst.GetExternalNetwork is false and CommonManager.tt equals
        /// 1. For example, tt of 2 gives false whatever the network flag holds, and tt is rewritten
        /// by each successful CenterServerBack.
        /// </summary>
        private bool UseNetSDK()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_UseNetSDK);
                if (func != null)
                {
                    return (bool) func.Call(this);
                }
            }
            bool isSDK = true;
            if (AppConst.GetExternalNetwork || CommonManager.tt != 1)
                isSDK = false;
            return isSDK;
        }
        #region 监听方法

        /// <summary>
        /// Reads the device id from the WeiXinMananger singleton into AppConfig.device. That is the
        /// value FastLogin stores on a new device account, unless CCSDKSequest has replaced it
        /// first.
        /// </summary>
        private void Start()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_Start);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            GameDebug.Log("[note] LoginManager Start");
            AppConfig.device = AlwaySingle<WeiXinMananger>.Instance.GetDeviceId();
            GameDebug.Log("WeiXinMananger=========："+AlwaySingle<WeiXinMananger>.Instance.GetDeviceId());
        }

        /// <summary>
        /// Restores the saved accounts from the "UserAccountData" prefs key that saveAserAccounData
        /// writes as a JSON array.
        /// </summary>
        public void initUserListData()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_initUserListData);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            var data = JsonMapper.ToObject<AccountItemData[]>(PlayerPrefs.GetString("UserAccountData"));
            if (data != null)
            {
                // Before writing, the save paths in this class either sort selected entries to the
                // front or mark index 0 selected, which is why entry 0 is taken as the current
                // selection.
                UserListData = data.toList();
                selectUserdate = data[0];
                GameDebug.Log("[note] 保存的用户数据个数：" + UserListData.Count());
            }
        }

        /// <summary>
        /// 添加用户数据
        /// </summary>
        /// <param name="userdata">用户数据</param>
        public void AddUserAccount(AccountItemData userdata)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_AddUserAccount);
                if (func != null)
                {
                    func.Call(this,userdata);
                    return;
                }
            }
            // The list is created on first use, so a fresh install with nothing loaded can still
            // add its first account.
            if (UserListData == null)
            {
                UserListData = new List<AccountItemData>();
            }
            GameDebug.Log("[note] AddUserAccount：" + UserListData.Count());
            // Accounts are matched on PhoneNumber with C# string equality, so a new account with
            // no phone number matches an existing entry that also has none. The loop does not
            // break, so when several entries match, the last one wins.
            AccountItemData tempuserdata = null;
            foreach (AccountItemData _data in UserListData)
            {
                if (_data.PhoneNumber == userdata.PhoneNumber)
                {
                    tempuserdata = _data;
                }
            }
            // A new account is appended and selected by phone, which also sorts and saves the
            // list. An existing one gets the new phone and password copied in and is selected by
            // its own userid, so the userid it already had is kept.
            if (tempuserdata == null)
            {
                GameDebug.Log("[note] 加入新的帳號：" + userdata);
                UserListData.Add(userdata);
                SelectUserAccountbyPhone(userdata.PhoneNumber);
            }
            else
            {
                GameDebug.Log("[note] 更新現有帳號：" + tempuserdata + " 更新成：" + userdata);
                tempuserdata.PhoneNumber = userdata.PhoneNumber;
                tempuserdata.password = userdata.password;
                SelectUserAccount(tempuserdata.userid);
            }
        }
        
        /// <summary>
        /// Removes the first account whose userid matches, then makes the head of the list the
        /// selection and saves.
        /// </summary>
        public void DeleteUserAccount(string UserId)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_DeleteUserAccount);
                if (func != null)
                {
                    func.Call(this,UserId);
                    return;
                }
            }
            GameDebug.Log("[note] DeleteUserAccount：" + UserId);
            // The loop breaks right after Remove, so the enumerator is never advanced over the
            // changed list; advancing it would throw InvalidOperationException.
            foreach (AccountItemData _data in UserListData)
            {
                if (_data.userid == UserId)
                {
                    GameDebug.Log("移除数据  " + UserId);
                    UserListData.Remove(_data);
                    break;
                }
            }
            // Index 0 is marked selected without clearing the flags of the other entries, and the
            // list is saved without being sorted again.
            selectUserdate = UserListData[0];
            selectUserdate.isSelect = true;
            saveAserAccounData();
        }
        
        /// <summary>
        /// Sets isSelect on every account by phone match, so selectUserdate ends on the last
        /// matching entry, then sorts selected entries first and persists. Example: phones [A, B,
        /// C] with Phone B give flags [false, true, false], and after sorting B heads the saved
        /// array.
        /// </summary>
        public void SelectUserAccountbyPhone(string Phone)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_SelectUserAccountbyPhone);
                if (func != null)
                {
                    func.Call(this,Phone);
                    return;
                }
            }
            foreach (AccountItemData _data in UserListData)
            {
                if (_data.PhoneNumber == Phone)
                {
                    selectUserdate = _data;
                    _data.isSelect = true;
                }
                else
                {
                    _data.isSelect = false;
                }
            }
            SortAserAccounData();
            saveAserAccounData();
        }
        
        /// <summary>
        /// Same as SelectUserAccountbyPhone but matches on userid; AddUserAccount and
        /// CenterServerBack use it to select an account that is already saved.
        /// </summary>
        public void SelectUserAccount(string UserId)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_SelectUserAccount);
                if (func != null)
                {
                    func.Call(this,UserId);
                    return;
                }
            }
            foreach (AccountItemData _data in UserListData)
            {
                if (_data.userid == UserId)
                {
                    selectUserdate = _data;
                    _data.isSelect = true;
                }
                else
                {
                    _data.isSelect = false;
                }
            }
            SortAserAccounData();
            saveAserAccounData();
        }

        /// <summary>
        /// Orders the list with Compare. List.Sort is not stable, so unselected accounts may change
        /// their relative order on each sort.
        /// </summary>
        public void SortAserAccounData()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_SortAserAccounData);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            UserListData.Sort(Compare);
        }

        /// <summary>
        /// Returns -1 when only x is selected, 1 when only y is, and 0 otherwise. bool.CompareTo
        /// ranks true above false and the minus sign reverses that, putting selected accounts
        /// first. Example: x selected and y not gives true.CompareTo(false) = 1, negated to -1, so
        /// x sorts ahead.
        /// </summary>
        public int Compare(AccountItemData x, AccountItemData y)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_Compare);
                if (func != null)
                {
                    return (int) func.Call(this,x,y);
                }
            }
            return -x.isSelect.CompareTo(y.isSelect);
        }

        /// <summary>
        /// Writes the whole list as a JSON array under "UserAccountData", the key initUserListData
        /// reads, and then flushes PlayerPrefs to storage.
        /// </summary>
        public void saveAserAccounData()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_saveAserAccounData);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            // With no accounts in the list, nothing is written and the stored value is left as it
            // was.
            if (UserListData.Count > 0)
            {
                string jsonString = JsonMapper.ToJson(UserListData.ToArray());
                PlayerPrefs.SetString("UserAccountData", jsonString);
                PlayerPrefs.Save();
            }
        }
        #endregion

        /// <summary>
        /// Opens the change-account panel as a static panel and fills its account view from the
        /// current contents of UserListData, keeping a reference in changeAccountPanel.
        /// </summary>
        public void JumpChangeAccountPanel()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_JumpChangeAccountPanel);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            changeAccountPanel =
                NuiManager.Instance.AddStaticPanel<ChangeAccountPanel>(typeof(ChangeAccountPanel));
            changeAccountPanel.accountView.RefreshPrefabs(UserListData);
        }

        #region 微信登录
        //微信请求登录
        public void RegisterToWeChat()
        {
            // Passes the WeChat login request to the WeiXinMananger singleton.
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_RegisterToWeChat);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            WeiXinMananger.Instance.RegisterToWeChat();
        }

        //计算字符串对应的Md5
        public static string StringToMd5(string tempString)
        {
            // Hashes the UTF-8 bytes of the input and returns the 16-byte digest as 32 lowercase
            // hex characters. BitConverter yields upper-case pairs joined by dashes, such as
            // "9A-0F-…"; the dashes are removed and the text lowered. Being static, the Lua call
            // receives only the string, with no instance.
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.SM_LoginManager_StringToMd5);
                if (func != null)
                {
                    return (string) func.Call(tempString);
                }
            }
            MD5 md5 = MD5.Create();
            byte[] temp = Encoding.UTF8.GetBytes(tempString);
            return BitConverter.ToString(md5.ComputeHash(temp)).Replace("-", "").ToLower();
        }
        #endregion
        /// <summary>
        /// Starts an account-and-password login. The credentials go into LoginUserdate, with the
        /// user name used as both phone number and userid, and a new center connection is opened
        /// through CCSDKSequest. Because the password is non-empty, the later FastLogin call sends
        /// a phone login with these values.
        /// </summary>
        public void LoginGameByUserNameAndPassword(string userName, string passWord, bool isEncryption = true)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_LoginGameByUserNameAndPassword);
                if (func != null)
                {
                    func.Call(this,userName,passWord,isEncryption);
                    return;
                }
            }
            GameDebug.Log("[note] LoginGameByUserNameAndPassword 開始通过账号密码进入游戏：" + userName);
            // A fresh AccountItemData replaces any earlier one, so FastLogin uses these
            // credentials rather than the saved selection.
            LoginUserdate = new AccountItemData();
            LoginUserdate.PhoneNumber = userName;
            LoginUserdate.userid = userName;
            LoginUserdate.password = passWord;
            CCSDKSequest(AppConfig.device);
        }

        /// <summary>
        /// Sends the login packet on the center connection: a PBPhoneLogin when the account has a
        /// password, otherwise a PBDeviceLogin keyed by its device string. The account is
        /// LoginUserdate, falling back to the saved selection, and a device account is created
        /// first when nothing is selected.
        /// </summary>
        public void FastLogin()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_FastLogin);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            bool isUserDevice = true;
            // With no saved selection, a device account carrying AppConfig.device and IDFA is
            // added, which also selects and saves it, and is then used for this login.
            if (selectUserdate == null)
            {
                AccountItemData _user = new AccountItemData();
                _user.dviceString = AppConfig.device;
                _user.IDFA = AppConfig.IDFA;
                AddUserAccount(_user);
                selectUserdate = _user;
            }
            // LoginUserdate is null after a successful CenterServerBack and after stat 4 or 5, so
            // later automatic logins reuse the selected saved account.
            if (LoginUserdate == null)
            {
                LoginUserdate = selectUserdate;
            }
            // A null or empty password means device login. For example, a saved account whose
            // password is "x" takes the phone branch.
            if (!string.IsNullOrEmpty(LoginUserdate.password) && LoginUserdate.password.Length > 0)
            {
                isUserDevice = false;
            }
            else
            {
                isUserDevice = true;
            }
            GameDebug.Log(string.Format("[note] FastLogin 開始快速登入 {0} isDeviceLogin:{1}", LoginUserdate,isUserDevice));
            if (isUserDevice)
            {
                // The channel code from prefs is parsed here only for the log line; it does not
                // reach the packet.
                string qudaoCode = PlayerPrefs.GetString("QuDaoCode");
                if (!string.IsNullOrEmpty(qudaoCode) && qudaoCode.Length > 0)
                {
                    int platNoS = int.Parse(qudaoCode);
                    Debug.Log("[note] FastLogin channelcode: " + qudaoCode + " platNoS: " + platNoS);
                }
                // OS code is 1 for Android, 2 for iPhone or macOS players, and 3 for everything
                // else, editors included.
                string os_string = "3";
                if (Application.platform == RuntimePlatform.Android)
                {
                    os_string = "1";
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer ||
                         Application.platform == RuntimePlatform.OSXPlayer)
                {
                    os_string = "2";
                }
                int promotionId = HelpUtils.GetPromotionId();
                GameDebug.Log(string.Format("[note] FastLogin deviceLogin promotionId:{0}", promotionId));
                // Both platNo and promotionId carry the value from HelpUtils.GetPromotionId.
                NetWorkManager.Instance.SendPacket(new PBDeviceLogin()
                {
                    version = AppConfig.version,
                    deviceNo = LoginUserdate.dviceString,
                    platNo = promotionId,
                    os = os_string,
                    pcMail = AppConst.pcMail,
                    IDFA = AppConfig.IDFA,
                    serverId = AppConfig.ServerId,
                    promotionId = promotionId,
                    partnerId = AppConfig.PartnerId,
                    clientIp=AppConfig.ClientIp
                });
            }
            else
            {
                int promotionId = HelpUtils.GetPromotionId();
                GameDebug.Log(string.Format("[note] FastLogin phoneLogin promotionId:{0}", promotionId));
                // The phone login sends the password exactly as held in LoginUserdate.
                NetWorkManager.Instance.SendPacket(new PBPhoneLogin()
                {
                    version = AppConfig.version,
                    phone = LoginUserdate.PhoneNumber,
                    password = LoginUserdate.password,
                    pcMail = AppConst.pcMail,
                    clientIp=AppConfig.ClientIp,
                    promotionId=promotionId
                });
            }
        }
        #region 协程

        /// <summary>
        /// Returns the Lua coroutine when hotfix provides one, otherwise the C# routine. The C#
        /// body sits in a separate iterator because a method containing yield cannot also return an
        /// IEnumerator produced by Lua.
        /// </summary>
        private IEnumerator ReadplatNo(int platNo)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_ReadplatNo);
                if (func != null)
                {
                    return (IEnumerator) func.Call(this,platNo);
                }
            }
            return ReadplatNoRoutine(platNo);
        }

        /// <summary>
        /// Copies AppConfig.txt from streaming assets to persistent data, parses it as AppConfigQD
        /// and sends a PBDeviceLogin for LoginUserdate, which must already be set when the routine
        /// reaches the send.
        /// </summary>
        private IEnumerator ReadplatNoRoutine(int platNo)
        {
            Debug.Log("[note] ReadplatNo 開始 channelcode：" + platNo);
            string sourcePath = Application.streamingAssetsPath + "/AppConfig.txt";
            string destPath = Application.persistentDataPath + "/AppConfig.txt";

            // On Android the streaming-assets path points inside the package, where File APIs
            // cannot read, so WWW loads the bytes and they are written out. yield return 0 then
            // waits one more frame.
            if (Application.platform == RuntimePlatform.Android)
            {
                //WWW装载路径为("jar:file://" + Application.dataPath + "!/assets/" + "文件名");
                WWW www = new WWW(sourcePath);
                //保存文件
                yield return www;
                if (www.isDone)
                {
                    File.WriteAllBytes(destPath, www.bytes);
                }
                yield return 0;
            }
            else
            {
                // On other platforms the file is copied directly, replacing any earlier copy.
                if (File.Exists(destPath))
                    File.Delete(destPath);
                File.Copy(sourcePath, destPath, true);
            }
            // From here on, destPath holds the file's text rather than a path.
            destPath = File.ReadAllText(destPath);
            AppConfigQD appConfigQd = JsonMapper.ToObject<AppConfigQD>(destPath);
            platNo = appConfigQd.platNo;
            Debug.Log("[note] ReadplatNo AppConfigQD：" + destPath);
            string os_string = "3";
            if (Application.platform == RuntimePlatform.Android)
            {
                os_string = "1";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer ||
                     Application.platform == RuntimePlatform.OSXPlayer)
            {
                os_string = "2";
            }
            // A stored channel code overrides the platNo read from the file.
            string qudaoCode = PlayerPrefs.GetString("QuDaoCode");
            if (!string.IsNullOrEmpty(qudaoCode) && qudaoCode.Length > 0)
            {
                platNo = int.Parse(qudaoCode);
            }
            int promotionId = HelpUtils.GetPromotionId();
            Debug.Log(string.Format("[note] ReadplatNo promotionId:{0} os_string:{1}",
                promotionId, os_string));
            // Unlike FastLogin's device login, this packet carries no serverId or partnerId.
            NetWorkManager.Instance.SendPacket(new PBDeviceLogin()
            {
                version = AppConfig.version,
                deviceNo = LoginUserdate.dviceString,
                platNo = promotionId,
                os = os_string,
                promotionId = promotionId,
                pcMail = AppConst.pcMail,
                IDFA = AppConfig.IDFA,
                clientIp = AppConfig.ClientIp
            });
        }

        #endregion
        #region 微信登录回调方法

        /// <summary>
        /// Reads unionid, headimgurl, openid, sex and nickname from the WeChat JSON reply as
        /// strings and passes them on in that order.
        /// </summary>
        public void RegistertByWeichat(JsonData jsonData)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_RegistertByWeichat);
                if (func != null)
                {
                    func.Call(this,jsonData);
                    return;
                }
            }

            string _szUionID = jsonData["unionid"].ToString();
            string _headimgurl = jsonData["headimgurl"].ToString();
            string _pass = jsonData["openid"].ToString();
            string _sex = jsonData["sex"].ToString();
            string _nickname = jsonData["nickname"].ToString();
            RegistertByWeichatInfo(_szUionID, _headimgurl, _pass, _sex, _nickname);
        }

        /// <summary>
        /// Shows the waiting indicator and sends an MSG_GP_S_Registert built from the WeChat
        /// profile. The registration reply is handled by RegistertResult, which Init registers.
        /// </summary>
        public void RegistertByWeichatInfo(string unionid, string headimgurl, string openid, string sex,
            string nickname)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_RegistertByWeichatInfo);
                if (func != null)
                {
                    func.Call(this,unionid,headimgurl,openid,sex,nickname);
                    return;
                }
            }
            UGUITool.ShowWaiting();
            Debug.Log("openid:" + openid + "  unionid: " + unionid);
            // sex is parsed with byte.Parse, so "1" becomes 1 and a non-numeric value throws
            // before anything is sent. The szUionID field is filled from the openid argument.
            MSG_GP_S_Registert data = new MSG_GP_S_Registert()
            {
                byFromPhone = 1, //1:手机注册
                byFastRegister = 2, //2:微号平台快速注册
                szHardID = "", //硬件ID 1个字（16字节）8个DWORD的MD5值
                szUserName = "", //用户名
                szPass = "", //密码
                LogonTimes = 1, //登陆次数(非0 修改数据)
                szWeiXinName = nickname, //微信呢称
                bBoy = byte.Parse(sex), //性别
                szHeadUrl = headimgurl, //头像URL
                szUionID = openid, //微信UnionID
                szAgentName = "", //代理号
                iTGUserID = 0, //台港澳玩家ID   
            };
            NetWorkManager.Instance.SendPacket(data);
        }

        //移除微信数据
        public void RremoveWeichatInfo()
        {
            // Deletes the "szName" and "szMD5Pass" keys from PlayerPrefs.
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_RremoveWeichatInfo);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            PlayerPrefs.DeleteKey("szName");
            PlayerPrefs.DeleteKey("szMD5Pass");
        }
        #endregion

        /// <summary>
        /// City sent in every PbBegin. It keeps this default unless GetIpAddressRoutine parses a
        /// location.
        /// </summary>
        public string City = "未知";

        /// <summary>
        /// Returns the cached _ip, filling it from AppConfig.ClientIp on first use. Once it holds a
        /// non-empty value, later changes to AppConfig.ClientIp are not picked up.
        /// </summary>
        public string GetIp()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_GetIp);
                if (func != null)
                {
                    return (string) func.Call(this);
                }
            }
            if (!string.IsNullOrEmpty(_ip))
                return _ip;
            _ip = AppConfig.ClientIp;
            return _ip;
        }

        /// <summary>
        /// Same hotfix-or-iterator wrapper as ReadplatNo, returning GetIpAddressRoutine when no Lua
        /// override exists.
        /// </summary>
        private IEnumerator GetIpAddress()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_getIpAddress);
                if (func != null)
                {
                    return (IEnumerator) func.Call(this);
                }
            }
            return GetIpAddressRoutine();
        }

        /// <summary>
        /// Requests a public IP lookup, parses the JSON into data, and stores the ip plus the part
        /// of location before the first tab as City. For example, a location of "X\tY" gives City
        /// "X". Request and parse errors are only logged, and because City and _ip are assigned
        /// after the parse and split, they stay unchanged on failure.
        /// </summary>
        private IEnumerator GetIpAddressRoutine()
        {
            var form = new WWWForm();
            string url = "http://ip.360.cn/IPShare/info";
            Debug.LogWarning("[note] 開始取得外網 ip：" + url);
            using (var www = new WWW(url))
            {
                yield return www;
                if (www.error != null)
                {
                    Debug.LogError("error: " + www.error);
                }
                else
                {
                    Debug.Log(www.text);
                    try
                    {
                        data dataInfo = JsonMapper.ToObject<data>(www.text);
                        City = dataInfo.location.Split('\t')[0];
                        _ip = dataInfo.ip;
                        Debug.Log("---------city:" + City + " ip: " + _ip + "---------");
                        Debug.LogWarning("[note] 取得外網 ip 資料結束");
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e);
                    }
                }
                www.Dispose();
            }
        }
        #region 添加侦听

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            // Loads the protocol flag, registers the listeners for the lobby reply, registration
            // reply, center reply and error strings, and subscribes to the two connection-state
            // events. It then loads saved accounts and primes the cached IP.
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_Init);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            GameDebug.Log("[note] Init 系统版本：" + SystemInfo.deviceModel);
            string[] deviceString = SystemInfo.deviceModel.Split(',');
            LoadProtocolState();
            // The four EventManager listeners added here are the ones OnReset removes.
            EventManager.Instance.AddVoEventListener<PBBeginSucc>(LoginResult);
            EventManager.Instance.AddVoEventListener<MSG_GP_S_Registert>(RegistertResult);
            NetWorkManager.Instance.addEventListener("MSeverStait", LoginSeverStait);
            EventManager.Instance.AddVoEventListener<PBLoginSucc>(CenterServerBack);
            EventManager.Instance.AddVoEventListener<PBString>(ErrorMsgBack);
            //添加登录大厅后，添加侦听，直接登录
            NetWorkManager.Instance.addEventListener("ConcatenonSeverStait",
                ConcatenonSeverStait);

            // Saved accounts are loaded only after the listeners are in place, and GetIp fills _ip
            // for the PbBegin packets sent later.
            initUserListData();
            GetIp();
        }

        /// <summary>
        /// Handler for the "ConcatenonSeverStait" network event. The payload is ignored and
        /// FastLogin sends the login packet, using LoginUserdate or the saved selection.
        /// </summary>
        private void ConcatenonSeverStait(EventX obj)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_ConcatenonSeverStait);
                if (func != null)
                {
                    func.Call(this, obj);
                    return;
                }
            }

            GameDebug.LogGreen("LoginMgr ConcatenonSeverStait FastLogin");
            FastLogin();
        }

        /// <summary>
        /// Shows the server's PBString text in a single message box. mData must be a PBString, or
        /// the cast throws.
        /// </summary>
        private void ErrorMsgBack(EventX obj)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_ErrorMsgBack);
                if (func != null)
                {
                    func.Call(this,obj);
                    return;
                }
            }
            UGUITool.ShowSingleMessage(((PBString)obj.mData).value);
        }

        /// <summary>
        /// Handles the center server's PBLoginSucc. stat 1 stores the role id, token and tt,
        /// reconciles the account with the saved list and sends PbBegin on the login socket. The
        /// other stat values each show their own message and end with NetDispose. Any exception in
        /// the handler is caught and logged.
        /// </summary>
        private void CenterServerBack(EventX obj)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_CenterServerBack);
                if (func != null)
                {
                    func.Call(this,obj);
                    return;
                }
            }

            try
            {
                PBLoginSucc packet = (PBLoginSucc)obj.mData;
                Debug.Log("[error][note] 热更地址炸了 開始对新的热更地址赋值");
                // When the polling manager exists and reports no network, each '|'-separated entry
                // of backHotUpdate is written as version info. For example, "a|b" gives two
                // WriteVersionInfo calls.
                if (AppFacade.Instance.GetManager<PollingManager>("PollingManager") != null &&
                    !AppFacade.Instance.GetManager<PollingManager>("PollingManager").isNetwork)
                {
                    GameDebug.LogYellow("赋值新的热更地址" + packet.backHotUpdate);
                    Debug.Log("[note] 赋值新的热更地址" + packet.backHotUpdate);
                    String[] backHotUpdateArr = packet.backHotUpdate.Split('|');
                    for (int i = 0; i < backHotUpdateArr.Length; i++)
                    {
                        AppFacade.Instance.GetManager<PollingManager>("PollingManager").WriteVersionInfo
                            (backHotUpdateArr [i]);

                    }
                }
                GameDebug.LogYellow(string.Format("####CenterServerBack stat:{0} tt:{1} packet.tt:{2}", packet.stat, CommonManager.tt, packet.tt));
                if (packet.stat == 1)
                {
                    // The role id is also saved as text under the "RoleId" prefs key. tt decides
                    // below which PbBegin branch runs, and later what UseNetSDK returns.
                    CommonManager.UserId = packet.roleId;
                    PlayerPrefs.SetString("RoleId", CommonManager.UserId.ToString());
                    CommonManager.AccessToken = packet.access_token;
                    CommonManager.tt = packet.tt;
                    if (LoginUserdate != null)
                    {
                        // LoginUserdate takes the server role id as its userid, so it can be found
                        // in and stored into the saved list.
                        LoginUserdate.userid = packet.roleId.ToString();
                    }

                    // The saved list is searched by userid, and the last match wins.
                    AccountItemData findData = null;
                    if (UserListData == null)
                    {
                        GameDebug.Log("沒有使用者帳號");
                    }
                    else
                    {
                        GameDebug.Log("有使用者帳號");
                        foreach (AccountItemData _user in UserListData)
                        {
                            if (_user.userid == packet.roleId.ToString())
                            {
                                findData = _user;
                            }
                        }
                    }

                    // A known role gets the phone and password used for this login. An unknown one
                    // is added through AddUserAccount, which selects and saves it.
                    if (findData != null)
                    {
                        findData.PhoneNumber = LoginUserdate.PhoneNumber;
                        findData.password = LoginUserdate.password;
                    }
                    else
                    {
                        if (LoginUserdate != null)
                        {
                            AddUserAccount(LoginUserdate);
                        }
                    }

                    // Clearing LoginUserdate makes the next FastLogin fall back to the selected
                    // saved account. A known role is then selected, sorted and saved.
                    LoginUserdate = null;
                    if (findData != null)
                    {
                        SelectUserAccount(findData.userid);
                    }

                    if (selectUserdate == null)
                    {
                        GameDebug.Log("沒有選擇中使用者帳號");
                    }
                    else
                    {
                        GameDebug.Log("有選擇中使用者帳號");
                    }

                    // Both branches set the socket type to Login before sending PbBegin with the
                    // same fields. LoginResult reads that type to treat the reply as a normal
                    // login and load the Hall.
                    if (CommonManager.tt == 1)
                    {
                        UnityEngine.Debug.Log("--------------------ip:" + _ip);
                        NetWorkManager.Instance.socketType = SocketType.Login;
                        GameDebug.Log("[CenterServerBack] LoginSeverStait PbBegin");
                        NetWorkManager.Instance.SendPacket(new PbBegin()
                        {
                            roleId = CommonManager.UserId,
                            token = CommonManager.AccessToken,
                            city = City,
                            version = AppConfig.version,
                            trueip = _ip
                        });
                    }
                    else
                    {
                        NetWorkManager.Instance.socketType = SocketType.Login;
                        SendPbBegin();
                    }

                    // Returning here skips the NetDispose that follows the other stat cases.
                    return;
                }

                //账号被封

                if (packet.stat == 2)
                {
                    UGUITool.ShowSingleMessage("账号已经被封禁");
                }


                //系统维护

                if (packet.stat == 3)
                {
                    UGUITool.ShowSingleMessage("服务器正在维护，请留意官网开放时间", delegate ()
                    {
                        Application.Quit();
                    });
                }

                //账号密码错误

                if (packet.stat == 4)
                {
                    // With wrong credentials, the pending login is dropped, and once the message
                    // is confirmed the Login scene reloads with isChangeAccount set.
                    LoginUserdate = null;
                    UGUITool.ShowSingleMessage("账号密码错误,请重新登录！", delegate ()
                    {
                        AppConfig.isChangeAccount = true;
                        LoadManager.Instance.LoadAsyncScene(SceneType.Login);
                    });
                }

                //游戏版本过低 强制更新

                if (packet.stat == 5)
                {
                    // When the version is too old, the pending login is dropped, ViewManager
                    // starts the forced update and the connection is closed.
                    LoginUserdate = null;
                    AppFacade.Instance.GetManager<ViewManager>("ViewManager").CompulsoryRenewal();
                    NetWorkManager.Instance.NetDispose();
                }

                //账号异常
                if (packet.stat > 5)
                {
                    UGUITool.ShowSingleMessage("账号异常,请及时修改您的账号密码", delegate ()
                    {
                        AppConfig.isChangeAccount = true;
                        LoadManager.Instance.LoadAsyncScene(SceneType.Login);
                    });
                }

                // Reached for every stat except 1. For example, stat 3 shows the maintenance
                // message, whose button quits the application, and the connection closes
                // immediately. A stat of 0 or below matches no message and only closes the
                // connection.
                NetWorkManager.Instance.NetDispose();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        /// <summary>
        /// Handler for the "MSeverStait" network event. It sends PbBegin with the stored role id
        /// and token and leaves the socket type unchanged.
        /// </summary>
        private void LoginSeverStait(EventX x)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_LoginSeverStait);
                if (func != null)
                {
                    func.Call(this,x);
                    return;
                }
            }
            bool b = (bool)x.mData;
            SendPbBegin();
        }

        /// <summary>
        /// Sends PbBegin with the role id and token stored by CenterServerBack, plus City, the
        /// client version and _ip. LoginResult handles the PBBeginSucc events that follow.
        /// </summary>
        private void SendPbBegin()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_SendPbBegin);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            GameDebug.LogGreen("[LoginSeverStait] LoginSeverStait PbBegin");
            NetWorkManager.Instance.SendPacket(new PbBegin()
            {
                roleId = CommonManager.UserId,
                token = CommonManager.AccessToken,
                city = City,
                version = AppConfig.version,
                trueip = _ip
            });
        }

        /// <summary>
        /// Same hotfix-or-iterator wrapper as ReadplatNo, here around BangDaiLisRoutine with the
        /// URL, uid and channel code passed through.
        /// </summary>
        private IEnumerator BangDaiLis(string url, int uid, string _channelCode)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_BangDaiLis);
                if (func != null)
                {
                    return (IEnumerator) func.Call(this,url,uid,_channelCode);
                }
            }
            return BangDaiLisRoutine(url, uid, _channelCode);
        }

        /// <summary>
        /// Builds a request from url with "uid" and "signature" parameters through PhpUrl, using
        /// "?", "=" and "&amp;" as separators. It waits for the request, logs once it is done, and
        /// disposes it without reading the response.
        /// </summary>
        private IEnumerator BangDaiLisRoutine(string url, int uid, string _channelCode)
        {
            _channelCode = "YOUR_SIGNATURE";
            PhpUrl updateReport = new PhpUrl(url, true, "?", "=", "&");
            updateReport.AddParameter("uid", uid.ToString());
            updateReport.AddParameter("signature", _channelCode);
            WWW _wwwUpdateReport = new WWW(updateReport.GetPhpUrl());
            yield return _wwwUpdateReport;
            if (_wwwUpdateReport.isDone)
                UnityEngine.Debug.Log("绑定请求成功");
            _wwwUpdateReport.Dispose();
            _wwwUpdateReport = null;
        }

        /// <summary>
        /// Removes the four EventManager listeners added in Init, so the instance stops reacting to
        /// lobby, registration, center and error packets delivered through EventManager.
        /// </summary>
        protected override void OnReset()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_OnReset);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            EventManager.Instance.RemoveVoEventListener<PBBeginSucc>(LoginResult);
            EventManager.Instance.RemoveVoEventListener<MSG_GP_S_Registert>(RegistertResult);
            EventManager.Instance.RemoveVoEventListener<PBLoginSucc>(CenterServerBack);
            EventManager.Instance.RemoveVoEventListener<PBString>(ErrorMsgBack);
        }
        #endregion

        /// <summary>
        /// 注册结果
        /// </summary>
        /// <param name="x"></param>
        public void RegistertResult(EventX x)
        {
            // Stores the registration reply in DataRegistertResult and shows the waiting
            // indicator.
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_RegistertResult);
                if (func != null)
                {
                    func.Call(this,x);
                    return;
                }
            }
            UGUITool.ShowWaiting();
            DataRegistertResult = (MSG_GP_S_Registert)x.mData;
        }

        /// <summary>
        /// 登录结果
        /// </summary>
        /// <param name="x"></param>
        public void LoginResult(EventX x)
        {
            // Handles PBBeginSucc. state 1 fills CommonManager with the role and then branches on
            // the socket type: Login loads the Hall as a normal login, Lobby dispatches
            // LoginSuccess and loads the Hall, and any other type dispatches LoginSuccess without
            // changing scene. The other states show a message and close the connection.
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_LoginResult);
                if (func != null)
                {
                    func.Call(this,x);
                    return;
                }
            }

            DataResultInHall = (PBBeginSucc)x.mData;
            // role may be null when state is not 1, hence the null-conditional in the log; the vip
            // write below runs only for state 1.
            GameDebug.LogYellow(string.Format("[note] LoginResult 處理登录结果 state:{0} roleId:{1}",DataResultInHall.state,DataResultInHall.role?.roleId));
            if (DataResultInHall.state == 1) {
                PlayerPrefs.SetInt ("role_vip", DataResultInHall.role.vip);
                GameDebug.LogYellow ("[note] 设置 role_vip："+ DataResultInHall.role.vip);

            }

            // The waiting indicator is stopped for every state before branching.
            UGUITool.StopWaiting();
            if (DataResultInHall.state == 1)
            {
                CommonManager.UserData = DataResultInHall.role;
                CommonManager.UserId = (int)DataResultInHall.role.roleId;
                CommonManager.UserData.renameCount = DataResultInHall.renameCount;
                // A reply with non-zero game_type and room_type and cmd 30901 restores the room
                // directly. It switches to the lobby socket and skips the scene branches below.
                if (DataResultInHall.game_type != 0 && DataResultInHall.room_type != 0 && DataResultInHall.cmd == 30901)
                {
                    //断线重连数据
                    NetWorkManager.Instance.socketType = SocketType.Lobby;
                    EldatoHallManager.Instance.ResetRoomInfo(DataResultInHall);
                }
                else
                {
                    //正常登录成功
                    if (NetWorkManager.Instance.socketType == SocketType.Login)
                    {
                        GameDebug.Log("正常登陆成功！！");
                        // CenterServerBack set Login before sending PbBegin, so this is the
                        // first-login path. Switching to Lobby means a later PBBeginSucc takes the
                        // next branch instead.
                        NetWorkManager.Instance.socketType = SocketType.Lobby;

                        LoadManager.Instance.LoadAsyncScene(SceneType.Hall);
                    }
                    //断线重连登录成功
                    else if (NetWorkManager.Instance.socketType == SocketType.Lobby)
                    {
                        GameDebug.Log("重连登陆成功！！");

                        simpleDispatch("LoginSuccess", true);

                        LoadManager.Instance.LoadAsyncScene(SceneType.Hall);
                    }
                    else
                    {
                        // Any other socket type restores room info only for cmd 30901 and returns
                        // without loading a scene.
                        GameDebug.Log("游戏内重连登陆成功！！");

                        if (DataResultInHall.cmd == 30901)
                        {
                            EldatoHallManager.Instance.ResetRoomInfo(DataResultInHall);
                        }

                        simpleDispatch("LoginSuccess", true);
                        return;
                    }

                    //判断网络断线回来的场景
                    if (DataResultInHall.cmd == 30901)
                    {
                        // Reached after the Login and Lobby branches. For example, game_type 0
                        // with cmd 30901 loads the Hall and still restores room info.
                        EldatoHallManager.Instance.ResetRoomInfo(DataResultInHall);
                    }
                }
            }
            //账号云端被封
            else if (DataResultInHall.state == 2)
            {
                // states 2 and 3 show a message whose button quits the application, and the
                // connection is closed at once.
                UGUITool.ShowSingleMessage("此帐号已被禁止登录！", Application.Quit);
                NetWorkManager.Instance.NetDispose();
            }
            else
                //系统维护
            if (DataResultInHall.state == 3)
            {
                UGUITool.ShowSingleMessage("游戏正在维护，请稍后再试。。。", Application.Quit);
                NetWorkManager.Instance.NetDispose();
                //游戏版本过低 强制更新
            }
            else if (DataResultInHall.state == 5)
            {
                // state 5 uses the same quit-on-confirm message and closes the connection.
                UGUITool.ShowSingleMessage("发现新版本，是否立即更新。。。", Application.Quit);
                NetWorkManager.Instance.NetDispose();
                //账号异常
            }
            else
            {
                // Every other state, including 0 and 4, reloads the Login scene with
                // isChangeAccount set once the message is confirmed.
                UGUITool.ShowSingleMessage("账号异常,请及时修改您的账号密码", delegate()
                {
                    AppConfig.isChangeAccount = true;
                    LoadManager.Instance.LoadAsyncScene(SceneType.Login);
                });
                NetWorkManager.Instance.NetDispose();
            }
        }

        //打开协议
        public void OpenProtocol()
        {
            // Switches to the login protocol module through ModuleControl.
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_OpenProtocol);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            ModuleControl.Instance.JumpModule(LoginModuleType.LoginProtocol);
        }
        //打开手机登录
        public void OpenLoginByPhone()
        {
            // Adds the LoginByPhone panel as a static UI panel through NuiManager.
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_OpenLoginByPhone);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            NuiManager.Instance.AddStaticPanel<LoginByPhone>(typeof(LoginByPhone));
        }

        /// <summary>
        /// Updates ProtocolState and persists it under LoginManagerProtocolState as "1" for true or
        /// "0" for false.
        /// </summary>
        public void SetProtocolState(bool value)
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_SetProtocolState);
                if (func != null)
                {
                    func.Call(this,value);
                    return;
                }
            }
            ProtocolState = value;
            AlwaySingle<PlayerPrefsManager>.Instance.SetPrefs(LoginManagerProtocolState, (value ? 1 : 0).ToString());
        }

        /// <summary>
        /// Reads the stored flag and sets ProtocolState from it. null or "0" gives false and any
        /// other value gives true, so "1" written by SetProtocolState reads back as true.
        /// </summary>
        public bool LoadProtocolState()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_LoadProtocolState);
                if (func != null)
                {
                    return (bool) func.Call(this);
                }
            }
            string value = AlwaySingle<PlayerPrefsManager>.Instance.GetPrefs(LoginManagerProtocolState);
            ProtocolState = (value != null && value != "0");
            return ProtocolState;
        }
        /// <summary>
        /// Dispatches the "HouMenn" event with a null payload.
        /// </summary>
        public void HouMen()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_HouMen);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
            simpleDispatch("HouMenn", null);
        }
        //创建链接第二轮链接
        public void CCSDKSequest(string dvice)
        {
            // Starts a fresh center connection. Any existing connection is disposed, the device id
            // is stored in AppConfig.device, and the socket type is set to Center before
            // RequestCenterConnection; CenterServerBack later switches the type to Login.
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_CCSDKSequest);
                if (func != null)
                {
                    func.Call(this,dvice);
                    return;
                }
            }
            GameDebug.Log("[note] CCSDKSequest dvice：" + dvice);
            NetWorkManager.Instance.NetDispose();
            AppConfig.device = dvice;
            GameDebug.Log("dvice========== " + dvice);
            NetWorkManager.Instance.socketType = SocketType.Center;
            NetWorkManager.Instance.RequestCenterConnection();
        }

        /// <summary>
        /// Without a hotfix function, this method does nothing.
        /// </summary>
        public void ANDROID()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine.C_LoginManager_ANDROID);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
        }

        /// <summary>
        /// The only logic is the hotfix redirect; field initializers have already run before this
        /// body.
        /// </summary>
        public LoginManager()
        {
            if (Hotfix_LuaInterface.HotfixInterface.IsHotfix())
            {
                var func = Hotfix_LuaInterface.HotfixInterface.GetHotfixLuaFun(
                    Hotfix_LuaInterface.HotfixDefine._c_LoginManager_ctor);
                if (func != null)
                {
                    func.Call(this);
                    return;
                }
            }
        }
    }
}
