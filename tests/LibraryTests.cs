using System.Drawing;
using System.Text.RegularExpressions;
using JaldeNia.Globalization;
using JaldeNia.Globalization.WordBreaker;
using JaldeNia.IO;
using JaldeNia.Math;
using JaldeNia.RTF;
using JaldeNia.Strings;
using JaldeNia.Version;
using Xunit;

public class LibraryTests
{
	static string[] Words(string text, WordBreakOptions options = 0) =>
		new WordBreaker(options).Process(text).Where(w => !w.IsFiller).Select(w => w.Text).ToArray();

	[Fact]
	public void WordBreakerSplitsTextIntoWords()
	{
		var result = new WordBreaker().Process("Hello, world's R&D 42");
		Assert.Equal(new[] { "Hello", "world's", "R&D", "42" }, result.Where(w => !w.IsFiller).Select(w => w.Text));
		Assert.Equal(4, result.WordCount);
		Assert.Equal("Hello, world's R&D 42", string.Concat(result.Select(w => w.Text)));
	}

	[Fact]
	public void WordCountAgreesWithTheWordsAroundAFreeStandingAmpersand()
	{
		var result = new WordBreaker().Process("a & b");
		Assert.Equal(new[] { "a", "b" }, Words("a & b"));
		Assert.Equal(2, result.WordCount);
	}

	[Fact]
	public void WordBreakOptionsChangeTheBoundaries()
	{
		Assert.Equal(new[] { "1", "000" }, Words("1 000"));
		Assert.Equal(new[] { "1 000" }, Words("1 000", WordBreakOptions.SpaceIsThousandSeparator));
		Assert.Equal(new[] { "ab" }, Words("ab**"));
		Assert.Equal(new[] { "ab**" }, Words("ab**", WordBreakOptions.UseFuzzySymbols));
		Assert.Equal(new[] { "x", "5", "y", "abc" }, Words("x = -5, y = -abc"));
		Assert.Equal(new[] { "well", "known", "a", "b" }, Words("well-known a-b"));
		var plain = new WordBreaker().Process("well-known").CharacterWordBoundaries;
		var interword = new WordBreaker(WordBreakOptions.HyphenMinusIsIWB).Process("well-known").CharacterWordBoundaries;
		Assert.Equal(WordBoundary.MainFinal, plain[3].WordBoundaryAfter);
		Assert.Equal(WordBoundary.InterwordFinal, interword[3].WordBoundaryAfter);
		Assert.Equal(WordBoundary.InterwordFinal, new WordBreaker(WordBreakOptions.ApostropheIsIWB).Process("it's").CharacterWordBoundaries[1].WordBoundaryAfter);
		Assert.Equal(WordBoundary.InterwordFinal, new WordBreaker(WordBreakOptions.ColonIsIWB).Process("a:b").CharacterWordBoundaries[0].WordBoundaryAfter);
	}

	[Fact]
	public void WordBreakerCategoriesComeFromTheUnicodeTable()
	{
		Assert.Equal(new[] { "שלום", "カタカナ" }, Words("שלום カタカナ"));
		Assert.Equal(new[] { "line", "two" }, Words("line\r\ntwo"));
		Assert.Equal(new[] { "我", "爱", "你" }, Words("我爱你"));
		Assert.Equal(new[] { "abc", "日" }, Words("abc日"));
		Assert.Equal(WordBreakCategory.Hebrew_Letter, WordBreaker.StringToWordbreakCategory("HL"));
		Assert.Equal(WordBreakCategory.None, WordBreaker.StringToWordbreakCategory("hl"));
		Assert.Empty(new WordBreaker().Process(""));
	}

	[Fact]
	public void StringHelpersTellAndChangeWordCase()
	{
		Assert.Equal(WordCase.LowerCase, StringHelpers.GetWordCase("word"));
		Assert.Equal(WordCase.UpperCase, StringHelpers.GetWordCase("WORD"));
		Assert.Equal(WordCase.ProperCase, StringHelpers.GetWordCase("Word Two"));
		Assert.Equal(WordCase.MixedCase, StringHelpers.GetWordCase("wOrD"));
		Assert.Equal(WordCase.None, StringHelpers.GetWordCase(" 12 "));
		Assert.Equal("Word Two", StringHelpers.TransformWordCase("word two", WordCase.ProperCase));
		Assert.Equal("WORD", StringHelpers.TransformWordCase("word", WordCase.UpperCase));
		Assert.Equal("12", StringHelpers.TransformWordCase("12", WordCase.UpperCase));
	}

	[Fact]
	public void SimpleListSerializerRoundTripsAList()
	{
		var serializer = new SimpleListSerializer();
		var list = new List<string> { "a", "", "x<y & z>", "last" };
		Assert.Equal(list, serializer.Deserialize(serializer.Serialize(list)));
		Assert.Equal(string.Empty, serializer.Serialize(null));
		Assert.Throws<ArgumentNullException>(() => serializer.TagName = " ");
	}

	[Fact]
	public void RtfGeneratorWritesFormattedRuns()
	{
		var generator = new SimpleRtfGenerator();
		generator.AddRun("Bold {x}", true, false, false);
		generator.AddParaBreak();
		generator.AddRun("é", false, true, false);
		var rtf = generator.GetRtf();
		Assert.StartsWith("{\\rtf1", rtf);
		Assert.Contains("Bold \\{x\\}", rtf);
		Assert.Contains("\\u233?", rtf);
		Assert.Throws<ArgumentNullException>(() => generator.AddRun(null, false, false, false));
		Assert.Equal(string.Empty, RichTextHelpers.GenerateMorphologyRtf("", "v", "f", false, "Arial", 10, Color.Black));
	}

	[Fact]
	public void FileFolderHelpersFindFilesByExtension()
	{
		var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Directory.CreateDirectory(Path.Combine(folder, "sub"));
		File.WriteAllText(Path.Combine(folder, "a.docx"), "");
		File.WriteAllText(Path.Combine(folder, "sub", "b.DOCX"), "");
		File.WriteAllText(Path.Combine(folder, "c.txt"), "");
		var matchers = FileFolderHelpers.GetDocumentExtensionRegexMatchers(".docx; .DOCX;txt");
		Assert.Single(matchers);
		Assert.Equal(2, FileFolderHelpers.GetDirectoryFiles(folder, true, matchers, CancellationToken.None).Count);
		Assert.Single(FileFolderHelpers.GetDirectoryFiles(folder, false, matchers, CancellationToken.None));
		Assert.True(FileFolderHelpers.DirectoryHasSubfolders(folder));
		Assert.True(FileFolderHelpers.DeleteFileIfExists(Path.Combine(folder, "c.txt")));
		Assert.False(File.Exists(Path.Combine(folder, "c.txt")));
		Assert.Throws<ArgumentNullException>(() => FileFolderHelpers.DeleteFileIfExists(" "));
		Directory.Delete(folder, true);
	}

	[Fact]
	public void UnicodeCategoryAbbreviationsAreLookedUp()
	{
		Assert.Equal(System.Globalization.UnicodeCategory.UppercaseLetter, GlobalizationHelpers.StringToUnicodeCategory("Lu"));
		Assert.Equal(System.Globalization.UnicodeCategory.PrivateUse, GlobalizationHelpers.StringToUnicodeCategory("??"));
	}

	[Fact]
	public void MathHelpersComputePowersAndCompareFloats()
	{
		Assert.Equal(1 << 30, MathHelpers.PowerOfTwo(30));
		Assert.Throws<ArgumentOutOfRangeException>(() => MathHelpers.PowerOfTwo(31));
		Assert.True(MathHelpers.FloatEqual(0.5f, 0.25f + 0.25f));
		Assert.False(MathHelpers.FloatEqual(0.5f, 0.5001f));
	}

	[Fact]
	public void VersionUpdateInformationParsesItsVersion()
	{
		Assert.Equal(new System.Version(2, 1, 3), new VersionUpdateInformation("notes", "2024-01-01", "v2.1.3 beta").VersionObject);
		Assert.Equal(new System.Version(5, 0), new VersionUpdateInformation("notes", null, "5").VersionObject);
		Assert.Null(new VersionUpdateInformation("notes", null, "next").VersionObject);
		Assert.Throws<ArgumentNullException>(() => new VersionUpdateInformation("", null, "1.0"));
	}
}
