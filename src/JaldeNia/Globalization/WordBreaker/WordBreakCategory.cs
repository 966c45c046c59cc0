namespace JaldeNia.Globalization.WordBreaker
{
    /// <summary>
    /// The Unicode Word_Break property values; the table holds one per UTF-16 code unit.
    /// </summary>
    public enum WordBreakCategory : byte
    {
        None,
        CarriageReturn,
        LineFeed,
        Newline,
        Extend,
        Format,
        Katakana,
        Hebrew_Letter,
        Letter,
        Single_Quote,
        Double_Quote,
        MidNumLet,
        MidLetter,
        MidNum,
        Numeric,
        ExtendNumLet,
        Regional_Indicator,
        Other,
    }
}
