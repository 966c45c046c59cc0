using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace JaldeNia.Office
{
	public static class OfficeAddinHelpers
	{
		private const string OfficeKeyPath = @"Software\Microsoft\Office";

		/// <summary>
		/// The user's Word STARTUP folder: the STARTUP-PATH that the newest Office version sets, else
		/// Microsoft\Word\STARTUP in the user's application data. Empty when the folder doesn't
		/// exist.
		/// </summary>
		public static string GetWordStartupPath()
		{
			try
			{
				string path = null;
				using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64))
				using (var officeKey = baseKey.OpenSubKey(OfficeKeyPath))
				{
					var versions = officeKey?.GetSubKeyNames()
						.Where(name => System.Version.TryParse(name, out _))
						.OrderByDescending(name => System.Version.Parse(name)) ?? Enumerable.Empty<string>();
					foreach (var version in versions)
					{
						using (var optionsKey = officeKey.OpenSubKey(version + @"\Word\Options"))
						{
							path = optionsKey?.GetValue("STARTUP-PATH") as string;
						}
						if (!string.IsNullOrEmpty(path))
							break;
					}
				}
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Word", "STARTUP");
				}
				return Directory.Exists(path) ? path : string.Empty;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}
	}
}
