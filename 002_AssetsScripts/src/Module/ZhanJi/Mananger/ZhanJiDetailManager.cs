/*
 * Fetches the detail rows behind one record summary and replays a recorded game from a downloaded
 * file. SendZhanJiDetailData clears the row list and sends a request, and GetDetailRecordSheetRes
 * collects reply pages until their count reaches uRecordTotal, then dispatches
 * RefreshZhanJiDetail. For a replay, GetPlaybackData downloads a URL, LoaderOnCompleted splits the
 * bytes into length-prefixed frames, and readPacket decodes each frame into a CPacket stored in
 * packets. StartSendPacket runs as a coroutine that feeds GamePackets to the packet listener one
 * at a time, pausing for each packet's Playtime. index and isPlay are shared between that
 * coroutine and the pause and replay controls.
 */
using Assets.Loader.Scripts.Logic;
using Assets.Scripts.Core;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.Loader.Scriptes.Logic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using Assets.Scripts.Module.ZhanJi.Event;
using Assets.Scripts.NetWork;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Module.ZhanJi.Mananger
{
    public class ZhanJiDetailManager : AlwaySingle<ZhanJiDetailManager>
    {
        /// <summary>
        /// Written to the log when a detail request is sent.
        /// </summary>
        public string chVideoServer;
        /// <summary>
        /// Detail rows collected across reply pages for the current request; SendZhanJiDetailData
        /// empties it before each new request.
        /// </summary>
        public List<MSG_GP_GetDetailRecordSheetRes> getDetailRecordSheetResList;
        /// <summary>
        /// Downloads replay files; its completion and error handlers are attached in Init.
        /// </summary>
        public LoaderWWW _loaderHead;
        /// <summary>
        /// User id carried by a share-code reply before its replay is downloaded; set to 0 whenever
        /// a detail request is sent.
        /// </summary>
        public int ReplayUserId = 0;
        public override void Restart()
        {
           
        }
        private IPacketListener packetHandler;
        /// <summary>
        /// Scratch buffer on its own stream that holds one frame body at a time for decoding.
        /// </summary>
        private ByteBuf decodeBuffer;
        /// <summary>
        /// Reader and writer share chunkStream, so writing and reading move the same stream
        /// Position.
        /// </summary>
        private ByteBuf inBuffer;
        private MemoryStream chunkStream;
        /// <summary>
        /// Packets decoded from the last download, in file order; cleared at the start of each
        /// download's parsing.
        /// </summary>
        List<CPacket> packets;
        public List<CPacket> GamePackets;
        /// <summary>
        /// Position in GamePackets of the next packet to play; PausePlay keeps it and
        /// RePlayPlayback sets it to 0.
        /// </summary>
        private int index = 0;
        private float speedNum = 1;
        /// <summary>
        /// Handle of the running replay coroutine, or null when none is running.
        /// </summary>
        private Coroutine playRoutine;
        protected override void Init()
        {
            packetHandler = new PacketListener();
            packets = new List<CPacket>();
            GamePackets = new List<CPacket>();

            chunkStream = new MemoryStream();
            inBuffer = new ByteBuf();
            // Both ends wrap chunkStream, so the bytes written by _writeBytes are the bytes
            // readInt later reads.
            inBuffer.reset(new BWriter(chunkStream), new BReader(chunkStream));

            MemoryStream ms = new MemoryStream();
            decodeBuffer = new ByteBuf();
            decodeBuffer.reset(new BWriter(ms), new BReader(ms));

            
            // The null check keeps the handlers from being attached a second time if Init runs
            // again.
            if (_loaderHead == null)
            {
                this._loaderHead = new LoaderWWW();
                this._loaderHead.OnCompleted += this.LoaderOnCompleted;
                this._loaderHead.OnError += this.LoaderOnError;
            }
            // An existing list is emptied and reused rather than replaced.
            if (getDetailRecordSheetResList == null)
            {
                getDetailRecordSheetResList = new List<MSG_GP_GetDetailRecordSheetRes>();
            }
            else
            {
                getDetailRecordSheetResList.Clear();
            }
            EventManager.Instance.AddVoEventListener<MSG_GP_DetailRecordSheetRes>(GetDetailRecordSheetRes);
            EventManager.Instance.AddVoEventListener<MSG_GP_GET_SHARE_DATA_R>(GetShareData);
        }
        /// <summary>
        /// 清空数据
        /// </summary>
        public void clearData()
        {
            getDetailRecordSheetResList.Clear();
        }
        /// <summary>
        /// Reply pages append to the list until its count equals the server's uRecordTotal; for
        /// example, a total of 5 sent as 3 rows then 2 rows dispatches after the second page. A
        /// total of 0 adds nothing and dispatches at once, as long as the list was empty.
        /// </summary>
        private void GetDetailRecordSheetRes(foundation.EventX x)
        {
            MSG_GP_DetailRecordSheetRes DetailRecordSheetRes = (MSG_GP_DetailRecordSheetRes)x.mData;
            if (DetailRecordSheetRes.hdrl.uRecordTotal != 0)
            {
                getDetailRecordSheetResList.AddRange(DetailRecordSheetRes.DetailRecordSheetRes);
            }
            if (getDetailRecordSheetResList.Count == DetailRecordSheetRes.hdrl.uRecordTotal)
            {
                Debug.Log("战绩详情数据已经接收完成");
                simpleDispatch(ZhanJiEvent.RefreshZhanJiDetail);
            }
        }
        protected override void OnReset()
        {
            EventManager.Instance.RemoveVoEventListener<MSG_GP_GET_SHARE_DATA_R>(GetShareData);
        }
        public void SendZhanJiDetailData(MSG_GP_GetTotalRecordSheetRes GetTotalRecordSheetRes)
        {
            Debug.Log(chVideoServer);
            // A plain detail request is not a shared replay, so the shared user id is dropped.
            ReplayUserId = 0;
            // Emptied first so that the completion check in GetDetailRecordSheetRes counts only
            // this request's rows.
            getDetailRecordSheetResList.Clear();
            MSG_GP_DetailRecordSheetRes DetailRecordSheetRes = new MSG_GP_DetailRecordSheetRes();
            DetailRecordSheetRes.iNameID = AppConfig.GameId;
            DetailRecordSheetRes.szDeskPassWord = GetTotalRecordSheetRes.szDeskPassWord;
            DetailRecordSheetRes.ClubID = GetTotalRecordSheetRes.ClubID;
            DetailRecordSheetRes.DeskProperty = GetTotalRecordSheetRes.DeskProperty;
            NetWorkManager.Instance.SendPacket(DetailRecordSheetRes);
        }
        public void GetPlaybackData(string PlayData)
        {
            // Waiting indicator id 8 is stopped by LoaderOnError, by a failing readPacket, or by
            // the start of playback; the download result arrives in LoaderOnCompleted or
            // LoaderOnError.
            UGUITool.ShowWaiting(8, 8);
            var GetPlaybackPackUrl = PlayData;
            Debug.Log(GetPlaybackPackUrl);
            _loaderHead.LoadAsync(GetPlaybackPackUrl);
        }
        /// <summary>
        /// Each frame starts with an int length that covers the length itself, four header ints and
        /// the body, so the smallest valid frame is 20 bytes. Frames are read from the start of
        /// chunkStream until a length is too small, is longer than the bytes left, or fewer than 8
        /// bytes remain. Example: 60 downloaded bytes holding frames of 28 and 32 bytes give two
        /// packets, leaving 32 and then 0 bytes.
        /// </summary>
        private void LoaderOnCompleted()
        {
            packets.Clear();
            byte[] buffer = _loaderHead.Www.bytes;
            // Writing advances chunkStream.Position to the end of the data; readlen records that
            // position before parsing rewinds to 0.
            inBuffer._writeBytes(buffer, 0, buffer.Length);

            int readlen = (int)chunkStream.Position;
            int csavelen = readlen;
            int count = buffer.Length;
            chunkStream.Position = 0;
            do
            {
                int n = (int)chunkStream.Position;
                int nLen = inBuffer.readInt();
                if (nLen < sizeof(int) * 5 || count < nLen)
                {
                    // Rewinds over the length just read, so pos marks the start of the unusable
                    // frame.
                    chunkStream.Position -= 4;
                    break;
                }
                readPacket(nLen, false);

                count -= nLen;
                // Jumps to the next frame by its declared length, so parsing stays aligned even
                // when readPacket threw partway through a body.
                chunkStream.Position = n + nLen;
                Debug.Log("未读字节长度：" + count);
            } while (count >= 8);
            SortSendPacket();
           
            //刷新缓冲
            int pos = (int)chunkStream.Position;
            // Nothing was parsed, so the position returns to the end of the data and the next
            // write appends after it.
            if (pos == 0)
            {
                chunkStream.Position = readlen;
                return;
            }
            chunkStream.Position = 0;
            // Leftover bytes from pos up to csavelen are moved to the front, leaving Position just
            // after them; when everything was consumed, Position stays at 0.
            if (pos != csavelen)
            {
                chunkStream.Write(chunkStream.GetBuffer(), pos, csavelen - pos);
            }
        }
        /// <summary>
        /// count is the whole frame length including the length int, so subtracting five ints
        /// leaves the body size.
        /// </summary>
        private void readPacket(int count, bool bEncrypt)
        {
            try
            {
                NetMessageHead head = new NetMessageHead();
                head.cmd = inBuffer.readInt();
                head.subcmd = inBuffer.readInt();
                head.bAssistantID = head.subcmd;
                head.bHandleCode = inBuffer.readInt();
                head.bReserve = inBuffer.readInt();
                count -= (sizeof(int) * 5);

                if (count > 0)
                {
                    byte[] bbData = inBuffer.readBytes(count);
                    // Each body is written from offset 0 and overwrites the previous frame's
                    // bytes.
                    decodeBuffer.writerIndex = 0;
                    decodeBuffer._writeBytes(bbData, 0, count);
                    decodeBuffer.writerIndex = 0;
                }

                CPacket p = getPacket(head, decodeBuffer);
                if (p != null)
                {
                    // A clone is stored, not the instance that getPacket returned.
                    p = p.Clone() as CPacket;
                    lock (packets)
                    {
                        packets.Add(p);
                    }
                }
            }
            catch (Exception)
            {
                // A frame that fails to decode is dropped and the waiting indicator stops;
                // LoaderOnCompleted still moves on to later frames.
                UGUITool.StopWaiting(8);
            }
        }
        public CPacket getPacket(NetMessageHead head, ByteBuf buf)
        {
            // Decodes the frame as a room-socket packet and marks it with socket tag 0.
            CPacket p = ServerPackets.get(head, buf, SocketType.Room);
            p.socketTag = 0;
            return p;
        }

        public void SortSendPacket()
        {
        }
        //文件下载失败
        void LoaderOnError(LoaderErrorArgs loaderErrorArgs)
        {
            UGUITool.StopWaiting(8);
            Debug.Log("文件下载失败");
        }
        float time = 0;

        bool isPlay = false;
        /// <summary>
        /// Sends GamePackets from index onward to packetHandler, waiting after each one for that
        /// packet's Playtime in seconds; with Playtimes of 0.5 and 1.0, the second packet arrives
        /// 0.5 s after the first. Once index passes the last packet, it dispatches ReplayEnd and
        /// ends.
        /// </summary>
        private IEnumerator StartSendPacket()
        {
            UGUITool.StopWaiting(8);
            isPlay = true;
            while (isPlay)
            {
                // Also true for an empty list, so an empty replay ends at once with ReplayEnd.
                if (index > GamePackets.Count - 1)
                {

                    isPlay = false;
                    AlwaySingle<ZhanJiDetailManager>.Instance.simpleDispatch(ZhanJiDetailEvent.ReplayEnd);
                    yield break;
                }
                time = GamePackets[index].Playtime;
                Debug.Log("时间延迟-----"+time+ " 文件："+ GamePackets[index].GetType());

                packetHandler.didReach(GamePackets[index]);
         
                index++;
                
                yield return new WaitForSeconds(time);
            }
        }
        //暂停播放
        public void PausePlay()
        {
            // index is kept, so stopping here does not rewind the replay.
            isPlay = false;
            Debug.Log("暂停播放------");
            if (playRoutine != null)
            {
                StopCoroutine(playRoutine);
                playRoutine = null;
            }
        }
        //重新播放
        public void RePlayPlayback()
        {

            Debug.Log("重新播放");

            index = 0;
            
            // Any earlier coroutine is stopped first, so only one loop walks the index.
            if (playRoutine != null)
            {
                StopCoroutine(playRoutine);
            }
            // Keeping the handle lets PausePlay and the next replay stop this loop.
            playRoutine = StartCoroutine(StartSendPacket());
        }
        public void SendShare(int sheatId)
        {
        }
        private void GetShareData(foundation.EventX obj)
        {
            // The share code in this reply becomes the text of a WeChat share built from the app's
            // share URL and icon.
            MSG_GP_GET_SHARE_DATA_R GetShareData = (MSG_GP_GET_SHARE_DATA_R)obj.mData;
            Debug.Log("分享长度："+GetShareData.uLen+ "分享码：" + GetShareData.chShareData);
            WeiXinMananger.Instance.Btn_WeChat("大楚晃晃", "回放分享码：" + GetShareData.chShareData,
                AppConfig.ShareUrl, AppConfig.IconImgUrl, 3);
        }
    }
}
