/*
 * Reports an external storage path and whether external storage is available.
 */
namespace GartaTro.Core
{
    public interface IMachinePlatform
    {
        string ExternalStoragePath { get; }

        bool IsExternalStorageAvailable();
    }
}
