using System;
using Microsoft.Win32;

namespace JaldeNia.Registry
{
	/// <summary>
	/// Reads and writes registry values in the 64-bit view.
	/// </summary>
	public static class RegistryHelpers
	{
		/// <summary>
		/// The value as a string, or defaultValue when the key or value is missing or can't be read.
		/// </summary>
		public static string GetStringValue(RegistryHive hive, string keyPath, string valueName, string defaultValue)
		{
			try
			{
				using (var baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64))
				using (var key = baseKey.OpenSubKey(keyPath))
				{
					var value = key?.GetValue(valueName);
					return value != null ? value.ToString() : defaultValue;
				}
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Writes a string value, creating the key when needed.
		/// </summary>
		public static void SaveStringValue(RegistryHive hive, string keyPath, string valueName, string value)
		{
			using (var baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64))
			using (var key = OpenOrCreateWritableSubKey(baseKey, keyPath))
			{
				key.SetValue(valueName, value, RegistryValueKind.String);
			}
		}

		/// <summary>
		/// Deletes the value from a key opened for writing; a missing value is no error.
		/// </summary>
		public static void DeleteValue(RegistryKey key, string valueName)
		{
			key.DeleteValue(valueName, false);
		}

		/// <summary>
		/// Opens the sub key for writing, creating it when missing.
		/// </summary>
		public static RegistryKey OpenOrCreateWritableSubKey(RegistryKey parentKey, string subKeyPath)
		{
			// CreateSubKey opens an existing key for writing too.
			return parentKey.CreateSubKey(subKeyPath);
		}
	}
}
