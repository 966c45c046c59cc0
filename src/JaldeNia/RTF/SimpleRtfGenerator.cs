using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;

namespace JaldeNia.RTF
{
	/// <summary>
	/// Class used for generating simple Rich Text Format (RTF) strings with rich text data.
	/// </summary>
	/// <remarks>
	/// Notes: sometimes \fi0 or similar is required before \li1 etc.
	/// See https://en.wikipedia.org/wiki/Rich_Text_Format
	/// </remarks>
	public class SimpleRtfGenerator
	{
		/// <summary />
		public SimpleRtfGenerator()
		{}

		/// <summary />
		public abstract class SimpleRichTextRun
		{
			/// <summary>
			/// Gets the run type.
			/// </summary>
			/// <value>
			/// The type.
			/// </value>
			public abstract SimpleRichTextRunType Type { get; }
		}

		/// <summary />
		public class TextRun : SimpleRichTextRun
		{
			/// <summary>
			/// Gets the run type.
			/// </summary>
			/// <value>
			/// The type.
			/// </value>
			public override SimpleRichTextRunType Type
			{
				get { return SimpleRichTextRunType.Text; }
			}

			/// <summary>
			/// Gets or sets the text.
			/// </summary>
			/// <value>
			/// The text.
			/// </value>
			public string Text
			{
				get; set;
			}

			/// <summary>
			/// Gets or sets a value indicating whether the text is bold.
			/// </summary>
			/// <value>
			///   <c>true</c> if this instance is bold; otherwise, <c>false</c>.
			/// </value>
			public bool Bold
			{
				get; set;
			}

			/// <summary>
			/// Gets or sets a value indicating whether the text is italic.
			/// </summary>
			/// <value>
			///   <c>true</c> if this instance is italic; otherwise, <c>false</c>.
			/// </value>
			public bool Italic
			{
				get; set;
			}

			/// <summary>
			/// Gets or sets a value indicating whether the text is underlined.
			/// </summary>
			/// <value>
			///   <c>true</c> if underlined; otherwise, <c>false</c>.
			/// </value>
			public bool Underlined
			{
				get; set;
			}

			/// <summary>
			/// Gets or sets a value indicating whether the text is struck through.
			/// </summary>
			/// <value>
			///   <c>true</c> if struck through; otherwise, <c>false</c>.
			/// </value>
			public bool Strikethrough
			{
				get; set;
			}

			/// <summary>
			/// Gets or sets a value indicating whether the text is subscripted.
			/// </summary>
			/// <value>
			///   <c>true</c> if subscripted; otherwise, <c>false</c>.
			/// </value>
			public bool Subscript { get; set; }

			/// <summary>
			/// Gets or sets a value indicating whether the text is superscripted.
			/// </summary>
			/// <value>
			///   <c>true</c> if superscripted; otherwise, <c>false</c>.
			/// </value>
			public bool Superscript { get; set; }

			/// <summary>
			/// Gets or sets the size of the text, in points. Specify 0 for the default size.
			/// </summary>
			/// <value>
			/// The text size.
			/// </value>
			public float Size
			{
				get; set;
			}

			/// <summary>
			/// Gets or sets a value indicating whether this text is smallcaps.
			/// </summary>
			/// <value>
			///   <c>true</c> if smallcaps; otherwise, <c>false</c>.
			/// </value>
			public bool SmallCaps
			{
				get; set;
			}

			/// <summary>
			/// Gets or sets a value indicating whether this text is all caps.
			/// </summary>
			/// <value>
			///   <c>true</c> if all caps; otherwise, <c>false</c>.
			/// </value>
			public bool AllCaps
			{
				get; set;
			}

			/// <summary>
			/// Gets or sets the highlight color index, 0-15.
			/// </summary>
			/// <value>
			/// The highlight color index (0-15).
			/// </value>
			public int HighlightColorIndex
			{
				get; set;
			}

			/// <summary>
			/// Gets or sets the font color index, 0-n.
			/// </summary>
			/// <value>
			/// The font color index.
			/// </value>
			public int FontColorIndex
			{
				get; set;
			}
		}

		/// <summary />
		public class LineBreakRun : SimpleRichTextRun
		{
			/// <summary>
			/// Gets the run type.
			/// </summary>
			/// <value>
			/// The type.
			/// </value>
			public override SimpleRichTextRunType Type
			{
				get { return SimpleRichTextRunType.LineBreak; }
			}
		}

		/// <summary />
		public class ParaBreakRun : SimpleRichTextRun
		{
			/// <summary>
			/// Gets the run type.
			/// </summary>
			/// <value>
			/// The type.
			/// </value>
			public override SimpleRichTextRunType Type
			{
				get { return SimpleRichTextRunType.ParaBreak; }
			}
		}

		/// <summary />
		public class FreeformRun : SimpleRichTextRun
		{
			/// <summary />
			public FreeformRun()
			{}

			/// <summary />
			public FreeformRun(string rtf)
			{
				Rtf = rtf;
			}

			/// <summary>
			/// Gets the run type.
			/// </summary>
			/// <value>
			/// The type.
			/// </value>
			public override SimpleRichTextRunType Type
			{
				get { return SimpleRichTextRunType.FreeformRtf; }
			}

			/// <summary>
			/// Gets or sets the freeform RTF.
			/// </summary>
			/// <value>
			/// The RTF code. This RTF code must have spaces before using control characters, */or* if any RTF
			/// control characters follow text, a closing parenthesis is required.
			/// </value>
			public string Rtf { get; set; }
		}

		/// <summary />
		public class BulletListRun : SimpleRichTextRun
		{
			/// <summary>
			/// Never null: it is set in the only constructor, and the other constructor chains to
			/// it.
			/// </summary>
			List<string> _paragraphs;
			float _leftIndent = 0, _firstLineIndent = 0;
			string _font = "Symbol";
			/// <summary>
			/// The default bullet is code 0xB7 (183) in the Symbol font. It is written out as the
			/// RTF hex escape \'B7.
			/// </summary>
			int _bulletSymbol = 0xb7; // hex code for bullet symbol

			/// <summary />
			public BulletListRun()
			{
				_paragraphs = new List<string>();
				// The defaults place the bullet text 36 pt from the margin and pull the first line
				// back by 18 pt. That is 720 and -360 twips once rendered.
				LeftIndent = 36f;
				FirstLineIndent = -18f;
			}

			/// <summary />
			/// <param name="paragraphs">The paragraphs.</param>
			public BulletListRun(List<string> paragraphs) : this()
			{
				if (paragraphs == null)
					throw new ArgumentNullException("paragraphs");

				// The list passed in is copied. Later changes to the caller's list do not reach
				// this run, but changes made through Paragraphs do.
				_paragraphs.AddRange(paragraphs);
			}

			/// <summary>
			/// Gets the run type.
			/// </summary>
			/// <value>
			/// The type.
			/// </value>
			public override SimpleRichTextRunType Type
			{
				get { return SimpleRichTextRunType.BulletList; }
			}

			/// <summary>
			/// Gets the paragraphs in the bullet list. Paragraphs are separated by newlines in the RTF. *No* paragraph
			/// break should be included in the paragraph text.
			/// </summary>
			/// <value>
			/// The paragraphs.
			/// </value>
			public List<string> Paragraphs
			{
				get
				{
					return _paragraphs ?? new List<string>();
				}
			}

			/// <summary>
			/// Gets or sets the left indent, in points. This can be a negative value.
			/// </summary>
			/// <value>
			/// The left indent.
			/// </value>
			public float LeftIndent
			{
				get { return _leftIndent; }
				set
				{
					// The limit is symmetric, so anything from -200 to 200 pt is allowed.
					// Rendered, 200 pt is 4000 twips.
					if (System.Math.Abs(value) > 200f)
						throw new ArgumentOutOfRangeException("value", "The specified value may not be larger than 200 pt.");

					_leftIndent = value;
				}
			}

			/// <summary>
			/// Gets or sets the first line indent, in points. This can be a negative value which means an outdent.
			/// </summary>
			/// <value>
			/// The first line indent.
			/// </value>
			public float FirstLineIndent
			{
				get { return _firstLineIndent; }
				set
				{
					if (System.Math.Abs(value) > 200f)
						throw new ArgumentOutOfRangeException("value", "The specified value may not be larger than 200 pt.");

					_firstLineIndent = value;
				}
			}

			/// <summary>
			/// Gets or sets the bullet font. This must be a Winders symbol font, either:
			/// "Symbol", "Wingdings", "Wingdings 2", "Wingdings 3", or "Webdings".
			/// </summary>
			/// <value>
			/// The bullet font.
			/// </value>
			public string BulletFont
			{
				get { return _font; }
				set
				{
					// The name is trimmed before it is checked and stored. The check ignores case,
					// but the stored name keeps the caller's casing, so font table lookups must
					// also ignore case.
					if (string.IsNullOrWhiteSpace(value)) throw new ArgumentNullException("value");
					var valueTrim = value.Trim();
					switch (valueTrim.ToLowerInvariant())
					{
						case "symbol":
						case "wingdings":
						case "wingdings 2":
						case "wingdings 3":
						case "webdings":
							break;
						default:
							throw new ArgumentOutOfRangeException("value", "The specified symbol font is not supported.");
					}
					_font = valueTrim;
				}
			}

			/// <summary>
			/// Gets or sets the bullet symbol character code (from Windows Character Map in decimal). This must be above 32 and
			/// below 256.
			/// </summary>
			/// <value>
			/// The bullet symbol.
			/// </value>
			public int BulletChar
			{
				get { return _bulletSymbol; }
				set
				{
					// The range 33-255 keeps the code to two hex digits, which is what the \'hh
					// escape written by GetBulletCharHex needs.
					if (value < 33 || value > 255)
						throw new ArgumentOutOfRangeException("value", "Bullet symbol code must be above 32 and below 256.");

					_bulletSymbol = value;
				}
			}

			/// <summary>
			/// Gets the bullet symbol character code in hexadecimal.
			/// </summary> 
			/// <returns></returns>
			public string GetBulletCharHex()
			{
				// X2 pads to at least two uppercase digits, so 183 becomes "B7". The setter limits
				// values to 33-255, so the result is always exactly two digits.
				return _bulletSymbol.ToString("X2"); // convert to hex (uppercase)
			}
		}

		/// <summary>
		/// Simple RTF run type.
		/// </summary>
		public enum SimpleRichTextRunType
		{
			/// <summary>
			/// Text run.
			/// </summary>
			Text,

			/// <summary>
			/// Line break run.
			/// </summary>
			LineBreak,

			/// <summary>
			/// Paragraph break run.
			/// </summary>
			ParaBreak,

			/// <summary>
			/// Run with freeform RTF.
			/// </summary>
			FreeformRtf,

			/// <summary>
			/// Bullet list run.
			/// </summary>
			BulletList
		}

		enum SubSuperscript
		{
			None,
			Subscript,
			Superscript
		}

		enum AllCapsSmallCaps
		{
			None,
			AllCaps,
			SmallCaps
		}

	    private bool _useBulletList;
		Dictionary<string, int> _fontTable;
		List<Color> _colors = new List<Color>();
		List<SimpleRichTextRun> _runs = new List<SimpleRichTextRun>();
		float _fontSize = 10f;
		Color _defaultForeColor = Color.Black;

		/// <summary>
		/// Gets or sets the color of the default fore color, i.e. color 0 in color table.
		/// </summary>
		/// <value>
		/// The color of the default fore.
		/// </value>
		public Color DefaultForeColor
		{
			get { return _defaultForeColor; }
			set { _defaultForeColor = value; }
		}

		/// <summary>
		/// Adds the default color which is always at index 0.
		/// </summary> 
		public void AddDefaultColor()
		{
			// Colour 0 is added only when the table is empty. Calling this after AddColor has no
			// effect, and a later change to DefaultForeColor is not picked up.
			if (_colors.Count == 0) _colors.Add(_defaultForeColor);
		}

		/// <summary>
		/// Adds a color which can be used for text, background, etc.
		/// </summary>
		/// <param name="red">The red value, 0-255.</param>
		/// <param name="green">The green value, 0-255.</param>
		/// <param name="blue">The blue value, 0-255.</param>
		/// <remarks>The index of each added color is one plus the index of
		/// the previous one (starting from 1).</remarks>
		public void AddColor(int red, int green, int blue)
		{
			// The default fore colour takes slot 0 on the first add, so user colours start at
			// index 1.
			if (_colors.Count == 0) _colors.Add(_defaultForeColor);
			_colors.Add(Color.FromArgb(red, green, blue));
		}

		/// <summary>
		/// Adds the a color which can be used for text, background, etc.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <remarks>The index of each added color is one plus the index of
		/// the previous one (starting from 1).</remarks>
		public void AddColor(Color color)
		{
			if (_colors.Count == 0) _colors.Add(_defaultForeColor);
			// The colour is rebuilt from RGB only, so any alpha or named-colour identity is
			// dropped.
			_colors.Add(Color.FromArgb(color.R, color.G, color.B));
		}

		/// <summary>
		/// Adds a line break to the list of runs.
		/// </summary>
		public void AddLineBreak()
		{
			_runs.Add(new LineBreakRun());
		}

		/// <summary>
		/// Adds the given number of line breaks to the list of runs.
		/// </summary>
		/// <param name="count">The total count (range 1-10).</param>
		public void AddLineBreak(int count)
		{
			// A count outside 1-10 is ignored silently rather than clamped.
			if (count < 1 || count > 10)
				return;

			for (int c = 0; c < count; c++)
			{
				_runs.Add(new LineBreakRun());
			}
		}

		/// <summary>
		/// Adds a paragraph break to the list of runs.
		/// </summary>
		public void AddParaBreak()
		{
			_runs.Add(new ParaBreakRun());
		}

		/// <summary>
		/// Adds the given number paragraph breaks to the list of runs.
		/// </summary>
		/// <param name="count">The total count (range 1-10).</param>
		public void AddParaBreak(int count)
		{
			if (count < 1 || count > 10)
				return;

			for (int c = 0; c < count; c++)
			{
				_runs.Add(new ParaBreakRun());
			}
		}

		/// <summary>
		/// Adds freeform RTF code which gets included in the generated RTF string.
		/// </summary>
		/// <param name="rtf">The RTF code which may or not include the proper RTF header.</param>
		/// <remarks>The RTF code an must have spaces before using control characters, */or* if any RTF
		/// control characters follow text, a closing parenthesis is required.</remarks>
		public void AddFreeformRtf(string rtf)
		{
			if(!string.IsNullOrEmpty(rtf))
				_runs.Add(new FreeformRun(rtf));
		}

		/// <summary>
		/// Adds a bullet list to the list of runs. Each paragraph is a  bulleted item.
		/// </summary>
		/// <param name="paragraphs">The list of paragraphs in the bulleted list.</param>
		/// <param name="bulletFont">A Windows symbol font such as Symbol, Wingdings, Wingdings 2, Wingdings 3, or Webdings.  </param>
		/// <param name="bulletCode">The symbol code which typically must be
		/// above 32 and below 255. </param>
		/// <param name="leftIndent">The left indent in points.</param>
		/// <param name="firstLineIndent">The first line indent in points, generally negative.</param>
		/// <returns>The created bullet list run, or null if the list of paragraphs was empty.</returns>
		public BulletListRun AddBulletList(List<string> paragraphs, string bulletFont = "Symbol", int bulletCode = 0xb7,
			float leftIndent = 36f, float firstLineIndent = -18f)
		{
			// paragraphs can't be null or empty
			
			if (paragraphs == null || paragraphs.Count == 0)
				return null;

			// Once set, this flag is never cleared. It controls whether extra fonts are written to
			// the font table.
			_useBulletList = true;
			var item = new BulletListRun(paragraphs);
			// Property setters check each value, so a bad font, code or indent throws only after
			// _useBulletList has been set and before the run is added.
			item.BulletFont = bulletFont; // check for valid font here
			item.BulletChar = bulletCode; // check for valid bullet here
			item.LeftIndent = leftIndent; // check for valid indent value here
			item.FirstLineIndent = firstLineIndent; // check for valid indent value here
			_runs.Add(item);
			return item;
		}

		/// <summary>
		/// Adds a text run to the list of runs. The color indexes are from 0-15 indicating the RGB colors available
		/// for highlighting text. This version of the method autocalculates a size of 0 which matches the font size.
		/// </summary>
		/// <param name="text">The string to be inserted.</param>
		/// <param name="bold">if set to <c>true</c> the text should be bold.</param>
		/// <param name="italic">if set to <c>true</c> the text should be italic.</param>
		/// <param name="underlined">if set to <c>true</c> the text should be underlined.</param>
		/// <param name="fontColorIndex">The font color index.</param>
		/// <param name="highlightColorIndex">Index of the highlight color.</param>
		/// <returns>The added text run.</returns>
		/// <remarks>The tested text is not XML encoded by this function.</remarks>
		public TextRun AddRun(string text, bool bold, bool italic, bool underlined,
			int fontColorIndex = 0,
			int highlightColorIndex = 0)
		{
			if (text == null)
				throw new ArgumentNullException("text");

			// 0 = color 0 (default fore color)
			// < 0 = default color, no change
			if (fontColorIndex <= 0)
				fontColorIndex = 1;
			else
				fontColorIndex++;

			// 0 = no highlight, 1 = black highlight, 2 = blue highlight, etc.
			if (highlightColorIndex <= 0)
				highlightColorIndex = 0;
			else
				highlightColorIndex++;

			TextRun run = new TextRun
			{
				Text = text,
				Bold = bold,
				Italic = italic,
				Underlined = underlined,
				FontColorIndex = fontColorIndex,
				HighlightColorIndex = highlightColorIndex,
				Size = 0f
			};
			_runs.Add(run);
			return run;
		}

		/// <summary>
		/// Adds a templated text run to the list of runs. The templated text is inserted into the main text in the
		/// style {0}, {1}, etc., where n is the element in the array. For example, if the text insertion string is
		/// "This is a {0} run.", and the first element of "variableText" is "test", then the main text will become
		/// "This is a test run.".
		/// </summary>
		/// <param name="text">The string to be inserted.</param>
		/// <param name="bold">if set to <c>true</c> the text should be bold.</param>
		/// <param name="italic">if set to <c>true</c> the text should be italic.</param>
		/// <param name="underlined">if set to <c>true</c> the text should be underlined.</param>
		/// <param name="fontColorIndex">The font color index.</param>
		/// <param name="highlightColorIndex">Index of the highlight color.</param>
		/// <param name="variableText">The variable text strings.</param>
		/// <param name="variableBold">An array of bold settings: true if the text should be bold.</param>
		/// <param name="variableItalic">An array of italic settings: true if the text should be italic.</param>
		/// <param name="variableUnderlined">An array of underline settings: true if the text should be underlined.</param>
		/// <param name="variableFontColorIndex">An array of text font colors.</param>
		/// <param name="variableHighlightColorIndex">An array of background highlight colors.</param>
		/// <remarks>The tested text is not XML encoded by this function.</remarks>
		public void AddTemplatedTextRun(string text,
			bool bold, bool italic, bool underlined, int fontColorIndex, int highlightColorIndex,
			string[] variableText,
			bool[] variableBold, bool[] variableItalic, bool[] variableUnderlined,
			int[] variableFontColorIndex, int[] variableHighlightColorIndex)
		{
			if (text == null)
				throw new ArgumentNullException("text");

			// First, test the sizes of the variable arrays
			if (variableText != null)
			{
				// Every per-variable array must be non-null and the same length as variableText. A
				// null variableText skips these checks and drops every placeholder from the
				// output.
				int len = variableText.Length;
				if(variableBold == null || variableBold.Length != len)
					throw new ArgumentOutOfRangeException("variableBold", "Incorrect size");
				if(variableItalic == null || variableItalic.Length != len)
					throw new ArgumentOutOfRangeException("variableItalic", "Incorrect size");
				if(variableUnderlined == null || variableUnderlined.Length != len)
					throw new ArgumentOutOfRangeException("variableUnderlined", "Incorrect size");
				if(variableFontColorIndex == null || variableFontColorIndex.Length != len)
					throw new ArgumentOutOfRangeException("variableFontColorIndex", "Incorrect size");
				if(variableHighlightColorIndex == null || variableHighlightColorIndex.Length != len)
					throw new ArgumentOutOfRangeException("variableHighlightColorIndex", "Incorrect size");
			}

			// Empty text still adds a run. Unlike AddRun, its colour indexes are stored without
			// the +1 shift.
			if (text == string.Empty)
			{
				_runs.Add(new TextRun
					{
						Text = text,
						Bold = bold,
						Italic = italic,
						Underlined = underlined,
						FontColorIndex = fontColorIndex,
						HighlightColorIndex = highlightColorIndex,
						Size = 0f
					});
				return;
			}

			// Only placeholders of the form {n} with digits match. Example: "a {0} b" gives runs
			// "a ", variableText[0], " b".
			Regex templateRegex = new Regex(@"{\d+}"); // extract variable substitution codes
			int index = 0;
			for (Match m = templateRegex.Match(text); m.Success; m = m.NextMatch())
			{
				if (m.Index > index)
					AddRun(text.Substring(index, m.Index - index), bold, italic, underlined, fontColorIndex, highlightColorIndex); 

				// A placeholder whose number is out of range is removed from the text without any
				// replacement.
				if (variableText != null && variableText.Length > 0)
				{
					// A digit string too long for Int32 makes Parse throw OverflowException.
					var number = Int32.Parse(m.Value.Substring(1, m.Value.Length-2), NumberStyles.Integer);
					if (number >= 0 && variableText.Length > number)
					{
						AddRun(variableText[number], variableBold[number], variableItalic[number],
							variableUnderlined[number], variableFontColorIndex[number], variableHighlightColorIndex[number]);
					}
				}
				index = m.Index + m.Length;
			}
			if (index < text.Length)
				AddRun(text.Substring(index), bold, italic, underlined,
					fontColorIndex, highlightColorIndex);
		}

		/// <summary>
		/// Adds a multiline text run to the list of runs. The color indexes are from 0-15 indicating the RGB colors available
		/// for highlighting text.
		/// </summary>
		/// <param name="text">The string to be inserted.</param>
		/// <param name="bold">if set to <c>true</c> the text should be bold.</param>
		/// <param name="italic">if set to <c>true</c> the text should be italic.</param>
		/// <param name="underlined">if set to <c>true</c> the text should be underlined.</param>
		/// <param name="fontColorIndex">The font color index.</param>
		/// <param name="highlightColorIndex">Index of the highlight color.</param>
		/// <remarks>Each line is added as its own run, separated by line breaks. The tested text
		/// is not XML encoded by this function.</remarks>
		public void AddMultiLineRun(string text, bool bold, bool italic, bool underlined,
			int fontColorIndex = 0, int highlightColorIndex = 0)
		{
			if (text == null)
				throw new ArgumentNullException("text");

			// This regular expression pattern matches any newline character, and splits each line into
			// its own run.
			// \u000D = carriage return (CR, '\r')
			// \u000A = linefeed (LF, '\n')
			string[] strippedStrings = Regex.Split(text, @"(?:\u000D\u000A?|\u000A)");
			if (strippedStrings.Length == 1)
			{
				// Add the text normally, there is no line breaking
				AddRun(text, bold, italic, underlined, fontColorIndex, highlightColorIndex);
				return;
			}

			for (int c = 0; c < strippedStrings.Length; c++)
			{
				if (c > 0)
					AddLineBreak();

				AddRun(strippedStrings[c], bold, italic, underlined,
					fontColorIndex, highlightColorIndex);
			}
		}

		/// <summary>
		/// Adds an already-preprepared run.
		/// </summary>
		/// <param name="run">The run.</param>
		public void AddRun(SimpleRichTextRun run)
		{
			if(run == null)
				throw new ArgumentNullException("run");

			// A bullet list needs its bullet font in the font table, as with AddBulletList.
			if(run.Type == SimpleRichTextRunType.BulletList)
				_useBulletList = true;
			_runs.Add(run);
		}

		/// <summary>
		/// Gets or sets the font name.
		/// </summary>
		/// <value>
		/// The name of the font.
		/// </value>
		public string FontName { get; set; }

		/// <summary>
		/// Gets or sets the size of the text in points.
		/// </summary>
		/// <value>
		/// The size of the text.
		/// </value>
		public float FontSize
		{
			get { return _fontSize; }
			set
			{
				// make sure at least 1pt
				if (value < 1f)
					value = 1f;
				_fontSize = value;
			}
		}

		/// <summary>
		/// Renders the RTF.
		/// </summary>
		/// <returns>An RTF string representing the RTF contents.</returns>
		public string GetRtf()
		{
			string tempStr = @"{\rtf1 ";
			// GetFontTableRtf rebuilds _fontTable. It has to run before GetSimpleRichTextRunRtf,
			// which looks up bullet font indexes in that table.
			tempStr += GetFontTableRtf() + Environment.NewLine;

			if (_colors.Count > 0)
			{
				string colorStr = string.Empty;
				foreach (Color color in _colors)
				{
					colorStr += string.Format(@"\red{0}\green{1}\blue{2};", color.R, color.G, color.B);
				}

				// The empty entry after \colortbl is RTF's "auto" colour at index 0. That is why
				// stored colour i is referenced as \cf(i+1).
				tempStr += @"{\colortbl;" + colorStr + "}" + Environment.NewLine;
			}

			// \fs takes half-points. A 10 pt default is written as \fs20.
			tempStr += @"\fs" + GetFontSize().ToString() + Environment.NewLine;

			tempStr += @"\f0";
			tempStr += GetSimpleRichTextRunRtf(_runs);

			tempStr += @"}";
			return tempStr;
		}

		private string GetFontTableRtf()
		{
			string primaryFontName = string.IsNullOrEmpty(FontName) ? "Arial" : FontName;
			// Lookups ignore case, so bullet fonts that differ only in case share one entry. A
			// bullet font equal to the primary font resolves to \f0.
			_fontTable = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			_fontTable.Add(primaryFontName, 0);

			// determine additional fonts we need
			int fontIndex = 0;
			foreach (var item in _runs)
			{
				switch (item.Type)
				{
					case SimpleRichTextRunType.BulletList:
						var bulletItem = item as BulletListRun;
						if (bulletItem != null && bulletItem.Paragraphs.Count > 0)
						{
							// add Symbol and Wingdings fonts unless already added
							if (!_fontTable.ContainsKey(bulletItem.BulletFont))
								_fontTable.Add(bulletItem.BulletFont, ++fontIndex);
						}
						break;

					default:
						// we have nothing to do for other runs
						break;
				}
			}

			string fonttbl = @"{\fonttbl ";
			fonttbl += string.Format(@"{{\f0 {0};}}", primaryFontName);
			// Entries other than the primary font are written only once a bullet list was added.
			if (_useBulletList)
			{
				foreach (var font in _fontTable)
				{
                    if (!String.Equals(font.Key, primaryFontName, StringComparison.OrdinalIgnoreCase))
                    {
                    fonttbl += @"{\f" + font.Value + " " + font.Key + ";}";
                    }
				}
			}
			fonttbl += @"}";

			return fonttbl;
		}

		private int GetFontTableIndex(string fontName)
		{
			int index;
            if (_fontTable != null && _fontTable.TryGetValue(fontName, out index))
                return index;
			
			// if we didn't find the font in the source encoding font table,
			// then return the default font index
			return 0;
		}

		private int GetSizeInTwips(float points)
		{
			// There are 20 twips per point. Convert.ToInt32 rounds to the nearest value, with ties
			// going to even: -18 pt becomes -360.
			return Convert.ToInt32(points * 20f);
		}

	    private SubSuperscript GetSubSuperscript(bool subscript, bool superscript)
		{
			// When both are set, subscript wins over superscript.
			if(subscript)
				return SubSuperscript.Subscript;

			if(superscript)
				return SubSuperscript.Superscript;

			return SubSuperscript.None;
		}

		private AllCapsSmallCaps GetAllCapsSmallCaps(bool allCaps, bool smallCaps)
		{
			// When both are set, AllCaps wins over SmallCaps.
			if (allCaps)
				return AllCapsSmallCaps.AllCaps;

			if(smallCaps)
				return AllCapsSmallCaps.SmallCaps;

			return AllCapsSmallCaps.None;
		}

		private string GetSimpleRichTextRunRtf(List<SimpleRichTextRun> runs)
		{
			if (runs == null)
				throw new ArgumentNullException("runs");

			// current flags:
			bool bold = false;
			bool italic = false;
			bool underlined = false;
			bool strikethrough = false;
			SubSuperscript subSuper = SubSuperscript.None;
			int currentHighlightIndex = 0;
			int currentFontColorIndex = 0;
			int defaultSize = GetFontSize();
			int currentSize = defaultSize;
			int currentIndex = 0;
			// This is a value outside the enum, so the first run is never taken as following a
			// bullet list or a paragraph break.
			SimpleRichTextRunType lastType = (SimpleRichTextRunType)int.MaxValue;

			StringBuilder tempStr = new StringBuilder();
			foreach (var item in runs)
			{
				bool flagsChanged = false;

				// reset the paragraph after a bullet list run
				if (lastType == SimpleRichTextRunType.BulletList)
				{
					// A bullet list leaves paragraph formatting (\pn, \fi, \li) in effect. \pard
					// resets it before the next run.
					tempStr.Append(@"\pard\f0");
					tempStr.AppendLine();
				}

				switch (item.Type)
				{
					case SimpleRichTextRunType.Text:
						// Only TextRun reports Type Text, so this cast cannot give null for the
						// shown run types.
						var textItem = item as TextRun;
						if (textItem.Bold != bold)
						{
							tempStr.Append(textItem.Bold ? @"\b" : @"\b0");
							flagsChanged = true;
							bold = textItem.Bold;
						}

						if (textItem.Italic != italic)
						{
							tempStr.Append(textItem.Italic ? @"\i" : @"\i0");
							flagsChanged = true;
							italic = textItem.Italic;
						}

						if (textItem.Underlined != underlined)
						{
							tempStr.Append(textItem.Underlined ? @"\ul" : @"\ulnone");
							flagsChanged = true;
							underlined = textItem.Underlined;
						}

						if (textItem.Strikethrough != strikethrough)
						{
							tempStr.Append(textItem.Strikethrough ? @"\strike" : @"\strike0");
							flagsChanged = true;
							strikethrough = textItem.Strikethrough;
						}

						var newSubSuper = GetSubSuperscript(textItem.Subscript, textItem.Superscript);
						if (newSubSuper != subSuper)
						{
							tempStr.Append(newSubSuper == SubSuperscript.Subscript ? @"\sub" :
								newSubSuper == SubSuperscript.Superscript ? @"\super" : @"\nosupersub");
							flagsChanged = true;
							subSuper = newSubSuper;
						}

						// add the font color and highlight color tags only if they've changed
						if (textItem.FontColorIndex != currentFontColorIndex &&
							 textItem.FontColorIndex >= 0)
						{
							tempStr.Append("\\cf" + textItem.FontColorIndex.ToString());
							flagsChanged = true;
							currentFontColorIndex = textItem.FontColorIndex;
						}
						if (textItem.HighlightColorIndex != currentHighlightIndex &&
							textItem.HighlightColorIndex >= 0)
						{
							tempStr.Append("\\highlight" + textItem.HighlightColorIndex.ToString());
							flagsChanged = true;
							currentHighlightIndex = textItem.HighlightColorIndex;
						}

						
						int newSize;
						// A size of 0 means the generator's default size. Any other value is
						// converted to half-points and floored: 10.3 pt becomes 20.
						if (JaldeNia.Math.MathHelpers.FloatEqual(textItem.Size, 0f))
							newSize = defaultSize;
						else
							newSize = GetFontSize(textItem.Size);

						if (textItem.SmallCaps)
						{
							// Small caps is simulated by uppercasing the text at 90 % size,
							// floored and never below 1. Example: \fs20 becomes \fs18.
							newSize = (int)System.Math.Floor(newSize*0.9); // 90% of the specified size in smallcaps
							if (newSize == 0)
								newSize = 1;
						}

						if (newSize != currentSize)
						{
							tempStr.Append("\\fs" + newSize.ToString());
							flagsChanged = true;
							currentSize = newSize;
						}

						// A space ends the preceding control word so it is not merged with the
						// text. The first run always gets one, because GetRtf writes \f0 directly
						// before it.
						if (flagsChanged || currentIndex == 0) // check if any attribute of this text run changed (bold, italic, underline)
							tempStr.Append(" "); // if attributes changed, add needed space

						string returnString;
						if (textItem.AllCaps || textItem.SmallCaps)
							returnString = textItem.Text.ToUpperInvariant();
						else
							returnString = textItem.Text;

						// Text is written straight after the space or the previous text. If a run
						// changes no attribute, its text joins the previous run's text with
						// nothing in between.
						tempStr.Append(GetRtfUnicodeEscapedString(returnString));
						break;

					case SimpleRichTextRunType.LineBreak:
						// Add the line break tag
						tempStr.AppendLine();

						// IMPORTANT: linebreak must come before \line!
						tempStr.Append(@"\line");
						tempStr.AppendLine();
						break;

					case SimpleRichTextRunType.ParaBreak:
						//Add the paragraph break tag
						tempStr.AppendLine();
						tempStr.Append(@"\par");
						tempStr.AppendLine();
						break;

					case SimpleRichTextRunType.FreeformRtf:
						var freeformItem = item as FreeformRun;
						if (freeformItem != null)
						{
							if (!string.IsNullOrEmpty(freeformItem.Rtf))
							{
								tempStr.AppendLine();
								// The freeform RTF is inserted as given, with no escaping and no
								// change to the tracked formatting state.
								tempStr.Append(freeformItem.Rtf);
								tempStr.AppendLine();
							}
						}
						break;

					case SimpleRichTextRunType.BulletList:
						// close currently open tags
						if (bold)
						{
							tempStr.Append(@"\b0");
							bold = false;
						}
						if (italic)
						{
							tempStr.Append(@"\i0");
							italic = false;
						}
						if (underlined)
						{
							tempStr.Append(@"\ulnone");
							underlined = false;
						}
						if (strikethrough)
						{
							tempStr.Append(@"\strike0");
							strikethrough = false;
						}
						if(subSuper != SubSuperscript.None)
						{
							tempStr.Append(@"\nosupersub");
							subSuper = SubSuperscript.None;
						}
						// \cf0 selects the auto entry rather than colour 0 (shown as \cf1), so
						// colour state after a list differs from the state before it.
						if (currentFontColorIndex > 0)
						{
							tempStr.Append(@"\cf0");
							currentFontColorIndex = 0;
						}
						if (currentHighlightIndex > 0)
						{
							tempStr.Append(@"\highlight0");
							currentHighlightIndex = 0;
						}
						if (currentSize != defaultSize)
						{
							tempStr.Append(@"\fs" + defaultSize.ToString());
							currentSize = defaultSize;
						}
						
						// Then build a bullet list
						var bulletItem = item as BulletListRun;
						if (bulletItem != null && bulletItem.Paragraphs.Count > 0)
						{
							switch (lastType)
							{
								// A paragraph break or an earlier list already ended the
								// paragraph. Adding another \par here would leave an empty line.
								case SimpleRichTextRunType.ParaBreak:
								case SimpleRichTextRunType.BulletList:
									// do nothing
									break;

								default:
									// insert a paragraph break
									tempStr.AppendLine();
									tempStr.Append(@"\par");
									tempStr.AppendLine();
									break;
							}

							tempStr.Append(@"\pard\f0"); // reset paragraph and default font 0
							tempStr.AppendLine();

							// select the appropriate font for the bullet
							int fontIndex = GetFontTableIndex(bulletItem.BulletFont);

							// define bullets and their indents below
							// specify the outline level of the pn below, using nn character variable here
							// the indent of the bullet is 0
							// \pntext then gets used for the first bulleted line of text
							// \tab tags specifies where the tab after the bullet goes
							//     and where the text after it goes
							tempStr.AppendFormat(@"{{\*\pn\pnlvlblt\pnf{0}\pnindent0{{\pntxtb\'{1}}}}}",
								fontIndex, bulletItem.GetBulletCharHex()); // symbol font, \'b7 for bullet
							tempStr.AppendLine();

							bool first = true;
							foreach (var bulletLine in bulletItem.Paragraphs)
							{
								if (first)
								{
									// The indents are written once, on the first item. They carry
									// over to later items because \par does not reset paragraph
									// formatting. A value of 0 is skipped, which leaves any
									// earlier indent in place.
									if (!JaldeNia.Math.MathHelpers.FloatEqual(bulletItem.FirstLineIndent, 0f))
										tempStr.AppendFormat(@"\fi{0}", GetSizeInTwips(bulletItem.FirstLineIndent));
									if (!JaldeNia.Math.MathHelpers.FloatEqual(bulletItem.LeftIndent, 0f))
										tempStr.AppendFormat(@"\li{0}", GetSizeInTwips(bulletItem.LeftIndent));
								}

								first = false;

								// add the bulleted line
								tempStr.AppendFormat(@"{{\pntext\f{0}\'{1}\tab}}",
									fontIndex, bulletItem.GetBulletCharHex()); // \'b7 for bullet

								tempStr.Append(GetRtfUnicodeEscapedString(bulletLine));
								// Add the paragraph break tag after each bullet point
								tempStr.Append(@"\par");
								tempStr.AppendLine();
							}
						}
						break;
				}

				lastType = item.Type;
				currentIndex++;
			}

			// close down any outstanding tags
			if (bold)
			{
				tempStr.Append(@"\b0");
			}
			if (italic)
			{
				tempStr.Append(@"\i0");
			}
			if (underlined)
			{
				tempStr.Append(@"\ulnone");
			}
			if (strikethrough)
			{
				tempStr.Append(@"\strike0");
			}
			if(subSuper != SubSuperscript.None)
			{
				tempStr.Append(@"\nosupersub");
			}
			if (currentFontColorIndex > 0)
			{
				tempStr.Append(@"\cf0");
			}
			if (currentHighlightIndex > 0)
			{
				tempStr.Append(@"\highlight0");
			}
			if (currentSize != defaultSize)
			{
				tempStr.Append(@"\fs" + defaultSize.ToString());
			}

			return tempStr.ToString();
		}

		// Escaping the RTF control characters '\', '{', '}'
		private static string GetRtfUnicodeEscapedString(string text)
		{
			if (string.IsNullOrEmpty(text))
				return string.Empty;

			StringBuilder encodedString = new StringBuilder();

			foreach (char c in text)
			{
				switch (c)
				{
					case '\\':
					case '{':
					case '}':
						encodedString.Append("\\" + c);
						break;

					default:
						if (c <= 0x7f)
							encodedString.Append(c);
						else
							encodedString.Append("\\u" + Convert.ToUInt32(c).ToString() + "?");
						break;
				}
			}

			return encodedString.ToString();
		}

		private int GetFontSize()
		{
			return GetFontSize(_fontSize);
		}

		private int GetFontSize(float size)
		{
			// Returns half-points, floored: 10.5 pt becomes 21 and 10.7 pt also becomes 21.
			return (int)System.Math.Floor(size * 2f);
		}
	}
}
