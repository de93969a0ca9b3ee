using System;
using Microsoft.Win32;

namespace DBQuery.Common
{
	/// <summary>
	/// The settings store: Visual Basic style settings in the registry, under
	/// HKEY_CURRENT_USER\Software\VB and VBA Program Settings\&lt;application&gt;\&lt;section&gt;, one value
	/// per key. A section may name a subsection with a backslash, as "DbQueryInst\slota". When no
	/// application is given, the settings are those of this program: under
	/// ConstantData.DbQueryRegistryPath when startup code has set it, otherwise under the
	/// application ConstantData.ApplicationName, or GlobalUtil.APPLICATION_NAME while that is unset.
	/// </summary>
	public static class SystemUtil
	{
		private const string VB_SETTINGS_KEY = @"Software\VB and VBA Program Settings";

		private static RegistryKey OpenSection(string appName, string section, bool writable)
		{
			if (appName == null && ConstantData.DbQueryRegistryPath != null)
				return writable ? ConstantData.DbQueryRegistryPath.CreateSubKey(section)
								: ConstantData.DbQueryRegistryPath.OpenSubKey(section);

			string sectionPath = VB_SETTINGS_KEY + "\\" + (appName ?? ConstantData.ApplicationName ?? GlobalUtil.APPLICATION_NAME) + "\\" + section;
			return writable ? Registry.CurrentUser.CreateSubKey(sectionPath) : Registry.CurrentUser.OpenSubKey(sectionPath);
		}

		/// <summary>
		/// Returns the stored value as it was stored (text, or a number saved by
		/// SaveCustomSetting), or defaultValue when the key is absent.
		/// </summary>
		public static object GetSetting(string appName, string section, string key, object defaultValue)
		{
			using (RegistryKey sectionKey = OpenSection(appName, section, false))
			{
				return sectionKey == null ? defaultValue : sectionKey.GetValue(key, defaultValue);
			}
		}

		public static void SaveCustomSetting(string appName, string section, string key, object value)
		{
			using (RegistryKey sectionKey = OpenSection(appName, section, true))
			{
				sectionKey.SetValue(key, value);
			}
		}

		public static void SaveSetting(string section, string key, string value)
		{
			SaveCustomSetting(null, section, key, value);
		}

		public static string GetSettingString(string section, string key, string defaultValue)
		{
			object value = GetSetting(null, section, key, defaultValue);
			return value == null ? null : value.ToString();
		}

		/// <summary>
		/// A stored value that is not a whole number gives defaultValue.
		/// </summary>
		public static int GetSettingInt(string section, string key, int defaultValue)
		{
			int value;
			return int.TryParse(GetSettingString(section, key, null), out value) ? value : defaultValue;
		}

		/// <summary>
		/// "True"/"False" in any case, or a whole number where nonzero means true, as Visual Basic
		/// reads a flag; anything else gives defaultValue.
		/// </summary>
		public static bool GetSettingBool(string section, string key, bool defaultValue)
		{
			string text = GetSettingString(section, key, null);
			bool flag;
			int number;
			if (bool.TryParse(text, out flag)) return flag;
			if (int.TryParse(text, out number)) return number != 0;
			return defaultValue;
		}

		public static bool IsNumberic(string text)
		{
			return StringHelper.IsNumeric(text);
		}

		/// <summary>
		/// The archive's time of day: seconds since midnight, as ServerDAC.GetDirectTime.
		/// </summary>
		public static int ConvertTimeToInt(DateTime time)
		{
			return (time.Hour * 3600) + (time.Minute * 60) + time.Second;
		}
	}
}
