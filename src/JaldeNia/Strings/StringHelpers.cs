using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace JaldeNia.Strings
{
	public static class StringHelpers
	{
		private const char DoubleQuote = '\"';
		private const string DoubleQuoteStr = "\"";
		private const string EscapedDoubleQuoteStr = "\"\"";

		/// <summary>
		/// Non-breaking space character
		/// </summary>
		public const char NonBreakingSpace = '\u00A0';

		/// <summary>
		/// Regular space character
		/// </summary>
		public const char RegularSpace = ' ';

		/// <summary>
		/// Ellipsis character
		/// </summary>
		public const char Ellipsis = '…';

		/// <summary>
		/// Joins the values by separating them by a value separator and reduces the total
		/// characters in a line to only the specified amount. If a value would extend past that limit
		/// then it is moved to the next line.
		/// </summary>
		/// <param name="values">The values to be combined</param>
		/// <param name="valueSeparator">The character(s) to seperate each value</param>
		/// <param name="maxLineLength">The limit of characters in a line</param>
		/// <param name="newLineSeparator">The characters to seperate each line</param>
		/// <returns>Newline-joined list of strings, each line containing no more than the number of characters specified by maxLineLength</returns>
		public static string WordWrappedJoin(IEnumerable<string> values, string valueSeparator, int maxLineLength, string newLineSeparator)
		{
			if (values == null)
			{
				return String.Empty;
			}

			var sb = new StringBuilder();

			var line = string.Empty;
			foreach (string value in values)
			{
				// Empty and null values are skipped so they add no stray separators.
				if (string.IsNullOrEmpty(value))
				{
					continue;
				}

				if (line == string.Empty)
				{
					line += value;
				}
				else
				{
					// A value longer than maxLineLength still goes on a line of its own, so lines
					// can exceed the limit. For example, with separator ", " and limit 10, "abcd"
					// plus "efgh" needs 4+2+4 = 10 and stays on one line, while adding "ij" would
					// need 14 and wraps.
					if ((line.Length + valueSeparator.Length + value.Length) > maxLineLength)
					{
						sb.Append(line);
						// The newline separator is prefixed to the new line, so the output never
						// starts or ends with it. Its length counts toward the next line's total,
						// so following lines fit slightly less text than the first one.
						line = newLineSeparator + value;
					}
					else
					{
						line += valueSeparator + value;
					}
				}
			}
			if (line != string.Empty)
			{
				sb.Append(line);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Tests if the word has at least one letter.
		/// Only characters that are Uppercase letters, Lowercase letters,
		/// or Titlecase letters are counted as letters.
		/// </summary>
		/// <param name="text">The word to analyze</param>
		/// <returns>True if the character then it's a word character</returns>
		public static bool HasLetters(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException(nameof(text));
			}
			if (text == string.Empty)
			{
				return false;
			}

			// OtherLetter, such as ideographs, and modifier letters do not count, so text made
			// only of such letters returns false.
			return text.Any((wordCharacter) =>
			{
				UnicodeCategory wordCharacterCategory = CharUnicodeInfo.GetUnicodeCategory(wordCharacter);
				// a = a, A = A
				return (wordCharacterCategory == UnicodeCategory.LowercaseLetter) ||
				       (wordCharacterCategory == UnicodeCategory.UppercaseLetter) ||
				       (wordCharacterCategory == UnicodeCategory.TitlecaseLetter);
			});
		}

		/// <summary>
		/// Tests if a value is Base64
		/// </summary>
		/// <param name="text"></param>
		/// <returns>true if valid, otherwise false</returns>
		public static bool IsValidBase64(string text)
		{
			// Only the character set is checked, not length or padding position, so "=A" passes.
			// An empty string fails because of +, and a null input is not guarded.
			var a = Regex.IsMatch(text, @"^[A-Za-z0-9+\/=]+$");

			return a;
		}

		/// <summary>
		/// Replaces every instance of any type of whitespace (including control codes) with a single space.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string NormalizeWhitespace(string text)
		{
			if (String.IsNullOrEmpty(text))
			{
				return String.Empty;
			}

			// \s already covers tabs, line breaks and the other Unicode separators; each run of
			// them collapses to one space. Leading and trailing runs become single spaces and are
			// not trimmed.
			text = Regex.Replace(text, @"[\p{Zs}\s]+", " ");

			return text;
		}

		/// <summary>
		/// An acronym is declared if where the amount of capitalized letters are more than one,
		/// and the number of capitalized letters are greater than or equal to the number of lower 
		/// case letters. A word with no lowercase letters, such as "BLACKBOX", counts 
		/// as an acronym if it has at least one capitalized letter.
		/// </summary>
		/// <param name="word">Word to analyze</param>
		/// <returns>True if the word is an acronym otherwise false</returns>
		public static bool IsAcronym(string word)
		{
			if (word == null)
			{
				throw new ArgumentNullException(nameof(word));
			}

			word = word.Trim();
			if (word == String.Empty) // blank
			{
				return false;
			}

			var uppercaseCount = 0;
			var lowercaseCount = 0;
			foreach (var ch in word)
			{
				var category = CharUnicodeInfo.GetUnicodeCategory(ch);
				switch (category)
				{
					case UnicodeCategory.TitlecaseLetter:
					case UnicodeCategory.UppercaseLetter:
						++uppercaseCount;
						break;
					case UnicodeCategory.LowercaseLetter:
						++lowercaseCount;
						break;
				}
			}
			// A single capital with no lowercase, such as "A", counts as an acronym. "NASa" gives
			// 3 upper and 1 lower, so it is an acronym, while "Ab" is not.
			if (lowercaseCount == 0)
			{
				return uppercaseCount > 0;
			}
			else
			{
				return uppercaseCount > 1 && uppercaseCount >= lowercaseCount;
			}
		}

		/// <summary>
		/// Determines the case of the specified word.
		/// </summary>
		/// <param name="text">The word to test</param>
		/// <returns></returns>
		public static WordCase GetWordCase(string text)
		{
			// A null input is not guarded. Punctuation and separators reset the word start, so
			// each word in a phrase is judged separately.
			text = text.Trim();
			if (text.Length == 0)
			{
				return WordCase.None;
			}

			var uppercaseCount = 0;
			var lowercaseDetected = false;
			var uppercasedAfterStart = false;
			var uppercaseAtStart = false;

			var isFirstCharacter = true;
			for (var i = 0; i < text.Length; ++i)
			{
				var ch = text[i];
				var category = CharUnicodeInfo.GetUnicodeCategory(ch);
				switch (category)
				{
					case UnicodeCategory.UppercaseLetter:
					case UnicodeCategory.TitlecaseLetter:
						if (isFirstCharacter)
						{
							// uppercaseCount only counts capitals at the start of words. Capitals
							// inside a word set uppercasedAfterStart instead, which forces
							// MixedCase whenever lowercase is also present.
							++uppercaseCount;
						}
						else
						{
							uppercasedAfterStart = true;
						}
						isFirstCharacter = false;
						break;
					case UnicodeCategory.LowercaseLetter:
						lowercaseDetected = true;
						if (isFirstCharacter)
						{
							// Despite the name, this flag is set when a word starts with a
							// lowercase letter. Combined with word-start capitals, a single one
							// gives FirstCharIsUppercase and more than one gives SentenceCase.
							uppercaseAtStart = true;
						}
						isFirstCharacter = false;
						break;
					case UnicodeCategory.SpaceSeparator:
					case UnicodeCategory.OpenPunctuation:
					case UnicodeCategory.ClosePunctuation:
					case UnicodeCategory.ConnectorPunctuation:
					case UnicodeCategory.DashPunctuation:
					case UnicodeCategory.FinalQuotePunctuation:
					case UnicodeCategory.InitialQuotePunctuation:
					case UnicodeCategory.LineSeparator:
					case UnicodeCategory.OtherPunctuation:
					case UnicodeCategory.ParagraphSeparator:
						isFirstCharacter = true;
						// continue leaves isFirstCharacter true, so the next letter is treated as
						// the start of a new word.
						continue;
					default:
						isFirstCharacter = false;
						break;
				}
			}

			var result = WordCase.None;
			if (lowercaseDetected)
			{
				if (uppercasedAfterStart)
				{
					result = WordCase.MixedCase;
				}
				else
				{
					if (uppercaseCount > 0)
					{
						if (uppercaseAtStart)
						{
							result = (uppercaseCount == 1) ? WordCase.FirstCharIsUppercase : WordCase.SentenceCase;
						}
						else
						{
							result = WordCase.ProperCase;
						}
					}
					else
					{
						result = WordCase.LowerCase;
					}
				}
			}
			else
			{
				// Text with capitals and no lowercase letters, such as "ABC" or "A-B", is
				// UpperCase. Text with no letters at all is None.
				if ((uppercaseCount > 0) | uppercasedAfterStart)
				{
					result = WordCase.UpperCase;
				}
				else
				{
					result = WordCase.None;
				}
			}

			return result;
		}

		public static string TransformWordCase(string word, WordCase wordCase)
		{
			if (word.Length == 0)
			{
				return word;
			}

			var isProper = GetWordCase(word);

			if (wordCase == WordCase.LowerCase)
			{
				// A word with no cased letters (None) is returned unchanged for every target case.
				if (isProper == WordCase.LowerCase || isProper == WordCase.None)
				{
					return word;
				}
				return word.ToLowerInvariant();
			}
			else if (wordCase == WordCase.UpperCase)
			{
				if (isProper == WordCase.UpperCase || isProper == WordCase.None)
				{
					return word;
				}
				return word.ToUpperInvariant();
			}
			else if (wordCase == WordCase.ProperCase)
			{
				if (isProper == WordCase.ProperCase || isProper == WordCase.None)
				{
					return word;
				}
				return ToProperCase(word);

			}
			else if (wordCase == WordCase.SentenceCase)
			{
				if (isProper == WordCase.SentenceCase || isProper == WordCase.None)
				{
					return word;
				}
				return ToSentenceCase(word);
			}
			else
			{
				return word;
			}
		}

		public static string ToProperCase(string word)
		{
			if (word.Length == 0)
			{
				return word;
			}

			char[] array = word.ToCharArray();
			bool capitalNext = true;
			WordCase wC = GetWordCase(word);
			for (int i = 0; i < array.Length; i++)
			{
				char ch = array[i];
				UnicodeCategory uC = CharUnicodeInfo.GetUnicodeCategory(ch);

				switch (uC)
				{
					// reset to first char next
					case UnicodeCategory.SpaceSeparator:
					case UnicodeCategory.OpenPunctuation:
					case UnicodeCategory.ClosePunctuation:
					case UnicodeCategory.ConnectorPunctuation:
					case UnicodeCategory.DashPunctuation:
					case UnicodeCategory.FinalQuotePunctuation:
					case UnicodeCategory.InitialQuotePunctuation:
					case UnicodeCategory.LineSeparator:
					case UnicodeCategory.OtherPunctuation:
					case UnicodeCategory.ParagraphSeparator:
						{
							capitalNext = true;
							continue;
						}
				}

				if (capitalNext)
				{

					if (uC == UnicodeCategory.LowercaseLetter)
					{
						array[i] = char.ToUpperInvariant(ch);
					}
				}
				else if (wC == WordCase.UpperCase)
				{
					if ((uC == UnicodeCategory.UppercaseLetter) || (uC == UnicodeCategory.TitlecaseLetter))
					{
						array[i] = char.ToLowerInvariant(ch);
					}
				}
				// Digits and other non-letters also clear the flag, so "1st" keeps its lowercase
				// s.
				capitalNext = false;
			}
			return new string(array);
		}

		public static string ToSentenceCase(string word)
		{
			if (word.Length == 0)
			{
				return word;
			}

			char[] array = word.ToCharArray();
			bool capitalNext = true;
			bool isFirstChar = true;
			WordCase wC = GetWordCase(word);

			for (int i = 0; i < array.Length; i++)
			{
				char ch = array[i];
				UnicodeCategory uC = CharUnicodeInfo.GetUnicodeCategory(ch);

				switch (uC)
				{
					case UnicodeCategory.SpaceSeparator:
					case UnicodeCategory.OpenPunctuation:
					case UnicodeCategory.ClosePunctuation:
					case UnicodeCategory.ConnectorPunctuation:
					case UnicodeCategory.DashPunctuation:
					case UnicodeCategory.FinalQuotePunctuation:
					case UnicodeCategory.InitialQuotePunctuation:
					case UnicodeCategory.LineSeparator:
					case UnicodeCategory.OtherPunctuation:
					case UnicodeCategory.ParagraphSeparator:
						{
							capitalNext = true;
							continue;
						}
				}

				if (uC == UnicodeCategory.LowercaseLetter)
				{
					// Only the first letter of the whole text is raised. capitalNext is still
					// reset after punctuation, but isFirstChar is not, so later sentences stay
					// lowercase.
					if (capitalNext && isFirstChar)
					{
						array[i] = char.ToUpperInvariant(ch);
					}
					isFirstChar = false;
				}
				else if ((uC == UnicodeCategory.UppercaseLetter) || (uC == UnicodeCategory.TitlecaseLetter) || (uC == UnicodeCategory.OtherLetter))
				{
					// Every letter after the first is lowered, including in acronyms, so "NASA
					// rocks" becomes "Nasa rocks".
					if (!isFirstChar)
					{
						array[i] = char.ToLowerInvariant(ch);
					}
					isFirstChar = false;
				}
				capitalNext = false;
			}
			return new string(array);
		}

		public static bool StringToBool(string value)
		{
			// Text matching is case-insensitive under the current culture. Any other input falls
			// back to an integer parse of the untrimmed value, where non-zero means true. Anything
			// unparseable is false, and null is not guarded.
			switch (value.Trim().ToLower())
			{
				case "yes":
				case "true":
					{
						return true;
					}
				case "no":
				case "false":
					{
						return false;
					}
				default:
					{
						var iVal = 0;

						if (Int32.TryParse(value, out iVal))
						{
							return (iVal != 0);
						}
						break;
					}
			}

			return false;
		}

		public static string BoolToString_English(bool value)
		{
			if (!value)
			{
				return "No";
			}
			return "Yes";
		}

		/// <summary>
		/// Removes the double quotes that begin and end the string (if they exist)
		/// and unsescapes in-string quotations if required.
		/// </summary>
		/// <param name="text">the string to dequote</param>
		/// <param name="unescapeInternalDoubleQuotes">if true, will unescape internal quotes</param>
		/// <returns>The original string if there are no double quotes at the beginning and end of the string.</returns>
		public static string DequoteString(string text, bool unescapeInternalDoubleQuotes = false)
		{
			if (String.IsNullOrEmpty(text))
			{
				return String.Empty;
			}

			// Both ends must be quotes. A single '"' has length 1 and is returned as is, while
			// '""' becomes empty.
			if (text.Length >= 2 && text[0] == DoubleQuote && text[text.Length - 1] == DoubleQuote)
			{
				// The search looks only between the outer quotes, so the outer quotes never pair
				// with an inner one. For example, '"a""b"' becomes 'a"b'.
				if (unescapeInternalDoubleQuotes && (text.IndexOf(EscapedDoubleQuoteStr, 1, text.Length - 2, StringComparison.Ordinal) >= 0))
				{
					return text.Substring(1, text.Length - 2).Replace(EscapedDoubleQuoteStr, DoubleQuoteStr);
				}

				return text.Substring(1, text.Length - 2);
			}

			return text;
		}

		/// <summary>
		/// Takes an input string and concatenates it a specified number of times to itself.
		/// </summary>
		/// <param name="input">The input string to process</param>
		/// <param name="count">The number of times it should be concatenated to itself. Must be greater than zero.</param>
		/// <returns></returns>
		public static string RepeatString(string input, int count)
		{
			// A count of zero or less is rejected before an empty input is checked, so ("", 0)
			// throws rather than returning empty.
			if (count <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(count));
			}

			if (String.IsNullOrEmpty(input))
			{
				return String.Empty;
			}

			if (count == 1)
			{
				return input;
			}

			// input.Length * count is an int product and can overflow for very large inputs.
			var sb = new StringBuilder(input.Length * count);

			for (int i = 0; i < count; ++i)
			{
				sb.Append(input);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Counts how many times the input character appears in the test string. Has no value for null or empty strings.
		/// </summary>
		/// <param name="text">The text to search</param>
		/// <param name="c">The character to look for</param>
		/// <returns>The number of instances of c</returns>
		public static int CountChar(string text, char c)
		{
			if (string.IsNullOrEmpty(text))
			{
				return 0;
			}
			var count = 0;
			for (var index = text.IndexOf(c, 0); index >= 0; index = text.IndexOf(c, index + 1))
			{
				count++;
			}

			return count;
		}

		/// <summary>
		/// Counts how many times any incidence of the specified characters appear in the test string.
		/// Has no value for null or empty strings.
		/// </summary>
		/// <param name="text">The text to search</param>
		/// <param name="chars">The character to look for</param>
		/// <returns>The number of instances of c</returns>
		public static int CountCharAny(string text, char[] chars)
		{
			if (string.IsNullOrEmpty(text))
			{
				return 0;
			}
			var count = 0;
			// chars is not checked for null. Each position counts at most once, even if the same
			// character appears twice in chars.
			for (var index = text.IndexOfAny(chars, 0); index >= 0; index = text.IndexOfAny(chars, index + 1))
			{
				count++;
			}

			return count;
		}
	}
}
