/*
 * Reads settings by name through an indexer; GetBool defaults to true when no default is passed.
 */
namespace GartaTro
{
    public interface IAppSettings
    {
        bool GetBool(string key, bool defaultValue = true);

        string this[string name] { get; }
    }
}
