/*
 * Queues horn announcements and scrolls them one at a time. PBSynNotice messages arrive through
 * the EventManager listener added in Init, which OnReset removes, and AddHornPlay puts them into
 * BigHronList. PlayNextHorn sorts the list by raceId, highest first, takes the head as the playing
 * message, computes where its scroll stops and dispatches HornStart. Each Update moves IntPosX
 * toward that stop; on arrival the head is removed, HornEnding is dispatched and the next message
 * starts. The playing message always stays at index 0, because sorting happens only while nothing
 * is playing.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Tool;
using foundation;
using UnityEngine;

namespace Assets.Scripts.Module.Common.Manager
{
    /// <summary>
    ///     大喇叭
    /// </summary>
    public class HallBigHornManager : AlwaySingle<HallBigHornManager>
    {
        /// <summary>
        /// Text of the most recent raceId 4 or 5 message; other messages leave it unchanged.
        /// </summary>
        private string _myHornText;

        /// <summary>
        /// Horizontal position of the scrolling text: InitHorn resets it to 850, and each frame
        /// moves it toward _endMovePosX.
        /// </summary>
        private float _intPosX;
        public List<PBSynNotice> BigHronList = new List<PBSynNotice>();

        private bool _isStartHron;
        /// <summary>
        /// Position at which the current message counts as finished: -550 for ordinary messages, or
        /// a value computed from the text length for raceId 4 and 5.
        /// </summary>
        private float _endMovePosX = -550.0f;

        private const float MoveSpeed = 2f;
        private const float FontSize = 24f;
        private const float EndPosX = 280f;
        private const float InvokeRefresh = 10f;

        public string MyHornText
        {
            get { return _myHornText; }
            private set { _myHornText = value; }
        }

        public float IntPosX
        {
            get { return _intPosX; }
            private set { _intPosX = value; }
        }

        public override void Restart()
        {
            base.Restart();
        }

        protected override void Init()
        {
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynNotice>(BackPbSynNotice, 0);
        }

        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynNotice>(BackPbSynNotice);
        }

        private void BackPbSynNotice(EventX obj)
        {
            var vo = (PBSynNotice) obj.mData;
            AddHornPlay(vo);
        }

        /// <summary>
        ///     添加一个大喇叭消息
        /// </summary>
        /// <param name="text">消息内容</param>
        public void AddHornPlay(PBSynNotice text)
        {
            // Once more than 200 messages are queued, new ones are dropped unless their raceId is
            // 4 or 5, which are always accepted; e.g. with 201 queued, a raceId 2 message is
            // ignored.
            if (BigHronList.Count > 200 && text.raceId != 4 && text.raceId != 5)
            {
                return;
            }

            BigHronList.Add(text);
            PlayNextHorn();
        }

        /// <summary>
        ///     按照优先级排序
        /// </summary>
        private void SortHornAndDelete()
        {
            // The comparator puts higher raceId first, so raceId 5 plays before 4 and before
            // ordinary messages; List.Sort does not keep the arrival order of equal raceIds.
            BigHronList.Sort((a, b) => a.raceId > b.raceId ? -1 : a.raceId == b.raceId ? 0 : 1);
        }

        private void PlayNextHorn()
        {
            // A message is already scrolling; the new one waits in the list until PlayHronRuning
            // finishes the current one and calls back here.
            if (_isStartHron)
            {
                return;
            }

            SortHornAndDelete();

            if (BigHronList.Count == 0)
            {
                return;
            }

            _isStartHron = true;
            var msg = BigHronList[0];
            if (msg.raceId==4||msg.raceId==5)
            {
                // Requires param to hold at least one element. Characters in the common CJK
                // ideograph range count as full width (24) and all others as two-thirds width
                // (16). E.g. 3 ideographs and 3 digits give w = -72 - 48 = -120, so scrolling
                // stops at 160, after (850 - 160) / 2 = 345 frames.
                MyHornText = BigHronList[0].param[0];
                MatchCollection mc = Regex.Matches(MyHornText, "[一-龥]");
                var a = mc.Count;
                var b = MyHornText.Length - mc.Count;
                var w = -a * 24f+ -b * 24f*2.0f/3.0f ;
                _endMovePosX = w + 280f;
            }
            else
            {
                _endMovePosX = -550f;
               
            }
            

            InitHorn();
            // The started message goes out as event data; for raceIds other than 4 and 5,
            // MyHornText was not updated.
            simpleDispatch("HornStart", BigHronList[0]);
        }

        protected override void Update()
        {
            base.Update();
            PlayHronRuning();
        }

        //moveSpeed = 2，fontSize=24，endPosX=280。invokeRefresh=10
        /// <summary>
        ///     移动喇叭
        /// </summary>
        private void PlayHronRuning()
        {
            if (!_isStartHron)
            {
                return;
            }

            // Moves a fixed 2 units per Update call regardless of frame time. MoveTowards never
            // passes the target, so the <= check below becomes true exactly on arrival.
            IntPosX = Mathf.MoveTowards(IntPosX, _endMovePosX, 2f);

            if (IntPosX <= _endMovePosX)
            {
                // Removes the head, which is the message that just finished, before the next one
                // starts.
                BigHronList.Remove(BigHronList[0]);
                _isStartHron = false;
                simpleDispatch("HornEnding", null);
                PlayNextHorn();
            }
        }

        #region 播放结束

        /// <summary>
        ///     播放结束
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private void PlayEnding()
        {
            // Nothing happens until the loader exists and has returned data.
            if (_phpContent == null || _phpContent.PhpLoaderData.data == null)
            {
                return;
            }

            // Keeps only the playing head so it can finish scrolling; otherwise the queue is
            // emptied.
            if (_isStartHron && BigHronList.Count > 0)
            {
                BigHronList.RemoveRange(1, BigHronList.Count - 1);
            }
            else
            {
                BigHronList.Clear();
            }

            foreach (var data in _phpContent.PhpLoaderData.data)
            {

            }

            PlayNextHorn();
        }

        #endregion

        #region 通信

        /// <summary>
        ///     大喇叭内容加载器
        /// </summary>
        private PhpLoader<PhpContent> _phpContent;
        /// <summary>
        ///     加载大喇叭内容
        /// </summary>
        private void InitLoadBigHorn()
        {
            // A null WebUrl yields only the path, since C# concatenation treats null as empty.
            var url = AppConfig.WebUrl + "/api/index/lamp";

            InitHorn();

            // The callback runs on the loader's response: a code other than 200 shows the response
            // message and stops, otherwise PlayEnding rebuilds the queue. InitLoadBigHorn itself
            // is passed as the loader's last argument.
            _phpContent = new PhpLoader<PhpContent>(url, () =>
            {
                if (_phpContent.PhpLoaderData.code != 200)
                {
                    UGUITool.ShowSingleMessage(_phpContent.PhpLoaderData.msg);
                    return;
                }

                PlayEnding();
            }, false, false, null, InitLoadBigHorn);

            _phpContent.SendPhpUrl();
        }

        #endregion

        /// <summary>
        ///     初始化大喇叭样式
        /// </summary>
        private void InitHorn()
        {
            // Start position to the right of every stop point; PlayHronRuning counts down from
            // here.
            IntPosX = 850f;
        }
    }
}
