using Assets.Scripts.Core.Loader.Scriptes.Logic;

namespace Assets.Loader.Scripts.Logic
{
    /// <summary>
    /// One entry of a QueueLoader: its key, its url and the loader that fetches it.
    /// </summary>
    public class LoaderItem
    {
        public string Key;
        public string Url;
        public LoaderWWW LoaderSingle { get; private set; }

        public LoaderItem(LoaderWWW loaderSingle)
        {
            LoaderSingle = loaderSingle;
        }
    }
}
