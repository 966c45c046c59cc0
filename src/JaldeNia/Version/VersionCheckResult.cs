using System.Collections.Generic;

namespace JaldeNia.Version
{
	/// <summary>
	/// The version-check service's answer: the latest version and the releases newer than the
	/// running one, newest first.
	/// </summary>
	public class VersionCheckResult
	{
		public string LatestProductVersion { get; set; }

		public List<VersionUpdateInformation> Updates { get; } = new List<VersionUpdateInformation>();
	}
}
