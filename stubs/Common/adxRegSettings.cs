// Stand-in for the shared settings store: named values under HKEY_CURRENT_USER.
using System;
using Microsoft.Win32;

namespace AddinExpress.AddIns.Common
{
    public static class adxRegSettings
    {
        private const string Root = @"Software\AddIns";

        public static string GetOptionsRegistryKey(string productName, string suffix)
        {
            string key = Root + @"\" + productName;
            return string.IsNullOrEmpty(suffix) ? key : key + @"\" + suffix;
        }

        public static bool RegGetBoolValue(string key, string name, bool defaultValue)
        {
            object value = get(key, name);
            try
            {
                return value == null ? defaultValue : value is string ? bool.Parse((string)value) : Convert.ToInt32(value) != 0;
            }
            catch (FormatException)
            {
                return defaultValue;
            }
        }

        public static void RegSetBoolValue(string key, string name, bool value)
        {
            set(key, name, value ? 1 : 0, RegistryValueKind.DWord);
        }

        public static int RegGetIntValue(string key, string name, int defaultValue)
        {
            object value = get(key, name);
            try
            {
                return value == null ? defaultValue : Convert.ToInt32(value);
            }
            catch (FormatException)
            {
                return defaultValue;
            }
        }

        public static void RegSetIntValue(string key, string name, int value)
        {
            set(key, name, value, RegistryValueKind.DWord);
        }

        public static string RegGetStringValue(string key, string name, string defaultValue)
        {
            object value = get(key, name);
            return value == null ? defaultValue : value.ToString();
        }

        public static void RegSetStringValue(string key, string name, string value)
        {
            set(key, name, value, RegistryValueKind.String);
        }

        public static string[] RegGetStringsValue(string key, string name, string[] defaultValue)
        {
            object value = get(key, name);
            if (value == null)
                return defaultValue;
            return value as string[] ?? new[] { value.ToString() };
        }

        public static void RegSetStringsValue(string key, string name, string[] value)
        {
            set(key, name, value, RegistryValueKind.MultiString);
        }

        private static object get(string key, string name)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                return k == null ? null : k.GetValue(name);
        }

        // A null value removes the named value.
        private static void set(string key, string name, object value, RegistryValueKind kind)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
            {
                if (value == null)
                    k.DeleteValue(name, false);
                else
                    k.SetValue(name, value, kind);
            }
        }
    }
}
