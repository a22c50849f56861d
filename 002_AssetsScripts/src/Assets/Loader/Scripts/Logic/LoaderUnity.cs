using UnityEngine;

namespace Assets.Loader.Scripts.Logic
{
    /// <summary>
    /// Shared coroutine host for the loaders, kept across scene loads so downloads are not cut off.
    /// </summary>
    public class LoaderUnity : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
