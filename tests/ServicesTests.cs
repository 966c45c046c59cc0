/*
 * Tests the shared services the tool relies on: registry helpers, locating Word's startup folder,
 * the log writer, version comparison, and the version checker talking to a local VersionService.
 * MachineCollection defines the "machine" collection that every test class here and in the other
 * test files joins, so xUnit runs them one after another.
 */
using JaldeNia.Logging;
using JaldeNia.Office;
using JaldeNia.Registry;
using JaldeNia.Version;
using Microsoft.Win32;
using Xunit;

// Registry, application data and the version service's port are shared: these run one at a time.
[CollectionDefinition("machine", DisableParallelization = true)]
public class MachineCollection { }

[Collection("machine")]
public class ServicesTests
{
	/// <summary>
	/// Registry tests write under this current-user key and delete its tree at the end.
	/// </summary>
	const string TestKey = @"Software\JaldeNia Tests";

	[Fact]
	public void RegistryHelpersSaveReadAndDeleteValues()
	{
		// A key that doesn't exist returns the given default instead of throwing.
		Assert.Equal("none", RegistryHelpers.GetStringValue(RegistryHive.CurrentUser, TestKey + @"\Missing", "Value", "none"));
		RegistryHelpers.SaveStringValue(RegistryHive.CurrentUser, TestKey + @"\Sub", "Value", "saved");
		Assert.Equal("saved", RegistryHelpers.GetStringValue(RegistryHive.CurrentUser, TestKey + @"\Sub", "Value", "none"));
		using (var root = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64))
		using (var key = RegistryHelpers.OpenOrCreateWritableSubKey(root, TestKey + @"\Sub"))
		{
			RegistryHelpers.DeleteValue(key, "Value");
			// Deleting a value that is already gone must not throw.
			RegistryHelpers.DeleteValue(key, "Value");
			// Creates the missing intermediate keys New and Deep in one call.
			using (var created = RegistryHelpers.OpenOrCreateWritableSubKey(root, TestKey + @"\New\Deep"))
				created.SetValue("x", 1);
		}
		Assert.Equal("none", RegistryHelpers.GetStringValue(RegistryHive.CurrentUser, TestKey + @"\Sub", "Value", "none"));
		// The int stored above reads back as the string "1".
		Assert.Equal("1", RegistryHelpers.GetStringValue(RegistryHive.CurrentUser, TestKey + @"\New\Deep", "x", "none"));
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(TestKey);
	}

	[Fact]
	public void WordStartupFolderComesFromTheRegistryOrTheDefaultFolder()
	{
		var defaultFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Word", "STARTUP");
		var set = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		const string options = @"Software\Microsoft\Office\16.0\Word\Options";
		try
		{
			Directory.CreateDirectory(defaultFolder);
			// With no registry value the default folder is returned, and a registered folder that
			// exists takes precedence.
			Assert.Equal(defaultFolder, OfficeAddinHelpers.GetWordStartupPath());
			Directory.CreateDirectory(set);
			RegistryHelpers.SaveStringValue(RegistryHive.CurrentUser, options, "STARTUP-PATH", set);
			Assert.Equal(set, OfficeAddinHelpers.GetWordStartupPath());
			Directory.Delete(set);
			// Once the registered folder is gone, the result is an empty string rather than the
			// default, even though the default still exists.
			Assert.Equal("", OfficeAddinHelpers.GetWordStartupPath());
		}
		finally
		{
			// Removes the current user's whole Office key tree, not only the value the test set.
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Office", false);
			Directory.Delete(defaultFolder);
		}
	}

	[Fact]
	public void LogWriterAppendsALine()
	{
		var message = "logged " + Guid.NewGuid();
		LogWriter.Instance.WriteToLog(message, LogLevel.Warning);
		var log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JaldeNia", "JaldeNia.log");
		// Each log line is expected to end with the level in brackets followed by the message.
		Assert.Contains(File.ReadAllLines(log), line => line.EndsWith("[Warning] " + message));
	}

	[Fact]
	public void VersionsCompareByTheirParts()
	{
		// Parts compare numerically, so 10 is above 6, and missing trailing parts count as zero.
		Assert.True(VersionComparer.CompareVersions("1.6", "1.10") < 0);
		Assert.Equal(0, VersionComparer.CompareVersions("1.6", "1.6.0"));
		Assert.True(VersionComparer.CompareVersions("2.0", "1.9.9") > 0);
		// A string that isn't a version sorts below any real one, and two such values compare
		// equal.
		Assert.True(VersionComparer.CompareVersions("unknown", "1.0") < 0);
		Assert.Equal(0, VersionComparer.CompareVersions("none", null));
	}

	[Fact]
	public void VersionCheckReadsTheServicesAnswer()
	{
		var service = new VersionService(18765, Path.Combine(AppContext.BaseDirectory, "releases.xml"));
		service.Start();
		try
		{
			var result = new VersionChecker { ProductId = "migrationtool", ProductVersion = "1.6" }.GetVersionInformation();
			Assert.Equal("1.7", result.LatestProductVersion);
			Assert.Equal("1.7", Assert.Single(result.Updates).VersionString);
			// An unknown product id makes the service answer with an error, which surfaces as a
			// WebException.
			Assert.Throws<System.Net.WebException>(() => new VersionChecker { ProductId = "other", ProductVersion = "1.6" }.GetVersionInformation());
		}
		finally
		{
			service.Stop();
		}
		// Once the service has stopped, the same request fails with a WebException.
		Assert.Throws<System.Net.WebException>(() => new VersionChecker { ProductId = "migrationtool", ProductVersion = "1.6" }.GetVersionInformation());
	}
}
