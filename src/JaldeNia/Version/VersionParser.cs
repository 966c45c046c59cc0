using System;
using System.Text.RegularExpressions;

namespace JaldeNia.Version
{
	/// <summary>
	/// Finds the first version number (one to four dot-separated parts) in a text.
	/// </summary>
	public static class VersionParser
	{
		private static readonly Regex VersionPattern = new Regex(@"\d+(\.\d+){0,3}");

		/// <summary>
		/// Null when the text holds no version; a lone number is read as major.0.
		/// </summary>
		public static Tuple<System.Version> Parse(string text)
		{
			var match = VersionPattern.Match(text ?? string.Empty);
			if (!match.Success)
			{
				return null;
			}
			var versionText = match.Value.Contains(".") ? match.Value : match.Value + ".0";
			return System.Version.TryParse(versionText, out var version) ? Tuple.Create(version) : null;
		}
	}
}
