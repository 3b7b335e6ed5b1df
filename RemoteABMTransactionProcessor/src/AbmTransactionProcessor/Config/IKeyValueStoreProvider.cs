/*
 * Contract for reading and writing string values by section and key, and saving them.
 */
namespace AbmTransactionProcessor.Config
{
    public interface IKeyValueStoreProvider
    {
        string Read(string section, string key);
        void Write(string section, string key, string value);
        void Save();
    }
}
