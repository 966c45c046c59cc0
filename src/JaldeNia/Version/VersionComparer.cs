using System;

namespace JaldeNia.Version
{
	public static class VersionComparer
	{
		/// <summary>
		/// Below 0 when a is older than b, 0 when they are equal, above 0 when a is newer. Missing
		/// parts count as 0, so "1.6" equals "1.6.0"; a text without a version is older than any
		/// version.
		/// </summary>
		public static int CompareVersions(string a, string b)
		{
			var versionA = VersionParser.Parse(a)?.Item1;
			var versionB = VersionParser.Parse(b)?.Item1;
			if (versionA == null || versionB == null)
			{
				return (versionA == null ? 0 : 1) - (versionB == null ? 0 : 1);
			}
			return Normalize(versionA).CompareTo(Normalize(versionB));
		}

		private static System.Version Normalize(System.Version version)
		{
			return new System.Version(version.Major, version.Minor, System.Math.Max(version.Build, 0), System.Math.Max(version.Revision, 0));
		}
	}
}
