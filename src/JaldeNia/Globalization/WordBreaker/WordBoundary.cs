namespace JaldeNia.Globalization.WordBreaker {
    /// <summary>
    /// Index values of important word boundaries, correlated with an array of segments.
    /// </summary>
    public enum WordBoundary {
        /// <summary>
        /// There is no boundary here.
        /// </summary>
        None,
        /// <summary>
        /// A segment containing this boundary is the start of a word.
        /// </summary>
        MainInitial,
        /// <summary>
        /// A segment containing this boundary is the end of a word.
        /// </summary>
        MainFinal,
        /// <summary>
        /// A segment containing this boundary is in the middle of a word.
        /// </summary>
        MainOther,
        /// <summary>
        /// This is the start of a segment comprising of characters which 
        /// are not letters or digits.
        /// </summary>
        InterwordInitial,
        /// <summary>
        /// This is the end of a segment comprising of characters which 
        /// are not letters or digits.
        /// </summary>
        InterwordFinal,
    }
}
