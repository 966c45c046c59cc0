using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace JaldeNia.Globalization.WordBreaker
{
    /// <summary>
    /// Word breaking results.
    /// </summary>
    /// <remarks>
    /// Typically the result will be treated as an array of <see cref="Globalization.WordBreaker.Word"/> structures,
    /// but if needs be, you can get the character word boundaries as an array of <see cref="Globalization.WordBreaker.CharacterWordBoundaries"/> structures.
    /// </remarks>
    public class WordBreakingResult : IEnumerable<Word>
    {
        private CharacterWordBoundaries[] _characterWordBoundaries = new CharacterWordBoundaries[0];
        private int _charCount;
        private string _text;

        public WordBreakingResult()
        {
        }

        /// <summary>
        /// Text.
        /// </summary>
        public string Text
        {
            get => _text;
            internal set
            {
                _text = value;
                // The length is cached so GetEnumerator can check that Text and the boundary array
                // still agree.
                _charCount = value.Length;
            }
        }

        /// <summary>
        /// Word boundaries as per the original text.
        /// </summary>
        public CharacterWordBoundaries[] CharacterWordBoundaries
        {
            get => _characterWordBoundaries;
            internal set => _characterWordBoundaries = value;
        }

        /// <summary>
        /// Word count: the number of characters whose boundary after is <see cref="WordBoundary.MainFinal"/>.
        /// </summary>
        public int WordCount
        {
            // The count is recomputed on every call by scanning the whole boundary array.
            get => _characterWordBoundaries.Count(boundary => boundary.WordBoundaryAfter is WordBoundary.MainFinal);
        }

        /// <summary>
        /// Return the list of character word boundaries as determined by the word breaking algorithm.
        /// </summary>
        public List<CharacterWordBoundaries> GetWordBoundaries()
        {
            // The list is a copy, so changing it does not touch the stored boundaries.
            return _characterWordBoundaries.ToList();
        }

        /// <summary>Return an enumerator that iterates through the collection.</summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>Return an enumerator that iterates through the collection.</summary>
        public IEnumerator<Word> GetEnumerator()
        {
            if (string.IsNullOrEmpty(_text))
                yield break;
            if (_text.Length != _charCount)
                throw new InvalidOperationException("Word.Length != charCount");
            int iWordStartIndex = 0;
            int iPrevWordBreakIndex = -1;
            // A single-character text that is one word is yielded here.
            if (_charCount == 1 && _characterWordBoundaries[iWordStartIndex].WordBoundaryBefore == WordBoundary.MainInitial &&
                _characterWordBoundaries[iWordStartIndex].WordBoundaryAfter == WordBoundary.MainFinal)
            {
                yield return new Word(_text, false, iWordStartIndex, iWordStartIndex);
                yield break;
            }

            // Words and filler runs are yielded in text order with no gaps, so they always cover
            // the whole text from index 0 to the last char.
            while (iWordStartIndex < _text.Length)
            {
                while (iWordStartIndex < _charCount && _characterWordBoundaries[iWordStartIndex].WordBoundaryBefore != WordBoundary.MainInitial)
                    iWordStartIndex++;
                if (iWordStartIndex >= _charCount)
                {
                    // When no further MainInitial is found, everything after the previous word
                    // becomes one trailing filler run.
                    yield return new Word(_text[(iPrevWordBreakIndex + 1)..], true, iPrevWordBreakIndex + 1, _charCount - 1);
                    iPrevWordBreakIndex = _charCount - 1;
                    yield break;
                }

                int iWordEndIndex = iWordStartIndex;
                // The word ends at the first char followed by MainFinal or MainOther; if none is
                // found, it runs to the end of the text.
                while (iWordEndIndex < _charCount &&
                       _characterWordBoundaries[iWordEndIndex].WordBoundaryAfter is not (WordBoundary.MainFinal or WordBoundary.MainOther))
                    iWordEndIndex++;
                if (iWordEndIndex == _charCount)
                    iWordEndIndex = _charCount - 1;

                // we have filler characters between words, or before the 1st main word
                if (iWordStartIndex > iPrevWordBreakIndex + 1)
                    yield return new Word(_text[(iPrevWordBreakIndex + 1)..iWordStartIndex], true, iPrevWordBreakIndex + 1, iWordStartIndex - 1);

                // we have a new word
                yield return new Word(_text.Substring(iWordStartIndex, iWordEndIndex - iWordStartIndex + 1), false, iWordStartIndex,
                    iWordEndIndex);
                iPrevWordBreakIndex = iWordEndIndex;
                // If the word ended on the last char, this ends the loop, and the final check
                // below adds nothing.
                iWordStartIndex = iWordEndIndex + 1;
            }

            // This yields any trailing filler left after the loop.
            if (iPrevWordBreakIndex + 1 < _charCount)
                yield return new Word(_text[(iPrevWordBreakIndex + 1)..], true, iPrevWordBreakIndex + 1, _charCount - 1);
        }

        /// <summary>
        /// Build a list of words out of this word breaking result
        /// </summary>
        /// <remarks>
        /// Note that this builds the whole list in memory. Iterating on the result using the '<c>foreach</c>' syntax avoids that.
        /// </remarks>
        public List<Word> GetWords()
        {
            return this.ToList();
        }
    }
}
