/*
 * Records gameplay into timed frames of named values and replays them by calling registered
 * callbacks. RSxReplayPacket keeps three frames from the start: a begin frame at index 0, an end
 * frame at index 1, and the first timeline frame at index 2. Later frames follow, along with
 * string metadata and key-value info, and the packet converts to and from a length-prefixed byte
 * layout. RSxReplaySystem is a MonoBehaviour state machine that holds one packet. Record creates
 * it, FixedUpdate appends a frame at least every 0.05 s while AddRecord writes into the newest
 * frame, and Save and Load move it to and from disk. Play then walks the frames in FixedUpdate,
 * interpolating values between neighbouring frames and firing string events through callbacks
 * added with AddCallBack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using DG.Tweening;
using solnevo;

namespace solnevo
{
    /// <summary>
    /// Frames 0 and 1 are kept off the timeline: index 0 carries events fired when playback starts
    /// and index 1 events fired when it stops. The timeline begins at index 2, which is where the
    /// cursor _index rests after construction or Reset.
    /// </summary>
    public class RSxReplayPacket
    {
        public string name
        {
            get;
            private set;
        }
        public string date
        {
            get;
            private set;
        }
        public string description
        {
            get;
            private set;
        }
        public Dictionary<string, string> kvs
        {
            get;
            private set;
        }
        /// <summary>
        /// Time of the last frame, so a packet holding only its three initial frames reports 0.
        /// </summary>
        public float timeLength
        {
            get
            {
                return frames[frames.Count - 1].currentTime;
            }
        }
        public float currentTime
        {
            get
            {
                return frames[this._index].currentTime;
            }
        }

        public List<RSxReplayFrame> frames
        {
            get;
            private set;
        }

        public RSxReplayFrame beginFrame
        {
            get
            {
                return frames[0];
            }
        }
        /// <summary>
        /// Frame at index 1 whose events Stop fires when a replay ends.
        /// </summary>
        public RSxReplayFrame endFrame
        {
            get
            {
                return frames[1];
            }
        }
        /// <summary>
        /// Returns null while the cursor sits on the first timeline frame (index 2), because the
        /// frame before it is the end frame; otherwise returns the frame just before the cursor.
        /// </summary>
        public RSxReplayFrame lastFrame
        {
            get
            {
                if (this._index - 1 < 2)
                {
                    return null;
                }
                return frames[this._index - 1];
            }
        }
        public RSxReplayFrame currentFrame
        {
            get
            {
                return frames[this._index];
            }
        }
        /// <summary>
        /// Null once the cursor is on the final frame; Playing uses this to choose between
        /// interpolating and advancing.
        /// </summary>
        public RSxReplayFrame nextFrame
        {
            get
            {
                if (this._index + 1 >= frames.Count)
                {
                    return null;
                }
                return frames[this._index + 1];
            }
        }
        
        /// <summary>
        /// Cursor into frames. While recording it marks the newest frame, which AddRecord writes
        /// into; while replaying it marks the frame being interpolated from.
        /// </summary>
        private int _index = 2;

        /// <summary>
        /// Starts with three zero-time frames (begin, end and the first timeline frame), so
        /// currentFrame is usable before the first AddFrame.
        /// </summary>
        public RSxReplayPacket(string name, string date, string description)
        {
            this.name = name;
            this.date = date;
            this.description = description;
            this.kvs = new Dictionary<string, string>();
            this.frames = new List<RSxReplayFrame>();
            this.frames.Add(new RSxReplayFrame(0, 0f));
            this.frames.Add(new RSxReplayFrame(0, 0f));
            this.frames.Add(new RSxReplayFrame(0, 0f));
            this._index = 2;
        }

        /// <summary>
        /// Parses a serialized packet; out-of-range lengths make BitConverter or Encoding throw,
        /// and the Load methods catch that.
        /// </summary>
        public RSxReplayPacket(byte[] data)
        {
            this.SetData(data);
        }

        /// <summary>
        /// Reads the layout GetData writes: name, date and description, each as an Int32 byte count
        /// plus UTF-8 bytes, then an Int32 frame count, then each frame as an Int32 byte count plus
        /// bytes handed to the RSxReplayFrame constructor at that offset. Integers go through
        /// BitConverter, so byte order is that of the running machine. The cursor is not touched
        /// here.
        /// </summary>
        public void SetData(byte[] data)
        {
            int offset = 0;
            int len = BitConverter.ToInt32(data, offset);
            offset += 4;
            this.name = System.Text.Encoding.UTF8.GetString(data, offset, len);
            offset += len;
            len = BitConverter.ToInt32(data, offset);
            offset += 4;
            this.date = System.Text.Encoding.UTF8.GetString(data, offset, len);
            offset += len;
            len = BitConverter.ToInt32(data, offset);
            offset += 4;
            this.description = System.Text.Encoding.UTF8.GetString(data, offset, len);
            offset += len;

            this.frames = new List<RSxReplayFrame>();
            int count = BitConverter.ToInt32(data, offset);
            offset += 4;
            for (int i = 0; i < count; i++)
            {
                len = BitConverter.ToInt32(data, offset);
                offset += 4;
                // The frame reads from the shared buffer at offset. The loop then skips exactly
                // len bytes, so the declared length, not what the frame consumed, decides where
                // the next record starts.
                this.frames.Add(new RSxReplayFrame(data, offset));
                offset += len;
            }
            this.kvs = new Dictionary<string, string>();
            // The key-value block is optional: data that ends right after the frames yields an
            // empty kvs.
            if (offset < data.Length)
            {
                count = BitConverter.ToInt32(data, offset);
                offset += 4;
                for (int i = 0; i < count; i++)
                {
                    len = BitConverter.ToInt32(data, offset);
                    offset += 4;
                    string key = System.Text.Encoding.UTF8.GetString(data, offset, len);
                    offset += len;
                    len = BitConverter.ToInt32(data, offset);
                    offset += 4;
                    string value = System.Text.Encoding.UTF8.GetString(data, offset, len);
                    offset += len;
                    // Dictionary.Add throws on a repeated key, which aborts the whole parse.
                    this.kvs.Add(key, value);
                }
            }
        }

        /// <summary>
        /// Writes the layout SetData reads. It includes every frame in the list, the begin and end
        /// frames too, and always writes the kvs block, with a count of 0 when empty.
        /// </summary>
        public byte[] GetData()
        {
            List<byte> dataList = new List<byte>();
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(this.name);
            dataList.AddRange(BitConverter.GetBytes(buffer.Length));
            dataList.AddRange(buffer);
            buffer = System.Text.Encoding.UTF8.GetBytes(this.date);
            dataList.AddRange(BitConverter.GetBytes(buffer.Length));
            dataList.AddRange(buffer);
            buffer = System.Text.Encoding.UTF8.GetBytes(this.description);
            dataList.AddRange(BitConverter.GetBytes(buffer.Length));
            dataList.AddRange(buffer);

            dataList.AddRange(BitConverter.GetBytes(this.frames.Count));
            foreach (var frame in this.frames)
            {
                // Uses the frame's explicit conversion to bytes; its length goes first so SetData
                // can skip to the next frame.
                buffer = (byte[])frame;
                dataList.AddRange(BitConverter.GetBytes(buffer.Length));
                dataList.AddRange(buffer);
            }
            dataList.AddRange(BitConverter.GetBytes(this.kvs.Count));
            foreach (var kv in this.kvs)
            {
                buffer = System.Text.Encoding.UTF8.GetBytes(kv.Key);
                dataList.AddRange(BitConverter.GetBytes(buffer.Length));
                dataList.AddRange(buffer);
                buffer = System.Text.Encoding.UTF8.GetBytes(kv.Value);
                dataList.AddRange(BitConverter.GetBytes(buffer.Length));
                dataList.AddRange(buffer);
            }
            return dataList.ToArray();
        }
        /// <summary>
        /// 增加下一帧
        /// </summary>
        /// <param name="intervalTime"></param>
        public void AddFrame(float intervalTime)
        {
            // Pre-increments the cursor so the new frame becomes currentFrame for the AddRecord
            // calls that follow. The frame's number is the cursor minus the two leading frames,
            // and its time is the last frame's time plus intervalTime. Example: a new packet has
            // _index 2; with an interval of 0.05 the first call makes it 3, numbering the frame 1
            // at time 0 + 0.05 = 0.05.
            this.frames.Add(new RSxReplayFrame(++this._index - 2, this.frames[this.frames.Count - 1].currentTime + intervalTime));
        }

        /// <summary>
        /// Advances the cursor and returns the new current frame; when no frame follows it returns
        /// null and leaves the cursor where it is.
        /// </summary>
        public RSxReplayFrame Next()
        {
            if (this.frames.Count > this._index + 1)
            {
                return this.frames[++this._index];
            }
            return null;
        }

        /// <summary>
        /// Moves the cursor back to the first timeline frame so the packet replays from the start.
        /// </summary>
        public void Reset()
        {
            this._index = 2;
        }

        /// <summary>
        /// Empties frames entirely, including the begin and end frames, so the properties that
        /// index frames throw afterwards; Release calls this before dropping the packet.
        /// </summary>
        public void Clear()
        {
            this.kvs.Clear();
            this.frames.Clear();
        }

        /// <summary>
        /// Lets a byte array be assigned where a packet is expected, as Load does; parse errors
        /// surface at that assignment.
        /// </summary>
        public static implicit operator RSxReplayPacket(byte[] data)
        {
            return new RSxReplayPacket(data);
        }

        /// <summary>
        /// Lets a packet be passed where bytes are expected, as Save does with File.WriteAllBytes.
        /// </summary>
        public static implicit operator byte[] (RSxReplayPacket packet)
        {
            return packet.GetData();
        }
    }

    /// <summary>
    /// Holds one packet at a time; FixedUpdate dispatches on Status, so paused and idle states do
    /// nothing in each physics step.
    /// </summary>
    public class RSxReplaySystem : MonoBehaviour
    {
        #region 构造函数、单例
        private static RSxReplaySystem _instance;

        /// <summary>
        /// Creates a GameObject carrying the component the first time this is read, and again after
        /// that object is destroyed, since Unity's null comparison treats destroyed components as
        /// null.
        /// </summary>
        public static RSxReplaySystem Instance
        {
            get
            {
                if (_instance == null)
                {
                    return _instance = new GameObject("ReplaySystem").AddComponent<RSxReplaySystem>();
                }
                return _instance;
            }
        }

        private static RSxReplaySystem _shadowInstance;

        /// <summary>
        /// A second, independent system with its own packet, callbacks and status, created the same
        /// way as Instance.
        /// </summary>
        public static RSxReplaySystem ShadowInstance
        {
            get
            {
                if (_shadowInstance == null)
                {
                    return _shadowInstance = new GameObject("ShadowReplaySystem").AddComponent<RSxReplaySystem>();
                }
                return _shadowInstance;
            }
        }
        #endregion

        /// <summary>
        /// Minimum gap in seconds between recorded frames. Frames are only added in FixedUpdate, so
        /// the gaps are whole physics steps: with a 0.02 s step they come out as 0.06 s.
        /// </summary>
        private const float UPDATE_INTERVAL = 0.05f;

        /// <summary>
        /// Callbacks keyed by record name. Event callbacks return whether playback may go on within
        /// the same step; the others receive recorded or interpolated values.
        /// </summary>
        private Dictionary<string, Func<string, bool>> eventCallback = new Dictionary<string, Func<string, bool>>();
        private Dictionary<string, Action<float>> floatCallback = new Dictionary<string, Action<float>>();
        private Dictionary<string, Action<Vector2>> vector2Callback = new Dictionary<string, Action<Vector2>>();
        private Dictionary<string, Action<Vector3>> vector3Callback = new Dictionary<string, Action<Vector3>>();
        private Dictionary<string, Action<Quaternion>> quaternionCallback = new Dictionary<string, Action<Quaternion>>();

        public enum EReplaySystemStatus
        {
            Idle,
            Recording,
            Replaying,
            ShadowReplaying,
            PauseRecording,
            PauseReplaying,
            PauseShadowReplaying,
        }

        public EReplaySystemStatus Status { get; private set; }
        /// <summary>
        /// Paused states count as recording or replaying here.
        /// </summary>
        public bool IsRecording { get { return this.Status == EReplaySystemStatus.Recording || this.Status == EReplaySystemStatus.PauseRecording; } }
        public bool IsReplaying { get { return this.Status == EReplaySystemStatus.Replaying || this.Status == EReplaySystemStatus.PauseReplaying; } }
        public bool IsShadowReplaying { get { return this.Status == EReplaySystemStatus.ShadowReplaying || this.Status == EReplaySystemStatus.PauseShadowReplaying; } }
        public RSxReplayPacket currentPacket
        {
            get;
            private set;
        }

        #region 添加回调(哪些事件需要用到录像重放[用于暂停和继续之类交互] 每个回调都可以记录 但也可能不会用于重播 [录像只是记录 不是控制器])
        /// <summary>
        /// Registering a key again replaces the earlier callback of that type; the same key can sit
        /// in several of the type maps at once.
        /// </summary>
        public void AddCallBack(string key, Func<string, bool> callback)
        {
            this.eventCallback[key] = callback;
        }

        public void AddCallBack(string key, Action<float> callback)
        {
            this.floatCallback[key] = callback;
        }

        public void AddCallBack(string key, Action<Vector2> callback)
        {
            this.vector2Callback[key] = callback;
        }

        public void AddCallBack(string key, Action<Vector3> callback)
        {
            this.vector3Callback[key] = callback;
        }

        public void AddCallBack(string key, Action<Quaternion> callback)
        {
            this.quaternionCallback[key] = callback;
        }
        #endregion

        #region 移除回调
        /// <summary>
        /// Removes the key from every type map; keys that are absent are ignored.
        /// </summary>
        public void DelCallBack(string key)
        {
            if (this.eventCallback.ContainsKey(key))
            {
                this.eventCallback.Remove(key);
            }
            if (this.floatCallback.ContainsKey(key))
            {
                this.floatCallback.Remove(key);
            }
            if (this.vector2Callback.ContainsKey(key))
            {
                this.vector2Callback.Remove(key);
            }
            if (this.vector3Callback.ContainsKey(key))
            {
                this.vector3Callback.Remove(key);
            }
            if (this.quaternionCallback.ContainsKey(key))
            {
                this.quaternionCallback.Remove(key);
            }
        }
        #endregion

        #region 记录数据
        /// <summary>
        /// Writes into the newest frame only while actively recording; calls made while paused or
        /// idle are dropped. A second write with the same key in the same frame overwrites the
        /// first.
        /// </summary>
        public void AddRecord(string key, string value)
        {
            if (this.currentPacket != null && this.Status == EReplaySystemStatus.Recording)
            {
                this.currentPacket.currentFrame.events[key] = value;
            }
        }

        public void AddRecord(string key, float value)
        {
            if (this.currentPacket != null && this.Status == EReplaySystemStatus.Recording)
            {
                this.currentPacket.currentFrame.floats[key] = value;
            }
        }

        public void AddRecord(string key, Vector2 value)
        {
            if (this.currentPacket != null && this.Status == EReplaySystemStatus.Recording)
            {
                this.currentPacket.currentFrame.vector2s[key] = value;
            }
        }

        public void AddRecord(string key, Vector3 value)
        {
            if (this.currentPacket != null && this.Status == EReplaySystemStatus.Recording)
            {
                this.currentPacket.currentFrame.vector3s[key] = value;
            }
        }

        public void AddRecord(string key, Quaternion value)
        {
            if (this.currentPacket != null && this.Status == EReplaySystemStatus.Recording)
            {
                this.currentPacket.currentFrame.quaternions[key] = value;
            }
        }

        /// <summary>
        /// Begin, end and info records are accepted in any status as long as a packet exists, so
        /// they can be set before or after recording, or on a loaded packet.
        /// </summary>
        public void AddBeginRecord(string key, string value)
        {
            if (this.currentPacket != null)
            {
                this.currentPacket.beginFrame.events[key] = value;
            }
        }

        public void AddEndRecord(string key, string value)
        {
            if (this.currentPacket != null)
            {
                this.currentPacket.endFrame.events[key] = value;
            }
        }

        public void AddInfoRecord(string key, string value)
        {
            if (this.currentPacket != null)
            {
                this.currentPacket.kvs[key] = value;
            }
        }
        #endregion



        #region 录制
        private void Awake()
        {

        }

        private void Start()
        {

        }

        private void Update()
        {

        }

        /// <summary>
        /// Recording samples the time and playback advances its clock here, once per physics step.
        /// Pause works by moving Status to states this switch ignores.
        /// </summary>
        private void FixedUpdate()
        {
            switch (this.Status)
            {
                case EReplaySystemStatus.Recording:
                    this.Recording();
                    break;
                case EReplaySystemStatus.Replaying:
                    this.Playing();
                    // The clock advances after Playing, so the first step after Play evaluates at
                    // time 0. Inside FixedUpdate, Time.deltaTime returns the fixed step.
                    this._playStartTime += Time.deltaTime;
                    break;
            }
        }

        /// <summary>
        /// Starts only from Idle. Any held packet is released and replaced by a fresh one, and both
        /// timers start at the current physics time.
        /// </summary>
        public void Record(string name, string time, string description)
        {
            if (this.Status == EReplaySystemStatus.Idle)
            {
                if (this.currentPacket != null)
                {
                    //释放一遍
                    this.Release();
                }
                this.currentPacket = new RSxReplayPacket(name, time, description);
                this.Status = EReplaySystemStatus.Recording;
                this._playStartTime = this._lastTime = Time.fixedTime;
                GC.Collect();
            }
        }

        private float _lastTime = 0.0f;
        /// <summary>
        /// Example: with _lastTime at 10.00 and 0.02 s steps, the steps at 10.02 and 10.04 add
        /// nothing. At 10.06 the offset 0.06 passes the 0.05 threshold, a frame 0.06 after the
        /// previous one is appended, and _lastTime becomes 10.06.
        /// </summary>
        private void Recording()
        {
            float currentTime = Time.fixedTime;
            float offsetTime = currentTime - this._lastTime;
            if (offsetTime >= UPDATE_INTERVAL)
            {
                this.currentPacket.AddFrame(offsetTime);
                this._lastTime += offsetTime;
                // Recording ends by itself once more than 600 seconds have passed since Record;
                // this is checked only when a frame is added.
                if (Time.time - this._playStartTime > 600f)
                {
                    this.Stop();
                }
            }
        }

        /// <summary>
        /// Does nothing without a packet; write errors are logged, not thrown.
        /// </summary>
        public void Save(string filename)
        {
            if (this.currentPacket != null)
            {
                try
                {
                    File.WriteAllBytes(filename, this.currentPacket);
                }
                catch (Exception ex)
                {
                    Debug.LogError("录像保存失败");
                    Debug.LogException(ex);
                    // A failed save keeps the packet held in memory.
                }
            }
        }

        /// <summary>
        /// Read errors are logged. The held packet is cleared only when Idle, so a failed load
        /// during playback or recording leaves the active packet in place.
        /// </summary>
        public void Load(string filename)
        {
            try
            {
                this.Load(File.ReadAllBytes(filename));
            }
            catch (Exception e)
            {
                Debug.LogError("无效的录像路径");
                Debug.LogException(e);
                if (this.Status == EReplaySystemStatus.Idle)
                {
                    this.currentPacket = null;
                }
            }
        }

        /// <summary>
        /// Ignored unless Idle. The old packet is released before parsing, so a parse failure
        /// leaves no packet at all.
        /// </summary>
        public void Load(byte[] data)
        {
            if (this.Status == EReplaySystemStatus.Idle)
            {
                if (this.currentPacket != null)
                {
                    //释放一遍
                    this.Release();
                }
                try
                {
                    this.currentPacket = data;
                }
                catch (Exception e)
                {
                    Debug.LogError("无效的录像数据");
                    Debug.LogException(e);
                    this.currentPacket = null;
                }
            }
        }
        #endregion
        #region 播放
        private float _playStartTime = 0.0f;
        /// <summary>
        /// From Idle, it fires the begin frame's events, switches to Replaying, restarts the clock
        /// at 0 and fires the current frame's events (the first timeline frame after Load or Stop).
        /// From PauseReplaying it only resumes; in any other state, or with no packet, it does
        /// nothing. The return values of these events are ignored.
        /// </summary>
        public void Play()
        {
            if (this.currentPacket != null)
            {
                if (this.Status == EReplaySystemStatus.Idle)
                {
                    foreach (var kv in this.currentPacket.beginFrame.events)
                    {
                        if (this.eventCallback.ContainsKey(kv.Key))
                        {
                            this.eventCallback[kv.Key](kv.Value);
                        }
                    }
                    this.Status = EReplaySystemStatus.Replaying;
                    this._playStartTime = 0.0f;
                    foreach (var kv in this.currentPacket.currentFrame.events)
                    {
                        if (this.eventCallback.ContainsKey(kv.Key))
                        {
                            this.eventCallback[kv.Key](kv.Value);
                        }
                    }
                }
                else if (this.Status == EReplaySystemStatus.PauseReplaying)
                {
                    this.Status = EReplaySystemStatus.Replaying;
                }
            }
        }
        /// <summary>
        /// While the clock is short of the next frame's time, this interpolates between the current
        /// and next frame. Once the clock reaches that time, it steps onto the next frame, applies
        /// its values exactly and fires its events; if all of them return true it calls itself
        /// again, so one physics step can cross several short frames. With no frame left, it stops
        /// the replay.
        /// </summary>
        private void Playing()
        {
            var frame1 = this.currentPacket.currentFrame;
            var frame2 = this.currentPacket.nextFrame;
            if (frame1 != null && frame2 != null && this._playStartTime < frame2.currentTime)
            {
                //插值
                float percent = 1 - (frame2.currentTime - this._playStartTime) / (frame2.currentTime - frame1.currentTime);
                foreach (var kv in frame1.floats)
                {
                    // Only keys recorded in both frames are interpolated; a key found in just one
                    // frame gets its exact value when that frame becomes current.
                    if (this.floatCallback.ContainsKey(kv.Key) && frame2.floats.ContainsKey(kv.Key))
                    {
                        this.floatCallback[kv.Key](Mathf.Lerp(kv.Value, frame2.floats[kv.Key], percent));
                    }
                }

                foreach (var kv in frame1.vector2s)
                {
                    if (this.vector2Callback.ContainsKey(kv.Key) && frame2.vector2s.ContainsKey(kv.Key))
                    {
                        this.vector2Callback[kv.Key](Vector2.Lerp(kv.Value, frame2.vector2s[kv.Key], percent));
                    }
                }

                foreach (var kv in frame1.vector3s)
                {
                    if (this.vector3Callback.ContainsKey(kv.Key) && frame2.vector3s.ContainsKey(kv.Key))
                    {
                        this.vector3Callback[kv.Key](Vector3.Lerp(kv.Value, frame2.vector3s[kv.Key], percent));
                    }
                }

                foreach (var kv in frame1.quaternions)
                {
                    if (this.quaternionCallback.ContainsKey(kv.Key) && frame2.quaternions.ContainsKey(kv.Key))
                    {
                        // Quaternion.Lerp normalizes its result, so rotations stay unit length at
                        // every percent.
                        this.quaternionCallback[kv.Key](Quaternion.Lerp(kv.Value, frame2.quaternions[kv.Key], percent));
                    }
                }
            }
            else
            {
                // Next moves the packet cursor, so from here on frame1 is the new current frame.
                if ((frame1 = this.currentPacket.Next()) != null)
                {
                    foreach (var kv in frame1.floats)
                    {
                        if (this.floatCallback.ContainsKey(kv.Key))
                        {
                            this.floatCallback[kv.Key](kv.Value);
                        }
                    }

                    foreach (var kv in frame1.vector2s)
                    {
                        if (this.vector2Callback.ContainsKey(kv.Key))
                        {
                            this.vector2Callback[kv.Key](kv.Value);
                        }
                    }

                    foreach (var kv in frame1.vector3s)
                    {
                        if (this.vector3Callback.ContainsKey(kv.Key))
                        {
                            this.vector3Callback[kv.Key](kv.Value);
                        }
                    }

                    foreach (var kv in frame1.quaternions)
                    {
                        if (this.quaternionCallback.ContainsKey(kv.Key))
                        {
                            this.quaternionCallback[kv.Key](kv.Value);
                        }
                    }

                    // Every event callback is still called after one returns false. A single false
                    // only skips the recursive call below, so any remaining catch-up waits for the
                    // next step.
                    bool isContinue = true;
                    foreach (var kv in frame1.events)
                    {
                        if (this.eventCallback.ContainsKey(kv.Key))
                        {
                            //事件不支持插值,只能通过返回值来判断暂停
                            isContinue &= this.eventCallback[kv.Key](kv.Value);
                        }
                    }

                    if (isContinue)
                    {
                        // Recursing checks the clock against the new next frame: it interpolates
                        // if the clock is short of that frame, or advances again if the clock has
                        // already passed it.
                        this.Playing();
                    }
                }
                else
                {
                    // Running out of frames ends the replay, which fires the end frame's events.
                    this.Stop();
                }
            }
        }

        /// <summary>
        /// Only running states are paused; calling this from Idle or while already paused has no
        /// effect.
        /// </summary>
        public void Pause()
        {
            if (this.Status == EReplaySystemStatus.Replaying)
            {
                this.Status = EReplaySystemStatus.PauseReplaying;
            }
            else if (this.Status == EReplaySystemStatus.Recording)
            {
                this.Status = EReplaySystemStatus.PauseRecording;
            }
        }

        /// <summary>
        /// Ending a replay fires the end frame's events, ignoring their return values, before going
        /// Idle; ending a recording just goes Idle. Either way the cursor is reset and the packet
        /// kept, so it can be saved or replayed.
        /// </summary>
        public void Stop()
        {
            if (this.Status == EReplaySystemStatus.Replaying || this.Status == EReplaySystemStatus.PauseReplaying)
            {
                foreach (var kv in this.currentPacket.endFrame.events)
                {
                    if (this.eventCallback.ContainsKey(kv.Key))
                    {
                        this.eventCallback[kv.Key](kv.Value);
                    }
                }
                this.Status = EReplaySystemStatus.Idle;
                this.currentPacket.Reset();
            }
            else if (this.Status == EReplaySystemStatus.Recording || this.Status == EReplaySystemStatus.PauseRecording)
            {
                this.Status = EReplaySystemStatus.Idle;
                this.currentPacket.Reset();
            }
        }

        /// <summary>
        /// Drops the packet's data and the packet but leaves Status alone; Record and Load call it
        /// only from Idle.
        /// </summary>
        public void Release()
        {
            if (this.currentPacket != null)
            {
                this.currentPacket.Clear();
                this.currentPacket = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// 跳过当前时间轴直到下一个标记
        /// </summary>
        public void SkipSpace()
        {
            if (this.IsReplaying)
            {
                // Moves the cursor and clock frame by frame until the next frame carries an event
                // named "z", or until the last frame. Values and events of skipped frames are not
                // sent to callbacks. This also works while paused, since IsReplaying includes
                // PauseReplaying.
                while (this.currentPacket.nextFrame != null && !this.currentPacket.nextFrame.events.ContainsKey("z"))
                {
                    // Setting the clock to the reached frame's time makes the next Playing call
                    // interpolate onward from that frame.
                    this._playStartTime = this.currentPacket.Next().currentTime;
                }
            }
        }
        #endregion
    }
}
