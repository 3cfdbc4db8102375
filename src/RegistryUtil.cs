/*
 * Reads and writes string values under HKEY_CURRENT_USER\Software\QuateVo. Read returns null when
 * either the key or the named value is missing.
 */
using Microsoft.Win32;

namespace QuateVo
{
    /// <summary>
    /// Keeps the setup values under the current user's registry key for the add-in.
    /// </summary>
    public class RegistryUtil
    {
        private const string KeyName = "Software\\QuateVo";

        public string Read(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
            {
                if (key == null)
                {
                    return null;
                }
                return (string)key.GetValue(name);
            }
        }

        public void Write(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
            {
                // Null is stored as an empty string, so a later Read returns "" rather than null.
                key.SetValue(name, value == null ? "" : value);
            }
        }
    }
}
