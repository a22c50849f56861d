using foundation;

namespace Assets.Scripts.Core.UI
{
    using UnityEngine;

    /// <summary>
    /// Game-scope singleton: the same shape as AlwaySingle, but by default it is not kept across
    /// scene loads, so it dies with its game scene and the next Instance access makes a new one.
    /// </summary>
    public abstract class GameSingle<T> : EventMono where T : GameSingle<T>
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                // AddComponent runs Awake at once, which stores the new component.
                if (_instance == null)
                {
                    var tempGameObject = new GameObject(ManagerConst + typeof(T).Name);
                    return tempGameObject.AddComponent<T>();
                }
                return _instance;
            }
        }

        public virtual void Restart()
        {
        }

        /// <summary>
        /// Returns the stored instance without creating one.
        /// </summary>
        public T Register()
        {
            return _instance;
        }

        protected bool BDontDestroyOnLoad = false;

        protected virtual bool MyDontDestroyOnLoad { get { return BDontDestroyOnLoad; } }

        private const string ManagerConst = "GameManager: ";

        protected abstract void Init();

        protected virtual void OnReset()
        {
        }

        /// <summary>
        /// 游戏开始, runs from Start, before the first Update
        /// </summary>
        protected virtual void OnStart()
        {
        }

        private void Awake()
        {
            _instance = (T)this;
            if (MyDontDestroyOnLoad)
            {
                DontDestroyOnLoad(gameObject);
            }
            Init();
        }

        private void Start()
        {
            OnStart();
        }

        protected override void OnDestroy()
        {
            OnReset();
            _instance = null;
        }

        protected virtual void Update()
        {
        }
    }
}
