/*
 * Loads sound clips from three folders into one dictionary, one clip per member name of
 * AudioCommon, AnudioMine and AudioOther, and serves them by name. Each group's keys get their own
 * prefix ("common", "my", "other"), so the same member name in two enums does not collide. Init
 * must run to its end before lookups are reliable. Release unloads every stored clip and empties
 * the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.ERMJ
{
    // 音频池
    public class AudioPool
    {
        private static AudioPool _instance;

        public static AudioPool Instance
        {
            get
            {
                if (_instance == null)
                    _instance = Singleton.GetInstance<AudioPool>();

                return _instance;
            }
        }

        public Dictionary<string, AudioClip> audioDic;

        /// <summary>
        /// Coroutine that yields after each clip, so loading spreads over frames in the order
        /// common, mine, other. A missing clip is logged and stored as null, so a later lookup for
        /// that name also returns null.
        /// </summary>
        public IEnumerator Init()
        {
            audioDic = new Dictionary<string, AudioClip>();

            string[] names = Enum.GetNames(typeof(AudioCommon));

            for (int i = 0; i < names.Length; i++)
            {
                string audioName = names[i];
                var ab = ResourceManager.LoadABAudioClip("Game/ERMJ/Audio/sound/" + audioName);
                if (ab == null)
                {
                    GameDebug.LogError("can not find audio in path :Game/ERMJ/Audio/sound/" + audioName);
                }

                audioDic.Add("common" + audioName, ab);
                yield return null;
            }

            names = Enum.GetNames(typeof(AnudioMine));

            for (int i = 0; i < names.Length; i++)
            {
                string audioName = names[i];
                var ab = ResourceManager.LoadABAudioClip("Game/ERMJ/Audio/me/" + audioName);
                if (ab == null)
                {
                    GameDebug.LogError("can not find audio in path :Game/ERMJ/Audio/me/" + audioName);
                }

                audioDic.Add("my" + audioName, ab);
                yield return null;
            }

            names = Enum.GetNames(typeof(AudioOther));
            for (int i = 0; i < names.Length; i++)
            {
                string audioName = names[i];
                var ab = ResourceManager.LoadABAudioClip("Game/ERMJ/Audio/player/" + audioName);
                if (ab == null)
                {
                    GameDebug.LogError("can not find audio in path :Game/ERMJ/Audio/player/" + audioName);
                }

                audioDic.Add("other" + audioName, ab);

                yield return null;
            }
        }

        /// <summary>
        /// Builds the key the same way Init does. A name that is not loaded returns null rather
        /// than throwing.
        /// </summary>
        public AudioClip GetCommonAudio(AudioCommon type)
        {
            if (audioDic.ContainsKey("common" + type.ToString()))
            {
                return audioDic["common" + type.ToString()];
            }

            return null;
        }

        /// <summary>
        /// Takes a raw string, which only finds a clip when it matches an AnudioMine member name
        /// loaded by Init.
        /// </summary>
        public AudioClip GetMyAudio(string type)
        {
            if (audioDic.ContainsKey("my" + type))
            {
                return audioDic["my" + type];
            }

            return null;
        }

        public AudioClip GetOtherAudio(string type)
        {
            if (audioDic.ContainsKey("other" + type))
            {
                return audioDic["other" + type];
            }

            return null;
        }

        /// <summary>
        /// Unloads each stored clip before clearing the dictionary. Init must run again before
        /// further lookups return clips.
        /// </summary>
        public void Release()
        {
            foreach (var item in audioDic)
            {
                Resources.UnloadAsset(item.Value);
            }
            audioDic.Clear();
        }
    }
}
