/*
 * Maps a two-letter Unicode general-category abbreviation to its UnicodeCategory value with a
 * single switch. Text that matches none of the listed codes, including null or an empty string,
 * keeps the default and comes back as PrivateUse. That is the same result as "Co", so a caller
 * cannot tell an unknown code from a real private-use one.
 */
using System;
using System.Globalization;

namespace JaldeNia.Globalization;

/// <summary>
/// Utilities for working with globalized text
/// </summary>
public static class GlobalizationHelpers
{
    /// <summary>
    /// Convert the abbreviations which can be returned by <see cref="System.Globalization.UnicodeCategory.ToString" /> into an actual
    /// <see cref="System.Globalization.UnicodeCategory" />
    /// </summary>
    public static UnicodeCategory StringToUnicodeCategory(string text)
    {
        // This is the fallback for unmatched input. For example, "Xx" or "lu" returns PrivateUse.
        var myCategory = UnicodeCategory.PrivateUse;

        // Matching is exact and case-sensitive, so only the listed casing works. A null string
        // matches no case rather than throwing.
        switch (text)
        {
            // In each code, the first letter is the Unicode major class and the second picks the
            // subclass. For example, "Lt" is letter, titlecase.
            case "Lt": myCategory = UnicodeCategory.TitlecaseLetter; break;
            case "Lu": myCategory = UnicodeCategory.UppercaseLetter; break;
            case "Ll": myCategory = UnicodeCategory.LowercaseLetter; break;
            case "Nl": myCategory = UnicodeCategory.LetterNumber; break;
            case "Lm": myCategory = UnicodeCategory.ModifierLetter; break;
            case "Lo": myCategory = UnicodeCategory.OtherLetter; break;
            case "Pd": myCategory = UnicodeCategory.DashPunctuation; break;
            case "Pi": myCategory = UnicodeCategory.InitialQuotePunctuation; break;
            case "Pf": myCategory = UnicodeCategory.FinalQuotePunctuation; break;
            case "Ps": myCategory = UnicodeCategory.OpenPunctuation; break;
            case "Pe": myCategory = UnicodeCategory.ClosePunctuation; break;
            case "Pc": myCategory = UnicodeCategory.ConnectorPunctuation; break;
            case "Po": myCategory = UnicodeCategory.OtherPunctuation; break;
            case "Cc": myCategory = UnicodeCategory.Control; break;
            case "Sc": myCategory = UnicodeCategory.CurrencySymbol; break;
            case "Nd": myCategory = UnicodeCategory.DecimalDigitNumber; break;
            case "Me": myCategory = UnicodeCategory.EnclosingMark; break;
            case "Cf": myCategory = UnicodeCategory.Format; break;
            case "Zl": myCategory = UnicodeCategory.LineSeparator; break;
            case "Sm": myCategory = UnicodeCategory.MathSymbol; break;
            case "Sk": myCategory = UnicodeCategory.ModifierSymbol; break;
            case "Mn": myCategory = UnicodeCategory.NonSpacingMark; break;
            case "Cn": myCategory = UnicodeCategory.OtherNotAssigned; break;
            case "No": myCategory = UnicodeCategory.OtherNumber; break;
            case "So": myCategory = UnicodeCategory.OtherSymbol; break;
            case "Zp": myCategory = UnicodeCategory.ParagraphSeparator; break;
            case "Co": myCategory = UnicodeCategory.PrivateUse; break;
            case "Zs": myCategory = UnicodeCategory.SpaceSeparator; break;
            case "Mc": myCategory = UnicodeCategory.SpacingCombiningMark; break;
            case "Cs": myCategory = UnicodeCategory.Surrogate; break;
        }

        // Exactly one case or the default has set the value by this point.
        return myCategory;
    }
}
