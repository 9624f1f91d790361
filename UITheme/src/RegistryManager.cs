using Microsoft.Win32;
namespace UI.Theme
{
  /// <summary>
  /// Reads and writes string values under HKEY_CURRENT_USER\Software\applicationName\keyName
  /// </summary>
  public class RegistryManager
  {
    #region definition
    string subKeyName;
    #endregion
    #region Constructor
    public RegistryManager(string applicationName, string keyName)
    {
      this.subKeyName = @"Software\" + applicationName + @"\" + keyName;
    }
    #endregion
    #region string Read(string name)
    /// <summary>
    /// Stored value, or null when there is none
    /// </summary>
    public string Read(string name)
    {
      using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKeyName))
      {
        return key == null ? null : key.GetValue(name) as string;
      }
    }
    #endregion
    #region void Write(string name, string value)
    public void Write(string name, string value)
    {
      using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subKeyName))
      {
        key.SetValue(name, value);
      }
    }
    #endregion
  }
}
