namespace EVVEREL.Configuration
{
    /// <summary>
    /// Returns null or an empty string when the key has no value.
    /// </summary>
    public interface IConfigurationSource
    {
        // Reads a value from configuration
        object GetValue(string strKey);
    }
}
