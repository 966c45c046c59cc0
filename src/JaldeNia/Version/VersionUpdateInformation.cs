using System;

namespace JaldeNia.Version
{
	/// <summary>
	/// Defines a version string, its date, and associated update text.
	/// Parses the version string into a Version object if possible.
	/// VersionObject will be left null if parsing was unsuccessful.
	/// <param name="updateText">The update notes to show the end user as part of the update process</param>
	/// <param name="date">The release date for the update, if this is available</param>
	/// <param name="version">The version of the update</param>
	/// </summary>
	public class VersionUpdateInformation
	{
		/// <summary>
		/// Blocks construction without data, so every instance has a non-empty version and update
		/// text.
		/// </summary>
		private VersionUpdateInformation() { }

		/// <summary>
		/// Instantiate with the complete data
		/// </summary>
		/// <param name="updateText">The update notes to show the end user as part of the update process</param>
		/// <param name="date">The release date for the update</param>
		/// <param name="version">The version of the update</param>
		/// <exception cref="ArgumentNullException"></exception>
		public VersionUpdateInformation(string updateText, string date, string version)
		{
			// Version is checked first, so when both values are empty the exception names version.
			// The date may be null or empty.
			if (string.IsNullOrEmpty(version))
			{
				throw new ArgumentNullException(nameof(version));
			}
			else if (string.IsNullOrEmpty(updateText))
			{
				throw new ArgumentNullException(nameof(updateText));
			}

			this.UpdateText = updateText;
			this.VersionString = version;
			this.ReleaseDate = date;

			// VersionObject stays null when the parser returns null, so callers must fall back to
			// VersionString for comparison or display.
			var tupleResult = VersionParser.Parse(version);
			if (tupleResult != null)
			{
				this.VersionObject = tupleResult.Item1;
			}
		}

		public string UpdateText { get; private set; }

		public string ReleaseDate { get; private set; }
		public string VersionString { get; private set; }
		public System.Version VersionObject { get; private set; }
	}
}
