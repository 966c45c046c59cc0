using System;
using System.Windows.Forms;
using System.Drawing;

namespace JaldeNia.RTF
{
	/// <summary>
	/// Class containing useful RTF helper methods.
	/// </summary>
	public static class RichTextHelpers
	{
		/// <summary>
		/// Generates the morphology in RTF, i.e. with fixed part +
		/// variable part + frozen part.
		/// </summary>
		/// <param name="fixedPart">The fixed part text.</param>
		/// <param name="variablePart">The variable part text.</param>
		/// <param name="frozenPart">The frozen part text.</param>
		/// <param name="isFixed">if set to <c>true</c>, don't show underlining
		/// for the variable portion.</param>
		/// <param name="fontName">Name of the font (not used; Arial is always used).</param>
		/// <param name="fontSize">Size of the font in points.</param>
		/// <param name="defaultForeColor">Color of the default fore.</param>
		/// <returns>An RTF string of the rendered morphology.</returns>
		/// <remarks>This method always sets the first two colors in the color table to red
		/// and yellow.</remarks>
		public static string GenerateMorphologyRtf(
			string fixedPart, string variablePart, string frozenPart,
			bool isFixed, string fontName, float fontSize, Color defaultForeColor)
		{
			// No output is produced without a fixed part, even if the other parts are present.
			if (fixedPart == null || fixedPart.Length == 0)
				return string.Empty;

			// If the string is "fixed," don't show the variable placeholder
			if (!isFixed)
			{
				// if no variable part specified, provide a default
				if (string.IsNullOrEmpty(variablePart))
					variablePart = "_";
			}
			else
				variablePart = "";

			SimpleRtfGenerator rtf = new SimpleRtfGenerator();
			// The fontName argument is ignored, and Arial is always used.
			rtf.FontName = "Arial";
			rtf.FontSize = fontSize;
			rtf.DefaultForeColor = defaultForeColor;
			// These become stored colours 1 and 2, after the default fore colour at 0.
			rtf.AddColor(255,0,0); // red for clvariable text in case highlighting fails
			rtf.AddColor(255, 255, 0); // yellow background for the variable text

			rtf.AddRun(fixedPart, false, false, false);
			if (!string.IsNullOrEmpty(variablePart))
				rtf.AddRun(variablePart, true, false, true, 1, 2); // red font, yellow background
			if (!string.IsNullOrEmpty(frozenPart))
				rtf.AddRun(frozenPart, false, false, false);
			return rtf.GetRtf();
		}

		/// <summary>
		/// Superscripts the selected text in a rich text box.
		/// </summary>
		/// <param name="richTextbox">The rich textbox.</param>
		public static void SuperscriptSelection(this RichTextBox richTextbox)
		{
			if (richTextbox == null)
				throw new ArgumentNullException("richTextbox");

			float currentFontSize = richTextbox.Font.Size;

			// make em smaller
			Font editFont = new Font(richTextbox.Font.FontFamily, currentFontSize * .75f);

			// make superscripted
			int charOffset = (int)(currentFontSize * .5);

			// update the controls
			richTextbox.SelectionCharOffset = charOffset;
			richTextbox.SelectionFont = editFont;
		}

		/// <summary>
		/// Subscripts the selected text in a rich text box.
		/// </summary>
		/// <param name="richTextbox">The rich textbox.</param>
		public static void SubscriptSelection(this RichTextBox richTextbox)
		{
			if (richTextbox == null)
				throw new ArgumentNullException("richTextbox");

			float currentFontSize = richTextbox.Font.Size;

			// make em smaller
			Font editFont = new Font(richTextbox.Font.FontFamily, currentFontSize * .75f);

			// make subscripted
			int charOffset = (int)(currentFontSize * .5);

			// update the controls
			richTextbox.SelectionCharOffset = -charOffset;
			richTextbox.SelectionFont = editFont;
		}
	}
}
