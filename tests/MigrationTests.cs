/*
 * Exercises the migration pipeline end to end on a throwaway machine. SampleMachine creates two
 * new temporary product folders, writes sample V3 and V4 configuration files and loose files into
 * them, and puts values under two current-user registry keys. Its Read passes those folders to
 * MigrationPackSystemReader, and WritePack hands that result to MigrationPackZipWriter to produce
 * a zip. The round-trip test reads the zip back, applies it to a fresh, empty SampleMachine and
 * checks the registry, configuration files and copied files there. Registry keys are machine-wide,
 * so tests call ClearRegistry as soon as they have read them.
 */
using System.IO.Compression;
using System.Text;
using EvdaTra;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// A JaldeNia and JaldeNia+ installation in temporary folders, with registry values of both products.
/// </summary>
class SampleMachine
{
	public const string MultipleReplaceKey = @"Software\VB and VBA Program Settings\JaldeNia\Multiple Replace";
	public const string PlusGeneralKey = @"Software\JaldeNia+\General";
	/// <summary>
	/// Each instance creates two uniquely named folders under the temp path at construction, so two
	/// machines never share files.
	/// </summary>
	public readonly string V3Folder = Folder(), V4Folder = Folder();
	public string V3Config => Path.Combine(V3Folder, "JaldeNia.cfg");
	public string V4Config => Path.Combine(V4Folder, "configuration.txt");

	/// <summary>
	/// A new GUID name keeps repeated or overlapping runs apart; FullName gives the absolute path
	/// of the created folder.
	/// </summary>
	static string Folder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

	public SampleMachine Fill()
	{
		// The V3 file is UTF-16 with CRLF lines: a [Main] section with two settings, and one
		// language pair section, EN-FR, whose body is a single line.
		File.WriteAllText(V3Config, "[Main]\r\nSymbols=sym\r\nWarnCheckTranslation=1\r\n[EN-FR]\r\nTerm=terme\r\n", Encoding.Unicode);
		File.WriteAllText(Path.Combine(V3Folder, "JaldeNia_Quotes.cfg"), "quotes");
		Directory.CreateDirectory(Path.Combine(V3Folder, "Correction Lists"));
		File.WriteAllText(Path.Combine(V3Folder, "Correction Lists", "Sample.cfg"), "corrections");
		File.WriteAllText(V4Config, "shortcut-focus-tool-panel=Ctrl+T\n");
		Directory.CreateDirectory(Path.Combine(V4Folder, "Symbolizer Profiles"));
		File.WriteAllText(Path.Combine(V4Folder, "Symbolizer Profiles", "p.xml"), "<p/>");
		// These values go into the real current-user hive rather than the temp folders, so callers
		// must clear them. The width is stored as a DWORD, so it reads back as the int 800.
		using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(MultipleReplaceKey))
			key.SetValue("HighlightColor", "yellow");
		using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(PlusGeneralKey))
			key.SetValue("ConfigDialogWidth", 800, RegistryValueKind.DWord);
		return this;
	}

	/// <summary>
	/// With false, DeleteSubKeyTree doesn't throw when a key is absent, so this can run before or
	/// after any test. It removes the whole VB and VBA Program Settings tree, not only the JaldeNia
	/// part.
	/// </summary>
	public static void ClearRegistry()
	{
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\VB and VBA Program Settings", false);
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\JaldeNia+", false);
	}

	public MigrationPack Read() => new MigrationPackSystemReader(V3Config, V3Folder, V4Config, V4Folder).Read(CancellationToken.None);

	public string WritePack(params MigratedTool[] tools)
	{
		var path = Path.Combine(Folder(), "pack.zip");
		// Reads the machine again and packs only the given tools; the HashSet collapses
		// duplicates.
		new MigrationPackZipWriter(V3Config, V3Folder, V4Config, V4Folder).Write(Read(), new HashSet<MigratedTool>(tools), path, CancellationToken.None);
		return path;
	}
}

[Collection("machine")]
public class MigrationTests
{
	static readonly MigratedTool[] Tools = { MigratedTool.JaldeNiaWordMultipleReplace, MigratedTool.JaldeNiaWordCorrectomatic,
		MigratedTool.JaldeNiaWordQuotationMagic, MigratedTool.JaldeNiaWordLanguageCheck, MigratedTool.JaldeNiaPlusSymbolizer };

	/// <summary>
	/// Builds a hand-made zip from the given entries, adding pack.xml last unless packXml is null;
	/// null yields a pack with no info file.
	/// </summary>
	static string PackWith(string packXml, params (string Name, string Text)[] entries)
	{
		var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
		using (var archive = ZipFile.Open(path, ZipArchiveMode.Create))
		{
			foreach (var (name, text) in entries.Concat(packXml == null ? new (string, string)[0] : new[] { ("pack.xml", packXml) }))
				using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
					writer.Write(text);
		}
		return path;
	}

	[Fact]
	public void SystemReaderReadsRegistryConfigFilesAndFiles()
	{
		var machine = new SampleMachine().Fill();
		var values = machine.Read().Settings.Values.ToList();
		// Cleared right after reading and before the asserts, so a failing assert doesn't leave
		// values behind for later tests.
		SampleMachine.ClearRegistry();
		Assert.Contains(values, v => v is MigrationPackRegistryNormalSettingValue r && "yellow".Equals(r.Value));
		Assert.Contains(values, v => v is MigrationPackRegistryNormalSettingValue r && 800.Equals(r.Value));
		Assert.Contains(values, v => v is MigrationPackV3ConfigFileSettingValue s && s.Value == "sym");
		// The EN-FR section comes back as one collection value holding a single language pair.
		Assert.Contains(values, v => v is MigrationPackV3ConfigFileLanguagePairCollectionValues l && l.Values.Single().LanguagePairSectionName == "EN-FR");
		Assert.Contains(values, v => v is MigrationPackV4ConfigFileSettingValue s && s.Value == "Ctrl+T");
		Assert.Contains(values, v => v is MigrationPackV3ConfigFileValue f && f.FileName == "JaldeNia_Quotes.cfg");
		// The Correction Lists folder is read as one value listing its file names, here only
		// Sample.cfg.
		Assert.Contains(values, v => v is MigrationPackConfigFileFolderValues f && f.FileNames.SequenceEqual(new[] { "Sample.cfg" }));
	}

	[Fact]
	public void PackWrittenFromOneMachineIsReadBackAndRestoresAnother()
	{
		var source = new SampleMachine().Fill();
		var pack = source.WritePack(Tools);
		// Clearing before Apply means the registry values asserted below can only come from the
		// pack.
		SampleMachine.ClearRegistry();

		var read = new MigrationPackZipReader().Read(pack, CancellationToken.None);
		Assert.True(read.Tools.SetEquals(Tools));
		Assert.Equal(8, read.Settings.Count);

		// The target is never filled, so its folders start empty and anything found in them
		// afterwards was written by Apply.
		var target = new SampleMachine();
		new MigrationPackSystemApplier(target.V3Config, target.V3Folder, target.V4Config, target.V4Folder)
			.Apply(pack, new HashSet<MigratedTool>(Tools), null, CancellationToken.None);
		Assert.Equal("yellow", Microsoft.Win32.Registry.CurrentUser.OpenSubKey(SampleMachine.MultipleReplaceKey).GetValue("HighlightColor"));
		Assert.Equal(800, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(SampleMachine.PlusGeneralKey).GetValue("ConfigDialogWidth"));
		// Cleared before the file asserts, so a failure there doesn't leave registry keys behind.
		SampleMachine.ClearRegistry();
		var v3 = new JaldeNiaV3ConfigFileReader().Read(target.V3Config);
		Assert.Equal("1", v3.GetSettingValue("Main", "WarnCheckTranslation"));
		// Symbols is expected to be absent on the target while WarnCheckTranslation is restored,
		// so only part of [Main] is written back.
		Assert.Null(v3.GetSettingValue("Main", "Symbols"));
		Assert.Equal("Term=terme", v3.LanguagePairSections.Single().Contents);
		Assert.Equal("Ctrl+T", new JaldeNiaV4ConfigFileReader().Read(target.V4Config).GetSettingValue("shortcut-focus-tool-panel"));
		Assert.Equal("quotes", File.ReadAllText(Path.Combine(target.V3Folder, "JaldeNia_Quotes.cfg")));
		Assert.Equal("corrections", File.ReadAllText(Path.Combine(target.V3Folder, "Correction Lists", "Sample.cfg")));
		Assert.Equal("<p/>", File.ReadAllText(Path.Combine(target.V4Folder, "Symbolizer Profiles", "p.xml")));
	}

	[Fact]
	public void ConfigFileReaderReadsWhatTheWriterWrites()
	{
		var file = new JaldeNiaV3ConfigFile();
		file.AddSetting("Main", "A", "1=2");
		file.AddLanguagePairSection("DE-EN", "x=y\r\n\r\n;note");
		var path = Path.GetTempFileName();
		new JaldeNiaV3ConfigFileWriter().Write(path, file);
		// 0xFF 0xFE is the UTF-16 little-endian byte order mark.
		Assert.Equal(new byte[] { 0xFF, 0xFE }, File.ReadAllBytes(path).Take(2));
		var read = new JaldeNiaV3ConfigFileReader().Read(path);
		// Section and key are looked up in lower case, so the reader is expected to match names
		// case-insensitively. The value keeps its inner '='.
		Assert.Equal("1=2", read.GetSettingValue("main", "a"));
		// Contents come back joined with Environment.NewLine and keep both the blank line and the
		// ;note line.
		Assert.Equal(string.Join(Environment.NewLine, "x=y", "", ";note"), read.LanguagePairSections.Single().Contents);
		// a first setting without a section doesn't take the others' section name with it
		var mixed = new JaldeNiaV3ConfigFile();
		mixed.AddSetting(null, "Z", "0");
		mixed.AddSetting("Main", "A", "1");
		new JaldeNiaV3ConfigFileWriter().Write(path, mixed);
		Assert.Equal("1", new JaldeNiaV3ConfigFileReader().Read(path).GetSettingValue("Main", "A"));
	}

	[Fact]
	public void BrokenPacksAreReported()
	{
		var reader = new MigrationPackZipReader();
		// A zip without pack.xml raises the dedicated missing-info-file exception rather than the
		// general reading failure below.
		Assert.Throws<MigrationPackMissingInfoFileException>(() => reader.Read(PackWith(null), CancellationToken.None));
		// HighlightColor is a registry value, not a file
		Assert.Throws<MigrationPackReadingException>(() => reader.Read(PackWith(
			"<MigrationPack><Files><File id=\"7d6d397e-7984-447c-a9ed-497b02959a21\"/></Files></MigrationPack>"), CancellationToken.None));
		// These entries are rejected as reading failures as well; the last one carries a
		// normal-type registry value the reader refuses.
		Assert.Throws<MigrationPackReadingException>(() => reader.Read(PackWith(
			"<MigrationPack><Files><File id=\"05abcd57-6717-4538-80e8-1e7cd0833592\"/></Files></MigrationPack>"), CancellationToken.None));
		Assert.Throws<MigrationPackReadingException>(() => reader.Read(PackWith(
			"<MigrationPack><RegistrySettings><RegistrySetting id=\"62aea47a-50a3-4ef4-8737-aa4944e1a83d\" type=\"normal\" value=\"wide\"/></RegistrySettings></MigrationPack>"), CancellationToken.None));
		// A token that is already cancelled makes Read throw, even for an empty pack.
		Assert.Throws<OperationCanceledException>(() => reader.Read(PackWith("<MigrationPack/>"), new CancellationToken(true)));
	}

	[Fact]
	public void UnknownToolsAreDroppedAndRenamedFolderFilesAreFound()
	{
		// Only the known tool id survives; the unknown one is dropped without an error. The file
		// entry names a.cfg but points to stored.cfg, and stored.cfg is the only entry in the zip.
		var pack = new MigrationPackZipReader().Read(PackWith(
			"<MigrationPack><SelectedTools><Tool id=\"no-such-tool\"/><Tool id=\"tt-correctomatic\"/></SelectedTools>"
			+ "<Files><File id=\"98195799-3e0b-4008-b436-be3b37075db6\" filename=\"a.cfg\" packpath=\"stored.cfg\"/></Files></MigrationPack>",
			("JaldeNia/Correction Lists/stored.cfg", "a")), CancellationToken.None);
		Assert.Equal(MigratedTool.JaldeNiaWordCorrectomatic, Assert.Single(pack.Tools));
		// GetStorageFileName maps the expected path of a.cfg to the packpath actually stored.
		Assert.Equal("JaldeNia/Correction Lists/stored.cfg",
			pack.GetStorageFileName("98195799-3e0b-4008-b436-be3b37075db6", "JaldeNia/Correction Lists/a.cfg"));
	}

	[Fact]
	public void PathAllocatorNumbersCollidingPathsInTheirFolder()
	{
		var allocator = new MigrationPackZipPathAllocator();
		// Even the first allocation of JaldeNia.cfg comes back numbered, with isDefault false.
		Assert.Equal("JaldeNia/JaldeNia1.cfg", allocator.AllocatePath(MigratedProduct.JaldeNia, "id", "JaldeNia.cfg", out bool isDefault));
		Assert.False(isDefault);
		// The backslash becomes a forward slash under the product folder, and a path that doesn't
		// collide keeps its name.
		Assert.Equal("JaldeNia/Lists/A.cfg", allocator.AllocatePath(MigratedProduct.JaldeNia, "id", @"Lists\A.cfg", out isDefault));
		// The lookup matches a lower-case, differently cased path to the one allocated, and
		// reports isDefault true.
		Assert.Equal("JaldeNia/Lists/A.cfg", allocator.GetAllocatedPath(MigratedProduct.JaldeNia, "id", "lists/a.CFG", out isDefault));
		Assert.True(isDefault);
	}
}
