/*
 * Runs the client side of one recharge customer-service chat: it sends chat requests to the
 * server, renders the replies into ChongZhiChatPanel, and keeps the session state that later
 * clicks and sends depend on. Init registers one handler for each of five server message types,
 * and OnReset removes the same five. The usual path starts with JumpToChatPanel, which opens the
 * panel and asks for a room. BackPBChatRoomInfo stores the room id and member list, then asks for
 * history; BackPBChatHistory and BackPBChatSendMsg pass each message to BackOneMsg. BackOneMsg
 * draws it and saves quick-pay bodies in ChatType2–ChatType7 for ClickImg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoChongZhi.ChatUi;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using foundation;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

// ReSharper disable CheckNamespace
namespace Assets.Scripts.Module.EldatoChongZhi.Mananger
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// AlwaySingle&lt;T&gt; exposes a shared Instance, as the NuiManager calls below show; Init and
    /// OnReset are this class's setup and teardown overrides, so they must stay paired.
    /// </summary>
    public class CzChatMananger : AlwaySingle<CzChatMananger>
    {
        #region 成员

        /// <summary>
        ///  聊天时间
        /// </summary>
        public float ChatTime = 5f;
        /// <summary>
        /// 截图时间
        /// </summary>
        public float ScreenshotTime = 5f;
        /// <summary>
        /// 当前群组的人，当下次创建新群组时先清除再创建新群组
        /// </summary>
        public PBChatRoomUser[] TempPbChatRoomUser;
        /// <summary>
        /// Room id set by BackPBChatRoomInfo and BackPBChatHistory; every outgoing PBChatSendMsg
        /// and SendNo use it as the target room.
        /// </summary>
        public string NowChatId;
        /// <summary>
        /// Holds the no field of the most recent incoming PBChatSendMsg; it is updated even when
        /// that message's sender is not found and nothing is rendered.
        /// </summary>
        public long No;
        /// <summary>
        /// Body of the latest WinXinKuaiJie message from another member; BackOneMsg overwrites it
        /// on each new one and ClickImg reads it. ChatType3–ChatType7 follow the same rule for
        /// their own pay types.
        /// </summary>
        public string ChatType2;
        
        /// <summary>
        /// Body of the latest HuaBeiKuaiJie message, read by ClickImg.
        /// </summary>
        public string ChatType3;
        /// <summary>
        /// Body of the latest YinLianKuaiJie message; ClickImg splits it on "|" and reads three
        /// parts.
        /// </summary>
        public string ChatType4;
        /// <summary>
        /// Body of the latest ZhiFuBaoKuaiJieErWeiMa message, read by ClickImg.
        /// </summary>
        public string ChatType5;
        /// <summary>
        /// Body of the latest XinYongKa message, read by ClickImg.
        /// </summary>
        public string ChatType6;
        /// <summary>
        /// Body of the latest ZhiFuBaoZhangHu message; ClickImg splits it on "|" and reads two
        /// parts.
        /// </summary>
        public string ChatType7;
        /// <summary>
        /// 间隔时间 防止连续发送 进行倒计时
        /// </summary>
        public float IntervalTime;
        /// <summary>
        /// 快捷间隔时间 防止连续发送 进行倒计时
        /// </summary>
        public float QuickTime;

        /// <summary>
        /// 根据PhraseId 判断从哪个表去查找
        /// </summary>
        public int Phrase_id;

        #endregion

        #region 初始化

        /// <summary>
        /// Each handler receives an EventX and casts its payload to the type it was registered for,
        /// so a handler and its generic type argument must be changed together.
        /// </summary>
        protected override void Init()
        {
            EventManager.Instance.AddVoEventListener<PBChatRoomInfo>(BackPBChatRoomInfo);//更改聊天窗口
            EventManager.Instance.AddVoEventListener<PBChatHistory>(BackPBChatHistory);//加载聊天
            EventManager.Instance.AddVoEventListener<PBChatSendMsg>(BackPBChatSendMsg);//聊天回调
            EventManager.Instance.AddVoEventListener<PBChatPictureString>(BackPBString);//返回Toten
            EventManager.Instance.AddVoEventListener<PBChatLatelyContact>(BackChatRecordData); //聊天记录
        }
        #endregion

        #region 数据释放
        /// <summary>
        /// The pairs removed here must match Init exactly; a handler left out would keep firing
        /// after reset.
        /// </summary>
        protected override void OnReset()
        {
            EventManager.Instance.RemoveVoEventListener<PBChatRoomInfo>(BackPBChatRoomInfo);//更改聊天窗口
            EventManager.Instance.RemoveVoEventListener<PBChatHistory>(BackPBChatHistory);//加载聊天
            EventManager.Instance.RemoveVoEventListener<PBChatSendMsg>(BackPBChatSendMsg);//聊天回调
            EventManager.Instance.RemoveVoEventListener<PBChatPictureString>(BackPBString);//返回Toten
            EventManager.Instance.RemoveVoEventListener<PBChatLatelyContact>(BackChatRecordData); //聊天记录
        }
        #endregion

        #region 发送Toten

        /// <summary>
        /// Sends a bare CPacket with command 20050 and no payload. The string later handed to
        /// WeiXinMananger.OssSdk comes from the PBChatPictureString handler, BackPBString.
        /// </summary>
        public void SendTokenPicture()
        {
            var packet = new CPacket {cmd = 20050};
            NetWorkManager.Instance.SendPacket(packet);
        }

        #endregion

        #region 发送通知

        /// <summary>
        /// 请求聊天
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="keFu"></param>
        public void SendPbChatLongList(int userId,bool keFu = false)
        {
            // Both paths carry userId in value and differ only in the command: 20030 by default
            // and 20031 when keFu is true.
            var packet = new PBChatIntList { value = userId, cmd = !keFu ? 20030 : 20031 };
            NetWorkManager.Instance.SendPacket(packet);
        }

        /// <summary>
        /// 发送Id号 获取聊天记录
        /// </summary>
        /// <param name="chatId"></param>
        public void SendPbString(string chatId)
        {
            // Used with a room id both after BackPBChatRoomInfo and from LiShiChatPanel to ask for
            // that room's message list.
            var packet = new PBChatString { value = chatId };
            NetWorkManager.Instance.SendPacket(packet);
        }

        /// <summary>
        /// 发送聊天消息
        /// </summary>
        /// <param name="data"></param>
        public void SendPbChatSendMsg(PBChatSendMsg data)
        {
            // Single exit for every outgoing chat message; SendPbChatBreakOff, SendEvaluate and
            // SendPbChatSendMsg's other callers all build a PBChatSendMsg and pass it here.
            NetWorkManager.Instance.SendPacket(data);
        }

        /// <summary>
        /// 最近联系人
        /// </summary>
        public void SendContactList()
        {
            // Command 20040 has no payload. The list is shown by BackChatRecordData, which handles
            // PBChatLatelyContact.
            NetWorkManager.Instance.SendPacket(new CPacket { cmd = 20040 });
            GameDebug.LogGreen("请求最近联系列表");
        }
        /// <summary>
        /// 中断
        /// </summary>
        public void SendPbChatBreakOff()
        {
            // Type 101 with an empty body, sent to whatever room NowChatId holds at the moment.
            var evaluate = new PBChatSendMsg
            {
                chatRoomId = NowChatId,
                type = 101,
                body = "",
                senderId = CommonManager.UserId,
            };
            SendPbChatSendMsg(evaluate);
        }

        /// <summary>
        /// 发送评价
        /// </summary>
        public void SendEvaluate(string text)
        {
            // Type 103 carries the evaluation text as the body. BackOneMsg renders an incoming
            // Evaluate on the left whoever sent it.
            var evaluate = new PBChatSendMsg
            {
                chatRoomId = NowChatId,
                type = 103,
                body = text,
                senderId = CommonManager.UserId,
            };
            SendPbChatSendMsg(evaluate);
        }

        /// <summary>
        /// 发送编号
        /// </summary>
        public void SendNo()
        {
            // Fully qualified PBString with command 20060 carrying the current room id.
            var id = new Assets.Scripts.NetWork.Common.PBString { value = NowChatId, cmd = 20060 };
            NetWorkManager.Instance.SendPacket(id);
        }
        #endregion

        #region 回调

        /// <summary>
        /// 回调Toten
        /// </summary>
        /// <param name="obj"></param>
        private void BackPBString(EventX obj)
        {
            // The whole value is forwarded unchanged to the OSS upload call.
            var s = ((PBChatPictureString)obj.mData).value;
            WeiXinMananger.Instance.OssSdk(s);//图片上传OssToten
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="obj"></param>
        private void BackPBChatRoomInfo(EventX obj)
        {
            var info = ((PBChatRoomInfo)obj.mData);
            // An id of "-1" means no service agent was found. The panel is closed and a message
            // shown, and the method returns before NowChatId and TempPbChatRoomUser are
            // overwritten, so they keep their earlier values.
            if (info.id == "-1") //当id == -1时 没有找到客服 聊天窗口关闭
            {
                var chatPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ChongZhiChatPanel>(typeof (ChongZhiChatPanel));
                chatPanel.RemoveStaticPanel();
                UGUITool.ShowSingleMessage("当前商户没有客服");
                return;
            }
            // The member list is stored before history is requested, because the history handler
            // resolves every sender through TempPbChatRoomUser.
            NowChatId = info.id;
            TempPbChatRoomUser = info.users;
            SendPbString(info.id);
        }

        /// <summary>
        /// 拉取消息 发送id、、、、后台返回 PBChatHistory
        /// </summary>
        private void BackPBChatHistory(EventX obj)
        {
            var data = ((PBChatHistory)obj.mData);
            // NowChatId is updated even when the list is null or the panel is gone, so later sends
            // target this room.
            NowChatId = data.id;

            ChongZhiChatPanel chatPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ChongZhiChatPanel>(typeof(ChongZhiChatPanel));
            
            // A null list means nothing to draw; an empty array simply runs the loop zero times.
            if (data.list == null)
            {
                return;
            }
            if (chatPanel == null)
            {
                return;
            }
 
            // Messages are drawn in array order. A message whose sender is not in the current
            // member list is skipped without notice.
            for (var i = 0; i < data.list.Length; i++)
            {
                var t = data.list[i];
                var userData = GetUserData(t.senderId);

                if (userData != null)
                {
                    BackOneMsg(t, userData);
                }
            }
        }

        /// <summary>
        /// 成功接收消息后
        /// </summary>
        /// <param name="obj"></param>
        private void BackPBChatSendMsg(EventX obj)
        {
            // The sender's own messages reach the panel through this handler, which also sets No
            // and calls CleText on the panel after every event.
            var data = ((PBChatSendMsg)obj.mData);
            var userData = GetUserData(data.senderId);
            if (userData != null)
            {
                BackOneMsg(data, userData);
            }
            No = data.no;
            var chatPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ChongZhiChatPanel>(typeof(ChongZhiChatPanel));
            chatPanel.CleText();
        }

        /// <summary>
        /// 回调最近聊天记录
        /// </summary>
        /// <param name="obj"></param>
        public void BackChatRecordData(EventX obj)
        {
            // This handler reads obj.data, while the other handlers read obj.mData.
            var data = (PBChatLatelyContact)obj.data;
            // An empty contact list shows a notice and opens no panel.
            if (data.list.Length == 0)
            {
                UGUITool.ShowSingleMessage("聊天记录暂无");
                return;
            }
            // Scale rule: outside the "Hall" scene with LastSelectGame.id 5 the panel is 0.88,
            // otherwise 0.98.
            var record = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChatRecordPanel>(typeof(ChatRecordPanel));

            if (SceneManager.GetActiveScene().name != "Hall")
            {
                if (EldatoHallManager.Instance.LastSelectGame.id == 5)
                {
                    record.transform.localScale = new Vector3(0.88f, 0.88f, 1);
                }
                else
                {
                    record.transform.localScale = new Vector3(0.98f, 0.98f, 1);
                }
                
            }
            else
            {
                record.transform.localScale = new Vector3(0.98f, 0.98f, 1);
            }
            
            record.RedChatRecordData(data);
        }

        /// <summary>
        /// 根据聊天内容的发送Id查找群组成员
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        private PBChatRoomUser GetUserData(int userId)
        {
            // Returns the first member whose id equals userId, or null if none does; with
            // duplicate ids the earlier entry wins.
            return TempPbChatRoomUser.FirstOrDefault(t => userId == t.id);
        }


        /// <summary>
        /// 根据聊天类型判断是否客户自己发送的消息还是别人发送的消息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="userData"></param>
        private void BackOneMsg(PBChatSendMsg data, PBChatRoomUser userData)
        {
            // userData must not be null here. Both the history path and BackPBChatSendMsg
            // filter out nulls before calling.
            var isSelfUser = userData.id == CommonManager.UserId;
            // For the local user, headFrame and headIcon on the member record are replaced from
            // CommonManager.UserData, so the user's own bubbles show the current local profile.
            // This happens even if the panel check below then returns.
            if (isSelfUser)
            {
                userData.headFrame = CommonManager.UserData.headFrame;
                userData.headIcon = CommonManager.UserData.portrait;
            }
            // With no open chat panel nothing is drawn; quick-pay bodies are not stored either,
            // because that happens inside the switch.
            var chatPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ChongZhiChatPanel>(typeof(ChongZhiChatPanel));
            if (chatPanel == null)
            {
                return;
            }
            // The "u" pattern gives yyyy-MM-dd HH:mm:ssZ, and dropping the trailing Z leaves
            // yyyy-MM-dd HH:mm:ss for the bubble header.
            var time = TimeHelp.ConvertStringToDateTime(data.sendTime/1000);//时间格式化
            var myTime = time.ToString("u");
            myTime = myTime.Replace("Z", "");
            // The int type is cast directly; a value with no matching case falls out of the switch
            // and draws nothing.
            var chatType = (ChatType)data.type;
            switch (chatType)
            {
                // Plain text goes on the right for the local user and on the left for everyone
                // else.
                case ChatType.NormalText:
                    if (isSelfUser)
                    {
                        chatPanel.MyChatInGroup.InsertRightFont(userData.headIcon, userData.headFrame, userData.name, myTime, data.body);//text//图片一起加载
                    }
                    else
                    {
                        chatPanel.MyChatInGroup.InsertLeftFont(userData.headIcon, userData.headFrame, userData.name, myTime, data.body); //左边群组加入聊天
                    }
                    break;
                // Pictures are always inserted on the right with the picture flag set, whoever
                // sent them.
                case ChatType.Picture:
                        chatPanel.MyChatInGroup.InsertRightFont(userData.headIcon, userData.headFrame, userData.name, myTime, data.body, true);//text//图片一起加载
                    break;
                // The local user sees a fixed success text; other members' bodies are shown as
                // sent.
                case ChatType.Success:
                    if (isSelfUser)
                    {
                        chatPanel.MyChatInGroup.InsertRightFont(userData.headIcon, userData.headFrame, userData.name, myTime, "支付成功。");//text//图片一起加载
                    }
                    else
                    {
                        chatPanel.MyChatInGroup.InsertLeftFont(userData.headIcon, userData.headFrame, userData.name, myTime, data.body); //左边群组加入聊天
                    }
                    break; 
                // Quick-pay cases share one shape. The local user gets a fixed right-hand text.
                // Another member gets a left-hand image with a short tag, and the body is kept for
                // ClickImg, replacing any earlier one of that type.
                case ChatType.WinXinKuaiJie:
                    
                    if (isSelfUser)
                    {
                        chatPanel.MyChatInGroup.InsertRightFont(userData.headIcon, userData.headFrame, userData.name, myTime, "微信支付。");//text//图片一起加载
                    }
                    else
                    {
                        chatPanel.MyChatInGroup.InsertLeftImg(ChatType.WinXinKuaiJie, userData.headIcon, userData.headFrame, userData.name, myTime,"l1"); //左边群组加入聊天
                        ChatType2 = data.body;

                    }
                    break;
                // Same shape as WinXinKuaiJie, with tag "l2" and storage in ChatType3.
                case ChatType.HuaBeiKuaiJie:
                    if (isSelfUser)
                    {
                        chatPanel.MyChatInGroup.InsertRightFont(userData.headIcon, userData.headFrame, userData.name, myTime, "花呗支付。");//text//图片一起加载
                    }
                    else
                    {
                        chatPanel.MyChatInGroup.InsertLeftImg(ChatType.HuaBeiKuaiJie, userData.headIcon, userData.headFrame, userData.name, myTime, "l2"); //左边群组加入聊天
                        ChatType3 = data.body;
                    }
                    break;
                // Tag "l3", body stored in ChatType4, which ClickImg later splits into three "|"
                // parts.
                case ChatType.YinLianKuaiJie:
                    if (isSelfUser)
                    {
                        chatPanel.MyChatInGroup.InsertRightFont(userData.headIcon, userData.headFrame, userData.name, myTime, "银联支付。");//text//图片一起加载
                    }
                    else
                    {
                        chatPanel.MyChatInGroup.InsertLeftImg(ChatType.YinLianKuaiJie, userData.headIcon, userData.headFrame, userData.name, myTime, "l3"); //左边群组加入聊天
                        ChatType4 = data.body;
                    }
                    break;
                // Tag "l4", body stored in ChatType5.
                case ChatType.ZhiFuBaoKuaiJieErWeiMa:
                    if (isSelfUser)
                    {
                        chatPanel.MyChatInGroup.InsertRightFont(userData.headIcon, userData.headFrame, userData.name, myTime, "支付宝二维码支付。");//text//图片一起加载
                    }
                    else
                    {
                        chatPanel.MyChatInGroup.InsertLeftImg(ChatType.ZhiFuBaoKuaiJieErWeiMa, userData.headIcon, userData.headFrame, userData.name, myTime, "l4"); //左边群组加入聊天
                        ChatType5 = data.body;
                    }
                    break;
                // Tag "l5", body stored in ChatType6.
                case ChatType.XinYongKa:
                    if (isSelfUser)
                    {
                        chatPanel.MyChatInGroup.InsertRightFont(userData.headIcon, userData.headFrame, userData.name, myTime, "信用卡支付。");//text//图片一起加载
                    }
                    else
                    {
                        chatPanel.MyChatInGroup.InsertLeftImg(ChatType.XinYongKa, userData.headIcon, userData.headFrame, userData.name, myTime, "l5"); //左边群组加入聊天
                        ChatType6 = data.body;
                    }
                    break;

                // Uses the same "l4" tag as the QR-code case but stores its body in ChatType7, so
                // ClickImg tells them apart by ChatType.
                case ChatType.ZhiFuBaoZhangHu:
                    if (isSelfUser)
                    {
                        chatPanel.MyChatInGroup.InsertRightFont(userData.headIcon, userData.headFrame, userData.name, myTime, "支付宝账户支付。");//text//图片一起加载
                    }
                    else
                    {
                        chatPanel.MyChatInGroup.InsertLeftImg(ChatType.ZhiFuBaoZhangHu, userData.headIcon, userData.headFrame, userData.name, myTime, "l4"); //左边群组加入聊天
                        ChatType7 = data.body;
                    }
                    break;
                // Mirrors Success: fixed failure text for the local user, sent body for others.
                case ChatType.Fail:
                    if (isSelfUser)
                    {
                        chatPanel.MyChatInGroup.InsertRightFont(userData.headIcon, userData.headFrame, userData.name, myTime, "支付失败。");//text//图片一起加载
                    }
                    else
                    {
                        chatPanel.MyChatInGroup.InsertLeftFont(userData.headIcon, userData.headFrame, userData.name, myTime, data.body); //左边群组加入聊天
                    }
                    break;
                // Evaluate is always drawn on the left through InsertLeftBreak.
                case ChatType.Evaluate:
                    chatPanel.MyChatInGroup.InsertLeftBreak(ChatType.Evaluate, userData.headIcon, userData.headFrame, userData.name, myTime, data.body);
                    break;
                // BreakOff messages are received but draw nothing.
                case ChatType.BreakOff:
                    break;   
       
            }
        }
        #endregion

        /// <summary>
        /// 重置群组
        /// </summary>
        public void ResetChatGroup(bool qiangZhi)
        {
            // Raises a "ResetChatGroup" event with the flag; whatever resets the group listens for
            // that name.
            simpleDispatch ("ResetChatGroup", qiangZhi);
        }

        /// <summary>
        /// 返回带有付款类型List
        /// </summary>
        /// <returns></returns>
        public List<ChatType> GetQuickPhrase()
        {
            // This returns the pay labels of the first quick-pay entry whose numeric id equals
            // Phrase_id, or null if none does (or no quick-pay list was loaded: only
            // ChongZhiMananger.SendPhpLoad loads one). An id that is not numeric throws.
            if (ChongZhiMananger.Instance.QuickPayData?.PhpLoaderData == null) return null;
            // A matching entry returns at once, so with duplicate ids only the first is used.
            foreach (var data in ChongZhiMananger.Instance.QuickPayData.PhpLoaderData.data)
            {
                if (Phrase_id == int.Parse(data.id))
                {
                    return GetPayTape(data.pay_way);
                }
            }
            return null;
        }

        /// <summary>
        /// 根据付款方式确定 发送的付款标签
        /// </summary>
        /// <param name="payString"></param>
        /// <returns></returns>
        public List<ChatType> GetPayTape(string[] payString)
        {      
            // The result always starts with Success and ends with Fail, with the known pay strings
            // mapped in between in input order. For example {"wechat","bankcard","other"} gives
            // [Success, WinXinKuaiJie, YinLianKuaiJie, Fail], and an empty array gives [Success,
            // Fail].
            var paylabel = new List<ChatType>();
            paylabel.Add(ChatType.Success);
            for (var i = 0; i < payString.Length; i++)
            {
                // Matching is exact and case-sensitive; unknown strings add nothing and repeated
                // strings add repeated labels. No string maps to ZhiFuBaoZhangHu.
                if (payString[i] == "alipay")//支付宝
                {
                    paylabel.Add(ChatType.ZhiFuBaoKuaiJieErWeiMa);
                }
                else if (payString[i] == "wechat")//微信
                {
                    paylabel.Add(ChatType.WinXinKuaiJie);
                }
                else if (payString[i] == "antcredit")
                {
                    paylabel.Add(ChatType.HuaBeiKuaiJie);
                }
                else if (payString[i] == "bankcard")//快捷
                {
                    paylabel.Add(ChatType.YinLianKuaiJie);
                }
                else if (payString[i] == "creditcard")
                {
                    paylabel.Add(ChatType.XinYongKa);
                }
                
            }
            paylabel.Add(ChatType.Fail);
            return paylabel;
        }

        /// <summary>
        /// Base64字串转成图片
        /// </summary>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        public Texture2D Base64ToTexter2D(string base64Str)
        {
            // The 200×200 size is only a starting size, since Texture2D.LoadImage resizes the
            // texture to the decoded image. Input that is not valid base64 makes
            // Convert.FromBase64String throw.
            var tex = new Texture2D(200, 200);
            var t = Convert.FromBase64String(base64Str);
            tex.LoadImage(t);
            return tex;
        }

        /// <summary>
        /// 图片转换字符串
        /// </summary>
        /// <param name="texture2D"></param>
        /// <returns></returns>
        public string ImgToBase64String(Texture2D texture2D)
        {
            // EncodeToJPG needs a texture whose pixels the CPU can read; duplicateTexture below
            // produces such a copy.
            return Convert.ToBase64String(ImageConversion.EncodeToJPG(texture2D));

        }

        /// <summary>
        /// Makes a CPU-readable copy of any texture: it blits into a temporary linear ARGB32 render
        /// texture, reads that back into a new Texture2D, and releases the temporary.
        /// </summary>
        private Texture2D duplicateTexture(Texture2D source)
        {
            var renderTex = RenderTexture.GetTemporary(source.width, source.height, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);

            Graphics.Blit(source, renderTex);
            var previous = RenderTexture.active;
            RenderTexture.active = renderTex;
            var readableText = new Texture2D(source.width, source.height);
            // ReadPixels reads from the active RenderTexture, so the active one is swapped in just
            // before and restored right after.
            readableText.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
            readableText.Apply();
            RenderTexture.active = previous;
            RenderTexture.ReleaseTemporary(renderTex);
            return readableText;
        }




        /// <summary>
        /// 选择图片成功后 充值会话IMG转成字符串后 发送
        /// </summary>
        /// <param name="text"></param>
        public void SuccessPicture(string text)
        {
            //图片时
            var data = new PBChatSendMsg
            {
                chatRoomId = NowChatId,
                type = 100,
                body = text,
                senderId = CommonManager.UserId,
            };
            // Type 100 sends text as the body to the current room.
            SendPbChatSendMsg(data);

        }

        /// <summary>
        /// 图片上传失败
        /// </summary>
        /// <param name="text"></param>
        public void FailPicture(string text)
        {
            // The text argument is not used; the user always sees the same retry message.
            UGUITool.ShowMessageLog("图片上传失败，请重新尝试");
        }



        /// <summary>
        /// 跳转到聊天窗口
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="keFu"></param>
        public void JumpToChatPanel(int userId = 2151557,bool keFu = false)
        {
            // Scale rule: outside "Hall", LastSelectGame.id 5 gives 0.75 and 27 gives 0.8; any
            // other id, or the Hall scene, gives 0.98. Only after scaling is the room requested.
            var chatPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiChatPanel>(typeof(ChongZhiChatPanel));
            
            if (SceneManager.GetActiveScene().name != "Hall")
            {
                if (EldatoHallManager.Instance.LastSelectGame.id == 5)
                {
                    chatPanel.transform.localScale = new Vector3(0.75f, 0.75f, 1);
                }
                else if (EldatoHallManager.Instance.LastSelectGame.id == 27)
                {
                    chatPanel.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                }
                else
                {
                    chatPanel.transform.localScale = new Vector3(0.98f, 0.98f, 1);
                }
                
            }
            else
            {
                chatPanel.transform.localScale = new Vector3(0.98f, 0.98f, 1);
            }
            SendPbChatLongList(userId, keFu);//请求聊天
        }

        /// <summary>
        /// 历史聊天
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="tempUser"></param>
        public void LiShiChatPanel(string userId,PBChatRoomUser[] tempUser)
        {
             // Same scaling as JumpToChatPanel, but it reopens an existing room by id instead of
             // asking for a new one.
             var chatPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiChatPanel>(typeof(ChongZhiChatPanel));
            
             if (SceneManager.GetActiveScene().name != "Hall")
             {
                 if (EldatoHallManager.Instance.LastSelectGame.id == 5)
                 {
                     chatPanel.transform.localScale = new Vector3(0.75f, 0.75f, 1);
                 }
                 else if(EldatoHallManager.Instance.LastSelectGame.id == 27)
                 {
                     chatPanel.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                 }
                 else
                 {
                     chatPanel.transform.localScale = new Vector3(0.98f, 0.98f, 1);
                 }
                
             }
             else
             {
                 chatPanel.transform.localScale = new Vector3(0.98f, 0.98f, 1);
             }
             // The member list is assigned after the request is sent; BackPBChatHistory resolves
             // senders against TempPbChatRoomUser when the reply is handled.
             SendPbString(userId);
             TempPbChatRoomUser = tempUser;
        }

        /// <summary>
        /// 点击聊天图片进行查看大图
        /// </summary>
        public void ClickImg(ChatType type)
        {
            // Only outside "Hall" with LastSelectGame.id 5 is the panel scaled (0.88); otherwise
            // it keeps its current scale.
            ReceivablesPanel receivablesPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ReceivablesPanel>(typeof(ReceivablesPanel));

            if (SceneManager.GetActiveScene().name != "Hall")
            {
                if (EldatoHallManager.Instance.LastSelectGame.id == 5)
                {
                    receivablesPanel.transform.localScale = new Vector3(0.88f, 0.88f, 1);
                }
                
            }
            
         
            // Each case shows the body last stored by BackOneMsg for that type. Types without a
            // case, such as Success, open the panel without calling SetData.
            switch (type)
            {
                case ChatType.WinXinKuaiJie:
                    receivablesPanel.SetData(type, ChatType2);
                    break;
                case ChatType.HuaBeiKuaiJie:
                    receivablesPanel.SetData(type, ChatType3);//totenURL后部分
                    break;
                case ChatType.YinLianKuaiJie:
                    // The body is split on "|" and the first three parts go to the third to fifth
                    // SetData arguments.
                    var bank = NuiTool.StringSplit(ChatType4, "|");
                    receivablesPanel.SetData(type, "", bank[0], bank[1], bank[2]);
                    break;
                case ChatType.ZhiFuBaoKuaiJieErWeiMa:
                    receivablesPanel.SetData(type, ChatType5);
                    break;
                case ChatType.XinYongKa:
                    receivablesPanel.SetData(type, ChatType6);
                    break;
                case ChatType.ZhiFuBaoZhangHu:
                    // The body is split on "|" and the first two parts go to the sixth and seventh
                    // SetData arguments.
                    var sqi = NuiTool.StringSplit (ChatType7, "|");
                    receivablesPanel.SetData(type, "", "", "", "" ,sqi[0], sqi[1]);
                    break;
            }
        }


        /// <summary>
        /// 聊天倒计时
        /// </summary>
        public float GetintervalTime(float time, int type = 0)
        {
            // Type 0 selects the send cooldown (IntervalTime) and any other type the quick-send
            // cooldown (QuickTime). A countdown starts only when the timer is at or below 0. The
            // coroutine runs until its first yield before assigning, so this first call returns
            // the old value (≤ 0) and later calls return the time left.
            if (type == 0)
            {
                if (IntervalTime <= 0)
                {
                    StartCoroutine(SetintervalTime(time));
                    return IntervalTime;
                }
                return IntervalTime;
            }
            if (QuickTime <= 0)

            {
                StartCoroutine(SetintervalTime_(time));
                return QuickTime;

            }
            return QuickTime;

        }

        /// <summary>
        /// Counts down by Time.fixedDeltaTime on each fixed step and publishes the value after the
        /// yield. For time 0.05 and a step of 0.02 it publishes 0.03, 0.01 and -0.01, and the final
        /// check clamps that to 0.
        /// </summary>
        private IEnumerator SetintervalTime(float time)
        {
            while (time > 0)
            {

                time-=Time.fixedDeltaTime;
                yield return new WaitForFixedUpdate();
                IntervalTime = time;

            }
            if (IntervalTime <= 0)
            {
                IntervalTime = 0;
            }

        }

        /// <summary>
        /// Same countdown as SetintervalTime, but it writes QuickTime, so the two cooldowns run on
        /// their own.
        /// </summary>
        private IEnumerator SetintervalTime_(float time)
        {
            while (time > 0)
            {

                time -= Time.fixedDeltaTime;
                yield return new WaitForFixedUpdate();
                QuickTime = time;

            }
            if (QuickTime <= 0)
            {
                QuickTime = 0;
            }



        }
    }
}
