/*
 * Checks the library's helpers through their public calls with xUnit. The tests cover word
 * breaking and boundary options, word case, list serializing, RTF output, file search and
 * deletion, Unicode category names, math, progress percentages, timed progress delivery and
 * release versions. Each test builds its own objects. The file test works in a fresh folder under
 * the temp path, which it removes once its assertions pass.
 */
using System.Drawing;
using System.Text.RegularExpressions;
using JaldeNia.Globalization;
using JaldeNia.Globalization.WordBreaker;
using JaldeNia.IO;
using JaldeNia.Math;
using JaldeNia.Progress;
using JaldeNia.RTF;
using JaldeNia.Strings;
using JaldeNia.Threading.Progress;
using JaldeNia.Version;
using Xunit;

public class LibraryTests
{
	/// <summary>
	/// Runs a breaker with the given options and keeps only the text of tokens that are not filler,
	/// so tests compare words without the spaces and punctuation between them.
	/// </summary>
	static string[] Words(string text, WordBreakOptions options = 0) =>
		new WordBreaker(options).Process(text).Where(w => !w.IsFiller).Select(w => w.Text).ToArray();

	[Fact]
	public void WordBreakerSplitsTextIntoWords()
	{
		var result = new WordBreaker().Process("Hello, world's R&D 42");
		Assert.Equal(new[] { "Hello", "world's", "R&D", "42" }, result.Where(w => !w.IsFiller).Select(w => w.Text));
		Assert.Equal(4, result.WordCount);
		// Joining every token, filler included, gives back the input, so the breaker drops no
		// characters while splitting.
		Assert.Equal("Hello, world's R&D 42", string.Concat(result.Select(w => w.Text)));
	}

	[Fact]
	public void WordCountAgreesWithTheWordsAroundAFreeStandingAmpersand()
	{
		// Unlike "R&D" in the test above, an ampersand between spaces is not a word, and WordCount
		// must leave it out as the filtered list does.
		var result = new WordBreaker().Process("a & b");
		Assert.Equal(new[] { "a", "b" }, Words("a & b"));
		Assert.Equal(2, result.WordCount);
	}

	[Fact]
	public void WordBreakOptionsChangeTheBoundaries()
	{
		// By default a space splits "1 000" into two numbers; with the option it stays one token.
		Assert.Equal(new[] { "1", "000" }, Words("1 000"));
		Assert.Equal(new[] { "1 000" }, Words("1 000", WordBreakOptions.SpaceIsThousandSeparator));
		// The trailing asterisks are filler by default and stay part of the word only with
		// UseFuzzySymbols.
		Assert.Equal(new[] { "ab" }, Words("ab**"));
		Assert.Equal(new[] { "ab**" }, Words("ab**", WordBreakOptions.UseFuzzySymbols));
		// The minus signs count as filler, so "-5" gives "5" and "-abc" gives "abc".
		Assert.Equal(new[] { "x", "5", "y", "abc" }, Words("x = -5, y = -abc"));
		Assert.Equal(new[] { "well", "known", "a", "b" }, Words("well-known a-b"));
		var plain = new WordBreaker().Process("well-known").CharacterWordBoundaries;
		var interword = new WordBreaker(WordBreakOptions.HyphenMinusIsIWB).Process("well-known").CharacterWordBoundaries;
		// Index 3 is the second "l" of "well", just before the hyphen; likewise index 1 of "it's"
		// is the "t" before the apostrophe and index 0 of "a:b" is the "a" before the colon.
		Assert.Equal(WordBoundary.MainFinal, plain[3].WordBoundaryAfter);
		Assert.Equal(WordBoundary.InterwordFinal, interword[3].WordBoundaryAfter);
		Assert.Equal(WordBoundary.InterwordFinal, new WordBreaker(WordBreakOptions.ApostropheIsIWB).Process("it's").CharacterWordBoundaries[1].WordBoundaryAfter);
		Assert.Equal(WordBoundary.InterwordFinal, new WordBreaker(WordBreakOptions.ColonIsIWB).Process("a:b").CharacterWordBoundaries[0].WordBoundaryAfter);
	}

	[Fact]
	public void WordBreakerCategoriesComeFromTheUnicodeTable()
	{
		// Hebrew and katakana runs stay whole, CR LF separates words, each Han character is its
		// own word and Latin letters split from a following Han character.
		Assert.Equal(new[] { "שלום", "カタカナ" }, Words("שלום カタカナ"));
		Assert.Equal(new[] { "line", "two" }, Words("line\r\ntwo"));
		Assert.Equal(new[] { "我", "爱", "你" }, Words("我爱你"));
		Assert.Equal(new[] { "abc", "日" }, Words("abc日"));
		Assert.Equal(WordBreakCategory.Hebrew_Letter, WordBreaker.StringToWordbreakCategory("HL"));
		// Category names are matched case-sensitively, so "hl" gives None.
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
		// A text without letters has no word case, and TransformWordCase leaves "12" unchanged.
		Assert.Equal(WordCase.None, StringHelpers.GetWordCase(" 12 "));
		Assert.Equal("Word Two", StringHelpers.TransformWordCase("word two", WordCase.ProperCase));
		Assert.Equal("WORD", StringHelpers.TransformWordCase("word", WordCase.UpperCase));
		Assert.Equal("12", StringHelpers.TransformWordCase("12", WordCase.UpperCase));
		// The null entry is skipped, and "a, b" fits within the width of 10, so no line break is
		// inserted.
		Assert.Equal("a, b", StringHelpers.WordWrappedJoin(new[] { "a", null, "b" }, ", ", 10, "\n"));
	}

	[Fact]
	public void SimpleListSerializerRoundTripsAList()
	{
		var serializer = new SimpleListSerializer();
		// The list holds an empty string and the characters <, & and >, which the round trip must
		// keep as they are.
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
		generator.AddRun(new SimpleRtfGenerator.BulletListRun(new List<string> { "item" }) { BulletFont = "Wingdings" });
		Assert.Contains("{\\f1 Wingdings;}", generator.GetRtf());
		// An empty first argument gives empty output rather than an RTF document.
		Assert.Equal(string.Empty, RichTextHelpers.GenerateMorphologyRtf("", "v", "f", false, "Arial", 10, Color.Black));
	}

	[Fact]
	public void FileFolderHelpersFindFilesByExtension()
	{
		// A GUID folder name keeps runs of the test apart.
		var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Directory.CreateDirectory(Path.Combine(folder, "sub"));
		File.WriteAllText(Path.Combine(folder, "a.docx"), "");
		File.WriteAllText(Path.Combine(folder, "sub", "b.DOCX"), "");
		File.WriteAllText(Path.Combine(folder, "c.txt"), "");
		var matchers = FileFolderHelpers.GetDocumentExtensionRegexMatchers(".docx; .DOCX;txt");
		// The three entries give a single matcher, which matches .docx in either case but not
		// c.txt: the recursive search finds a.docx and sub/b.DOCX, and the flat one finds only
		// a.docx.
		Assert.Single(matchers);
		Assert.Equal(2, FileFolderHelpers.GetDirectoryFiles(folder, true, matchers, CancellationToken.None).Count);
		Assert.Single(FileFolderHelpers.GetDirectoryFiles(folder, false, matchers, CancellationToken.None));
		Assert.True(FileFolderHelpers.DirectoryHasSubfolders(folder));
		Assert.True(FileFolderHelpers.DeleteFileIfExists(Path.Combine(folder, "c.txt")));
		Assert.False(File.Exists(Path.Combine(folder, "c.txt")));
		Assert.Throws<ArgumentNullException>(() => FileFolderHelpers.DeleteFileIfExists(" "));
		// a path that can't be opened as a file is inaccessible, and its delete fails without throwing
		Assert.True(FileFolderHelpers.IsFileLocked(folder));
		Assert.False(FileFolderHelpers.DeleteFileNoErrors(folder, 20, 0));
		Directory.Delete(folder, true);
	}

	[Fact]
	public void UnicodeCategoryAbbreviationsAreLookedUp()
	{
		Assert.Equal(System.Globalization.UnicodeCategory.UppercaseLetter, GlobalizationHelpers.StringToUnicodeCategory("Lu"));
		// An abbreviation that is not known maps to PrivateUse.
		Assert.Equal(System.Globalization.UnicodeCategory.PrivateUse, GlobalizationHelpers.StringToUnicodeCategory("??"));
	}

	[Fact]
	public void MathHelpersComputePowersAndCompareFloats()
	{
		Assert.Equal(1 << 30, MathHelpers.PowerOfTwo(30));
		// Exponent 30 is accepted, 31 is out of range.
		Assert.Throws<ArgumentOutOfRangeException>(() => MathHelpers.PowerOfTwo(31));
		Assert.True(MathHelpers.FloatEqual(0.5f, 0.25f + 0.25f));
		// 0.25f + 0.25f is exactly 0.5f, while a difference of 0.0001 already counts as unequal.
		Assert.False(MathHelpers.FloatEqual(0.5f, 0.5001f));
	}

	[Fact]
	public void ProgressReportsTheShareOfStepsAndDocuments()
	{
		var steps = new MultiStepProgress(new[] { new ProgressStep { PercentOfTotal = 50 }, new ProgressStep { PercentOfTotal = 50 } });
		steps.Total = 200;
		// With Total 200, a value of 200 completes the current step (100, or 1 as a fraction),
		// which is half of the whole since the first step weighs 50 percent.
		Assert.Equal(100, steps.GetThisStepPercentInt(200));
		Assert.Equal(1, steps.GetThisStepPercentDouble(200));
		Assert.Equal(50, steps.GetTotalPercentInt(200));
		var documents = new MultiDocumentProgress(4);
		documents.StartDocument(1);
		documents.FinishCurrentDocument();
		Assert.Equal(50, documents.GetTotalPercentInt(1));
	}

	[Fact]
	public void TimedProgressDeliversReportsInOrderOneAtATime()
	{
		var seen = new List<int>();
		int running = 0, overlaps = 0;
		// built on a thread without a synchronization context, so handlers run on the thread pool
		using var progress = Task.Run(() => new TimedProgress<SimpleProgressInfo>(TimeSpan.FromMilliseconds(100), info =>
		{
			// Counts handlers running at the same moment; the sleep below widens the window in
			// which an overlap would show.
			if (Interlocked.Increment(ref running) > 1)
				Interlocked.Increment(ref overlaps);
			Thread.Sleep(5);
			lock (seen)
				seen.Add(info.Value);
			Interlocked.Decrement(ref running);
		})).Result;
		for (int i = 0; i < 20; i++)
			((IProgress<SimpleProgressInfo>)progress).Report(new SimpleProgressInfo(i, 20));
		// Waits up to 100 times 50 ms for all 20 reports to arrive.
		for (int wait = 0; wait < 100 && seen.Count < 20; wait++)
			Thread.Sleep(50);
		// All 20 reports must arrive, in the order sent, despite the 100 ms interval.
		Assert.Equal(Enumerable.Range(0, 20), seen);
		Assert.Equal(0, overlaps);
	}

	[Fact]
	public void VersionUpdateInformationParsesItsVersion()
	{
		// The first version in the text is used ("v2.1.3 beta" gives 2.1.3), a lone "5" reads as
		// 5.0, text without digits gives null, and empty notes are refused.
		Assert.Equal(new System.Version(2, 1, 3), new VersionUpdateInformation("notes", "2024-01-01", "v2.1.3 beta").VersionObject);
		Assert.Equal(new System.Version(5, 0), new VersionUpdateInformation("notes", null, "5").VersionObject);
		Assert.Null(new VersionUpdateInformation("notes", null, "next").VersionObject);
		Assert.Throws<ArgumentNullException>(() => new VersionUpdateInformation("", null, "1.0"));
	}
}
