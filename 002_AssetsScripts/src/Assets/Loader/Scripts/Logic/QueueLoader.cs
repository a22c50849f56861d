/*
 * Downloads a set of URLs one at a time, each through its own LoaderWWW wrapped in a LoaderItem
 * under the caller's key. LoadAsync starts the item at _loadIndex. Each completion, and each error
 * unless the type is Normal, advances the index and starts the next item after LoadingSlowMoving
 * seconds, using a coroutine on the shared LoaderUnity. Per-item progress is raised again with the
 * file's position and the total, and OnCompleted fires after the last item. All URLs must be added
 * before LoadAsync, because the total is the count at that time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.Loader.Scriptes.Logic;
using UnityEngine;

namespace Assets.Loader.Scripts.Logic
{
    public class QueueLoader
    {
        /// <summary>
        /// Kept in step with _loaderItemDictionary; its Count sets _loadIndexMax.
        /// </summary>
        private Dictionary<string, string> _loadUrlDictionary;

        private Dictionary<string, LoaderItem> _loaderItemDictionary;

        /// <summary>
        /// Zero-based position of the current item, found by walking the dictionary in its
        /// enumeration order.
        /// </summary>
        private int _loadIndex;

        private int _loadIndexMax;
        /// <summary>
        /// Delay in seconds between one item ending and the next one starting.
        /// </summary>
        public float LoadingSlowMoving;
        public bool IsLaoding { get; private set; }
        public event Action<QueueLoaderProgressArgs> OnProgress;
        public event Action<LoaderErrorArgs> OnError;
        public event Action OnCompletedSingle;
        public event Action OnCompleted;

        /// <summary>
        /// The item now loading; Canel acts on it, and UpdateService reads its key and data after
        /// each single completion.
        /// </summary>
        public LoaderItem LoaderItem;

        /// <summary>
        /// Keeps the enum default when the parameterless constructor is used.
        /// </summary>
        private readonly LoaderType _loaderType;

        public QueueLoader()
        {
            Init();
        }

        public QueueLoader(LoaderType loaderType)
        {
            _loaderType = loaderType;
            Init();
        }

        public void AddUrl(string key, string url)
        {
            // A duplicate key throws here, before any loader is created.
            _loadUrlDictionary.Add(key, url);
            LoaderWWW loaderWwww = new LoaderWWW();

            loaderWwww.OnProgress += OnProgressQueue;
            loaderWwww.OnError += OnErrorQueue;
            loaderWwww.OnCompleted += OnCompletedQueue;

            LoaderItem loaderItem = new LoaderItem(loaderWwww)
            {
                Key = key,
                Url = url,
            };
            _loaderItemDictionary.Add(key, loaderItem);
            _loadIndexMax = _loadUrlDictionary.Count;
        }

        public void LoadAsync()
        {
            LoadAsyncQueue();
        }

        /// <summary>
        /// An unknown key throws KeyNotFoundException; the result is an object and still needs a
        /// cast.
        /// </summary>
        public object GetAsset<T>(string key) where T : class
        {
            return _loaderItemDictionary[key].LoaderSingle.GetAsset<T>();
        }

        /// <summary>
        /// Cancels only the current item; LoaderItem is null until LoadAsync has started one.
        /// </summary>
        public void Canel()
        {
            LoaderItem.LoaderSingle.Cancel();
        }

        /// <summary>
        /// Drops all subscribers and both dictionaries; after this, LoadAsyncQueue returns at once,
        /// so no further item starts.
        /// </summary>
        public void DisDispose()
        {
            OnProgress = null;
            OnError = null;
            OnCompleted = null;
            OnCompletedSingle = null;
            _loadUrlDictionary = null;
            _loaderItemDictionary = null;
        }

        private void Init()
        {
            _loadUrlDictionary = new Dictionary<string, string>();
            _loaderItemDictionary = new Dictionary<string, LoaderItem>();
        }

        private void LoadAsyncQueue()
        {
            var index = 0;

            if (_loaderItemDictionary == null) return;

            // Walks the dictionary to reach position _loadIndex, so each step is linear in the
            // queue length.
            foreach (var item in _loaderItemDictionary)
            {
                if (index.Equals(_loadIndex))
                {
                    LoaderItem = item.Value;
                    item.Value.LoaderSingle.LoadAsync(item.Value.Url);
                    break;
                }

                index++;
            }

            // Set even when no item matched, as with an empty queue.
            IsLaoding = true;
        }

        private void LoadContinue()
        {
            // With three items, _loadIndexMax is 3, so completing index 2 raises OnCompleted; any
            // earlier index moves on to the next item.
            if (_loadIndex.Equals(_loadIndexMax - 1))
            {
                if (OnCompleted != null)
                    OnCompleted();
                IsLaoding = false;
                return;
            }
            _loadIndex++;

            // The next item is started from a coroutine so that the delay can elapse first.
            UpdateService.GetLoaderUnity.StartCoroutine(ReasetLoading());
        }

        private IEnumerator ReasetLoading()
        {
            yield return new WaitForSeconds(LoadingSlowMoving);
            LoadAsyncQueue();
        }

        private void ErrorLoad()
        {
            // With Normal, an error stops the queue: no further item starts and OnCompleted is not
            // raised. With Continuity or any other type, the failed item is skipped and the queue
            // goes on.
            switch (_loaderType)
            {
                case LoaderType.Normal:
                    break;
                case LoaderType.Continuity:
                    LoadContinue();
                    break;
                default:
                    LoadContinue();
                    break;
            }
        }

        private void OnProgressQueue(LoaderProgressArgs args)
        {
            // FileIndex is one-based, so the first item reports 1 of FileTotal.
            var loadingArg = new QueueLoaderProgressArgs
            {
                FileIndex = _loadIndex + 1,
                FileTotal = _loadIndexMax,
                BytesLoaded = args.BytesLoaded,
                BytesTotal = args.BytesTotal,
                Name = args.Name,
                Url = args.Url
            };
            if (OnProgress != null)
                OnProgress(loadingArg);
        }

        private void OnErrorQueue(LoaderErrorArgs args)
        {
            if (OnError != null)
                OnError(args);
            ErrorLoad();
        }

        private void OnCompletedQueue()
        {
            if (OnCompletedSingle != null)
                OnCompletedSingle();
            LoadContinue();
        }
    }

    /// <summary>
    /// Progress of one item plus its place in the queue.
    /// </summary>
    public class QueueLoaderProgressArgs : LoaderProgressArgs
    {
        public int FileIndex;
        public int FileTotal;
    }
}
