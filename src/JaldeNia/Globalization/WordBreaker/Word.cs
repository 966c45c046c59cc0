namespace JaldeNia.Globalization.WordBreaker
{
    /// <summary>Represent a single word of a word breaking result.</summary>
    public struct Word
    {
        /// <summary>
        /// Text of the word
        /// </summary>
        public string Text;

        /// <summary>
        /// Indicate whether this word is a run of "filler" characters between or around main words.
        /// </summary>
        public bool IsFiller;

        /// <summary>
        /// Start index of this word in the source text.
        /// </summary>
        public int Start;

        /// <summary>
        /// End index (inclusive) of this word in the source text.
        /// </summary>
        public int End;

        /// <summary>
        /// Constructor for a word with given <see cref="Text"/>, <see cref="IsFiller"/>, <see cref="Start"/>, and <see cref="End"/>.
        /// </summary>
        /// <param name="text">Text of the Word</param>
        /// <param name="isFiller">Indicate whether this word is a run of "filler" characters.</param>
        /// <param name="start">Start index of this word in the source text</param>
        /// <param name="end">End index (inclusive) of this word in the source text</param>
        public Word(string text, bool isFiller, int start, int end)
        {
            Text = text;
            IsFiller = isFiller;
            Start = start;
            End = end;
        }
    }
}
