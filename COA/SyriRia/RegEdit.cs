using System;
using Microsoft.Win32;

namespace SyriRia
{
    /// <summary>
    /// Program settings in the registry, addressed by the full key path
    /// ("HKEY_CURRENT_USER\Software\..."). An empty value name is the key's default value.
    /// </summary>
    public static class RegEdit
    {
        /// <summary>The value as text, or the default when the key or the value is missing.</summary>
        public static string GetSetting(string keyPath, string valueName, string defaultValue)
        {
            object value = Registry.GetValue(keyPath, valueName, null);
            return value == null ? defaultValue : value.ToString();
        }

        /// <summary>The value as a number, or the default when it is missing or not a number.</summary>
        public static int GetSetting(string keyPath, string valueName, int defaultValue)
        {
            object value = Registry.GetValue(keyPath, valueName, null);
            if (value is int)
                return (int)value;
            int number;
            return value != null && int.TryParse(value.ToString(), out number) ? number : defaultValue;
        }

        /// <summary>Stores the text, creating the key when needed.</summary>
        public static void SaveSetting(string keyPath, string valueName, string value)
        {
            Registry.SetValue(keyPath, valueName, value, RegistryValueKind.String);
        }

        /// <summary>Stores the number, creating the key when needed.</summary>
        public static void SaveSetting(string keyPath, string valueName, int value)
        {
            Registry.SetValue(keyPath, valueName, value, RegistryValueKind.DWord);
        }
    }
}
