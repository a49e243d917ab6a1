namespace EldeTro
{
    /// <summary>
    /// Reads and writes values under HKEY_LOCAL_MACHINE.
    /// </summary>
    public interface IRegistry
    {
        void DeleteValue(string keyName, string valueName);
        string Get(string keyName, string valueName);
        string[] GetSubKeyNames(string keyName);
        void Set(string keyName, string valueName, string value);
    }
}
