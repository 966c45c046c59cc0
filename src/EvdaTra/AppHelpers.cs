/*
 * Gathers static helpers for the migration utility: product constants, message boxes built from
 * resource strings, and web links that all go through OpenWebsite. Path helpers resolve per-user
 * locations under roaming AppData. GetUserFilePath creates its folder, while the add-in lookups
 * return empty strings rather than throwing when a piece is missing.
 * GetJaldeNiaPlusConfigFileLocation relies on GetJaldeNiaPlusFolderPath, which relies on
 * IsJaldeNiaPlusInstalled, so each check gates the next. The remaining helpers format dates in
 * fixed US English, test regex patterns and classify characters as Latin by code point.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;


namespace EvdaTra;

public static class AppHelpers
{
	public const string		DefaultNamespace = "EvdaTra";

	public const string		AppTitle = "JaldeNia Migration Utility";
	/// <summary>
	/// GetUserFilePath uses this value as the folder name under AppData, so changing it moves where
	/// user files are stored.
	/// </summary>
	public const string		AppTitleShort = "JaldeNia Migration Utility";
	public const string		PRODUCT_VERSION = "1.6";
	public const int		PRODUCT_VERSION_MAJOR = 1;
	public const int		PRODUCT_VERSION_LATEST_MAJOR = 1;
	/// <summary>
	/// Subkey under HKEY_CURRENT_USER whose "Install Location" value IsJaldeNiaPlusInstalled reads.
	/// </summary>
	private const string	RegPathJaldeNiaPlus = @"Software\JaldeNia+";

	public const string		VersionCheckProductId = "migrationtool";
	public const string		PRODUCT_URL = @"https://www.vendor.example/products/migration-tool";
	public const string		DOCS_URL = @"https://www.vendor.example/products/migration-tool";
	public const string		PRODUCT_DOWNLOAD_URL = @"https://www.vendor.example/downloads#MigrationUtility";
	public const string		PRODUCT_WEB_DOMAIN = @"vendor.example";
	/// <summary>
	/// CheckUpdates puts PRODUCT_VERSION in place of {0}, so with "1.6" the opened path ends in
	/// "migrationtool-1.6".
	/// </summary>
	public const string		CHECKVERSION_URL = @"https://www.vendor.example/checkversion/migrationtool-{0}";

	public const string		PRODUCT_SUPPORT_EMAIL_TEXT = @"support@vendor.example";
	public const string		PRODUCT_REPORT_ISSUE_LINK = @"https://www.vendor.example/support#Ticket";
	public const string		PRODUCT_SUPPORT_LINK = @"https://www.vendor.example/support#Ticket";
	public const string		PRODUCT_SUPPORT_LINK_SHORT = @"https://www.vendor.example/support";
	public const string		SOCIAL_FACEBOOK_URL = @"https://www.facebook.com/example-page/";
	public const string		SOCIAL_TWITTER_URL = @"https://twitter.com/example-account";
	public const string		SOCIAL_LINKEDIN_URL = @"https://www.linkedin.com/in/example-profile";
	public const string		SOCIAL_YOUTUBE_URL = @"https://www.youtube.com/channel/example-channel";


	/// <summary>
	/// The message boxes take their caption from the AppTitle resource string, not from the
	/// AppTitle constant above.
	/// </summary>
	public static void		MessageOperationSuccessful()
		{
			MessageBox.Show(Properties.Resources.Notification_OperationSuccessful,
							Properties.Resources.AppTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

	public static void		MessageProcessingSuccessful(int affectedMatchCount)
		{
			// The count is passed as the first format argument of the resource string.
			MessageBox.Show(String.Format(Properties.Resources.Notification_ProcessingSuccessful_Count, affectedMatchCount),
							Properties.Resources.AppTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

	public static void		MessageOperationCancelled()
		{
			MessageBox.Show(Properties.Resources.Warning_OperationCancelled,
							Properties.Resources.AppTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
		}


	public static void		OpenProductWebsite()
		{
			OpenWebsite(PRODUCT_URL);
		}

	public static void		OpenProductDocumentation()
		{
			OpenWebsite(DOCS_URL);
		}

	public static void		OpenFacebook()
		{
			OpenWebsite(SOCIAL_FACEBOOK_URL);
		}

	public static void		OpenTwitter()
		{
			OpenWebsite(SOCIAL_TWITTER_URL);
		}

	public static void		OpenYoutube()
		{
			OpenWebsite(SOCIAL_YOUTUBE_URL);
		}

	public static void		OpenLinkedIn()
		{
			OpenWebsite(SOCIAL_LINKEDIN_URL);
		}

	public static void		OpenWebsite(string url)
		{
			try
			{
				// UseShellExecute hands the URL to the system's default handler; without it,
				// Process.Start would try to run the URL as an executable. Every exception is
				// swallowed, so callers get no signal when nothing opens.
				var psi = new ProcessStartInfo(url) { UseShellExecute = true, Verb = "open" };
				Process.Start(psi);
			}
			catch
			{}
		}

	public static void		CheckUpdates()
		{
			OpenWebsite(String.Format(CHECKVERSION_URL, PRODUCT_VERSION));
		}

	/// <summary>
	/// Opens the issue-report web page rather than a mail client.
	/// </summary>
	public static void		SendSupportEmail()
		{
			OpenWebsite(PRODUCT_REPORT_ISSUE_LINK);
		}

	/// <summary>
	/// Whitespace-only fileName throws as well as null. Creates the folder as a side effect.
	/// Example: extraPath " Logs " gives AppData\JaldeNia Migration Utility\Logs\fileName. Returns
	/// empty if AppData is absent.
	/// </summary>
	public static string	GetUserFilePath(string extraPath, string fileName)
		{
			if (String.IsNullOrWhiteSpace(fileName))
			{
				throw new ArgumentNullException(nameof(fileName));
			}

			var roamingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			if (!Directory.Exists(roamingFolderPath))
			{
				return String.Empty;
			}

			// Because the trimmed extraPath is joined with a backslash, a value such as "a\b"
			// yields nested folders.
			var ttFolderPath = Path.Combine(roamingFolderPath,
											AppTitleShort
												+ (String.IsNullOrWhiteSpace(extraPath) ? String.Empty : @"\" + extraPath.Trim()));
			// CreateDirectory also creates any missing parent folders.
			if (!Directory.Exists(ttFolderPath))
			{
				Directory.CreateDirectory(ttFolderPath);
			}

			// fileName is combined as given, without trimming.
			return Path.Combine(ttFolderPath, fileName);
		}

	/// <summary>
	/// Unlike GetUserFilePath, this never creates the folder. Returns empty unless the add-in is
	/// installed and AppData\JaldeNia+ exists.
	/// </summary>
	public static string	GetJaldeNiaPlusFolderPath()
		{
			// The install check runs first, so a leftover folder without the registry entry and
			// loader files still gives an empty result.
			if (!IsJaldeNiaPlusInstalled())
			{
				return String.Empty;
			}

			var roamingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			if (!Directory.Exists(roamingFolderPath))
			{
				return String.Empty;
			}

			var folderPath = Path.Combine(roamingFolderPath, "JaldeNia+");
			if (!Directory.Exists(folderPath))
			{
				return String.Empty;
			}

			return folderPath;
		}

	public static bool		IsJaldeNiaPlusInstalled()
		{
			// When the value is absent, String.Empty is passed back as the default, and the next
			// check returns false.
			var basePath = JaldeNia.Registry.RegistryHelpers.GetStringValue(Microsoft.Win32.RegistryHive.CurrentUser,
																				RegPathJaldeNiaPlus,
																				"Install Location",
																				String.Empty);
			if (String.IsNullOrEmpty(basePath))
			{
				return false;
			}
			if (!Directory.Exists(basePath))
			{
				return false;
			}

			// All three files must exist in the install folder; the first missing one makes the
			// result false.
			foreach (var requiredFile in new[] { "adxregistrator.exe", "adxloader.dll", "adxloader64.dll" })
			{
				if (!File.Exists(Path.Combine(basePath, requiredFile)))
				{
					return false;
				}
			}

			return true;
		}

	/// <summary>
	/// Copies set1 so neither input is changed; for example {1,2,3} and {2,3,4} give a new set
	/// {2,3}.
	/// </summary>
	public static HashSet<T>	GetHashSetIntersection<T>(this HashSet<T> set1, HashSet<T> set2)
		{
			var set = new HashSet<T>(set1);
			set.IntersectWith(set2);
			return set;
		}

	/// <summary>
	/// The v3 location is read from JaldeNia.loc. That file only counts when a JaldeNia template
	/// sits in the Word startup folder.
	/// </summary>
	public static string	GetJaldeNiaV3ConfigFileLocation()
		{
			var tempFilePath = JaldeNia.Office.OfficeAddinHelpers.GetWordStartupPath();
			if (String.IsNullOrEmpty(tempFilePath))
			{
				return String.Empty;
			}

			// Either template extension is enough.
			if (!File.Exists(Path.Combine(tempFilePath, "JaldeNia.dotm"))
					&& !File.Exists(Path.Combine(tempFilePath, "JaldeNia.dot")))
			{
				return String.Empty;
			}

			var fullLocFilePath = Path.Combine(tempFilePath, "JaldeNia.loc");
			if (!File.Exists(fullLocFilePath))
			{
				return String.Empty;
			}

			// Only first line should be read
			var content = File.ReadAllText(fullLocFilePath);
			// Only '\r' ends the first line. "X\r\nY" gives "X", but "X\nY" has no '\r', so the
			// whole trimmed text is returned.
			var index = content.IndexOf('\r');
			string result;
			if (index == -1)
			{
				result = content.Trim();
			}
			else
			{
				result = content.Substring(0, index).Trim();
			}
			return result;
		}

	public static string	GetJaldeNiaPlusConfigFileLocation()
		{
			var ttPlusFolderPath = GetJaldeNiaPlusFolderPath();
			if (String.IsNullOrEmpty(ttPlusFolderPath))
			{
				return String.Empty;
			}

			// The file's existence is not checked here; only the folder's is.
			return Path.Combine(ttPlusFolderPath, "configuration.txt");
		}

	public static string    GetReadableLocalizedDate(DateTime date)
		{
			// The date is written with the full month name, the day without a leading zero and a
			// four-digit year, whatever the user's culture.
			return date.ToString("MMMM d, yyyy", GetLocalizationCulture());
		}

	public static System.Globalization.CultureInfo  GetLocalizationCulture()
		{
			return new System.Globalization.CultureInfo("en-US");
		}

	/// <summary>
	/// The registry key and value name for the next version-check date; these are settable static
	/// fields, not constants.
	/// </summary>
	public static string VersionUpdateCheckRegKeyPath = @"Software\JaldeNia+\Migration Tool";
	public static string NextVersionCheckDateValueName = "NextVersionCheckDate";

	public static bool	IsRegexValid(string regexRule)
		{
			try
			{
				// An invalid pattern throws ArgumentException. A null rule throws
				// ArgumentNullException, which derives from it, so null also returns false.
				new Regex(regexRule);
				return true;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

	/// <summary>
	/// The ranges are inclusive UTF-16 code units, so letters outside the Basic Multilingual Plane
	/// never match. The gaps at 215 and 247 leave out the multiplication and division signs, so 'é'
	/// (233) is true and '×' (215) is false.
	/// </summary>
	public static bool		IsLatinChar(char c)
		{
			var code = (int)c;
			if (code >= 65 && code <= 90) // A-Z
			{ return true; }

			if (code >= 97 && code <= 122) // a-z
			{ return true; }

			if (code >= 192 && code <= 214) // À-Ö
			{ return true; }

			if (code >= 216 && code <= 246) // Ø-ö
			{ return true; }

			if (code >= 248 && code <= 383) // ø-ſ
			{ return true; }

			if (code >= 384 && code <= 591) // ƀ-ɏ
			{ return true; }

			if (code >= 592 && code <= 687) // ɐ-ʯ
			{ return true; }

			if (code >= 688 && code <= 696) // ʰ-ʸ
			{ return true; }

			if (code >= 736 && code <= 740) // ˠ-ˤ
			{ return true; }

			if (code >= 7424 && code <= 7615) // ᴀ-ᶿ
			{ return true; }

			if (code >= 7680 && code <= 7935) // Ḁ-ỿ
			{ return true; }

			if (code >= 11360 && code <= 11391) // Ⱡ-Ɀ
			{ return true; }

			if (code >= 42784 && code <= 43007) // Latin Extended-D
			{ return true; }

			if (code >= 43824 && code <= 43887) // Latin Extended-E
			{ return true; }

			if (code >= 64256 && code <= 64262) // ﬀ-ﬆ
			{ return true; }

			if (code >= 65313 && code <= 65338) // Ａ-Ｚ
			{ return true; }

			if (code >= 65345 && code <= 65370) // ａ-ｚ
			{ return true; }

			return false;
		}

}
