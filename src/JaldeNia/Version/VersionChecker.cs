using System;
using System.Configuration;
using System.Net;
using System.Xml.Linq;

namespace JaldeNia.Version
{
	/// <summary>
	/// Asks the vendor's version-check service about a product. The address is the appSettings
	/// value "VersionCheckUrl" of the program's .config file, {0} standing for the product id and
	/// {1} for its version. The service answers
	/// &lt;versioninfo latest="1.7"&gt;&lt;release version="1.7" date="..."&gt;notes&lt;/release&gt;...&lt;/versioninfo&gt;.
	/// </summary>
	public class VersionChecker
	{
		public const string DefaultUrl = "https://www.vendor.example/checkversion/{0}-{1}";

		public string ProductId { get; set; }

		public string ProductVersion { get; set; }

		/// <summary>
		/// Throws when the service can't be reached or its answer can't be read.
		/// </summary>
		public VersionCheckResult GetVersionInformation()
		{
			var url = string.Format(ConfigurationManager.AppSettings["VersionCheckUrl"] ?? DefaultUrl,
				Uri.EscapeDataString(ProductId), Uri.EscapeDataString(ProductVersion));
			string answer;
			using (var client = new WebClient())
			{
				answer = client.DownloadString(url);
			}

			var root = XElement.Parse(answer);
			var result = new VersionCheckResult { LatestProductVersion = (string)root.Attribute("latest") };
			foreach (var release in root.Elements("release"))
			{
				result.Updates.Add(new VersionUpdateInformation(release.Value, (string)release.Attribute("date"), (string)release.Attribute("version")));
			}
			return result;
		}
	}
}
