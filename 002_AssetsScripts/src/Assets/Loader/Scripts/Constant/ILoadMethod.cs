/*
 * Callback contract a loader drives: start, queue progress, completion, and an error that carries
 * loader error details.
 */
using Assets.Loader.Scripts.Logic;

namespace Assets.Loader.Scripts.Constant
{
    public interface ILoadMethod
    {
        void OnStart();
        void OnProgress(QueueLoaderProgressArgs args);
        void OnCompleted();
        void OnError(LoaderErrorArgs args);
    }
}
