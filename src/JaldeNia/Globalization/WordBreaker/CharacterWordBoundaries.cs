namespace JaldeNia.Globalization.WordBreaker
{
    /// <summary>
    /// Character word boundary details.
    /// </summary>
    public struct CharacterWordBoundaries
    {
        /// <summary>
        /// Word boundary before this "character" (a character, or multiple codepoints).
        /// </summary>
        public WordBoundary WordBoundaryBefore
        {
            get;
            set;
        }

        /// <summary>
        /// Word boundary after this "character" (a character, or multiple codepoints).
        /// </summary>
        public WordBoundary WordBoundaryAfter
        {
            get;
            set;
        }
    }
}
