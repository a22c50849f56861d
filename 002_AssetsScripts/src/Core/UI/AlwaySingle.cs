/*
 * Provides one lazily created component per type T. The first read of Instance with none stored
 * builds a GameObject named "Manager: " plus the type name and adds T. T's Awake stores it, keeps
 * it across scene loads unless MyDontDestroyOnLoad is false, then calls Init. OnDestroy calls
 * OnReset and clears the instance, so a later read creates a new one.
 */
using foundation;

namespace Assets.Scripts.Core.UI
{
    using UnityEngine;

    public abstract class AlwaySingle<T> : EventMono where T : AlwaySingle<T>
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    var tempGameObject = new GameObject(ManagerConst + typeof(T).Name);
                    // Unity runs the new component's Awake inside AddComponent, so _instance is
                    // set before this returns.
                    return tempGameObject.AddComponent<T>();
                }
                return _instance;
            }
        }

        public virtual void SendInit()
        {
        }

        public virtual void Restart()
        {
        }

        public T Register()
        {
            // Returns null until some instance has run Awake.
            return _instance;
        }

        protected bool BDontDestroyOnLoad = true;

        protected virtual bool MyDontDestroyOnLoad { get { return BDontDestroyOnLoad; } }

        private const string ManagerConst = "Manager: ";

        protected abstract void Init();

        protected abstract void OnReset();



        private void Awake()
        {
            _instance = (T)this;
            if (MyDontDestroyOnLoad)
            {
                DontDestroyOnLoad(gameObject);
            }
            Init();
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
