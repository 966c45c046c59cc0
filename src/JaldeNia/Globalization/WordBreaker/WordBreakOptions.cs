using System;

namespace JaldeNia.Globalization.WordBreaker
{
    /// <summary>
    /// Adjustments to the Unicode word rules; 0 applies none of them.
    /// </summary>
    [Flags]
    public enum WordBreakOptions
    {
        None = 0,
        UseFuzzySymbols = 1,
        SpaceIsThousandSeparator = 2,
        ApostropheIsIWB = 4,
        HyphenMinusIsIWB = 8,
        ColonIsIWB = 16,
    }
}
