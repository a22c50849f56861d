/*
 * Two parallel enums, each with Normal and Continuity, for the loader mode and the write-in mode.
 */
namespace Assets.Loader.Scripts.Logic
{
    public enum LoaderType
    {
        Normal = 0,
        Continuity = 1,
    }

    public enum WriteInType
    {
        Normal = 0,
        Continuity = 1,
    }
}
