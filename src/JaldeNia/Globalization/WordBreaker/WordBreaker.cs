/*
 * Splits a string into words by marking, for each UTF-16 code unit, the word boundary before it
 * and the one after it. The constructor loads a byte table from the assembly's resources; indexed
 * directly by char value, it gives each code unit its word-break category. Process then runs three
 * passes: it looks up the categories, rewrites some of them in a forward pass based on context and
 * the BreakOptions flags, and asks GetWordBoundary for the boundary after each index, deriving the
 * boundary before from the left neighbour. GetWordBoundary applies rules labelled after TR-29 and
 * then handles apostrophes, hyphens, dashes, colons and ampersands itself, using IsLatinChar and
 * IsKoreanChar to split letter runs where the script changes. StringToWordbreakCategory is a
 * separate static lookup from short codes to categories.
 */
using System;

namespace JaldeNia.Globalization.WordBreaker
{
    public class WordBreaker
    {
        /// <summary>
        /// Read with a bitwise AND in Process and GetWordBoundary, so several flags can be set at
        /// once; the parameterless constructor leaves it at the enum's default value.
        /// </summary>
        private WordBreakOptions _options;
        /// <summary>
        /// One byte per char value, cast to WordBreakCategory in Process, so the table needs an
        /// entry for every code unit up to 0xFFFF or the lookup throws.
        /// </summary>
        private byte[] _ucdWordBreakCategories;

        public WordBreaker()
        {
            // The resource is searched for in the assembly that defines the runtime type of this
            // instance.
            var assembly = this.GetType().Assembly;
            var resources = new System.Resources.ResourceManager("EvdaTra.UCD", assembly);
            // The stored object must be a byte array, or the cast throws.
            _ucdWordBreakCategories = (byte[])resources.GetObject("WordBreakCategories");
        }

        /// <summary>
        /// Chaining to the parameterless constructor loads the category table before the options
        /// are stored.
        /// </summary>
        public WordBreaker(WordBreakOptions options) : this()
        {
            BreakOptions = options;
        }

        #region public properties
        /// <summary>
        /// Can change between calls; each call to Process reads the flags as they are at that
        /// moment.
        /// </summary>
        public WordBreakOptions BreakOptions
        {
            get
            {
                return _options;
            }
            set
            {
                _options = value;
            }
        }
        #endregion public properties

        #region public methods
        /// <summary>
        /// The boundaries array parallels the input chars with one entry per UTF-16 code unit, so
        /// the two halves of a surrogate pair are classified separately. Null text throws at
        /// ToCharArray. Empty text returns a result with only Text set.
        /// </summary>
        public WordBreakingResult Process(string text)
        {
            // Text is stored before the length check, so it is set even when no boundaries are
            // computed.
            var result = new WordBreakingResult { Text = text };

            var chars = text.ToCharArray();
            var num_chars = chars.Length;

            if (num_chars > 0)
            {
                // Both arrays are indexed like chars; the boundary entries hold default values
                // until the last loop fills them.
                var wordBreakCategories = new WordBreakCategory[num_chars];
                var boundaries = new CharacterWordBoundaries[num_chars];

                // Tracks whether the last character that updated it was a letter or digit; Extend
                // and Format characters leave it unchanged, so an Extend after a letter and a
                // Format character still becomes a letter.
                bool encounteredAlhpanumeric;

                for (int i = 0; i < num_chars; i++)
                {
                    // Each code unit indexes the table directly, and the byte is cast to
                    // WordBreakCategory without a range check.
                    wordBreakCategories[i] = (WordBreakCategory)_ucdWordBreakCategories[chars[i]];
                }

                // adjust the categories in a forward pass before the boundaries are determined
                encounteredAlhpanumeric = false;
                for (int i = 0; i < num_chars; i++)
                {
                    if (wordBreakCategories[i] == WordBreakCategory.Extend)
                    {
                        // an extending character joins a preceding letter or digit
                        if (encounteredAlhpanumeric)
                            wordBreakCategories[i] = WordBreakCategory.Letter;
                    }
                    else if (wordBreakCategories[i] == WordBreakCategory.Letter ||
                        wordBreakCategories[i] == WordBreakCategory.Hebrew_Letter)
                    {
                        // Letters, Hebrew letters and digits all let a following Extend or fuzzy
                        // symbol join them.
                        encounteredAlhpanumeric = true;
                    }
                    else if (wordBreakCategories[i] == WordBreakCategory.Numeric)
                    {
                        encounteredAlhpanumeric = true;
                    }
                    else if (wordBreakCategories[i] == WordBreakCategory.Format)
                    {
                        // format characters keep their category
                    }
                    else
                    {
                        // With UseFuzzySymbols, '*' and '|' can be rewritten to Letter so that a
                        // run such as ab*c forms one stretch of letters; the test isolates this
                        // flag, so other flags may be set as well.
                        if ((_options & WordBreakOptions.UseFuzzySymbols) == WordBreakOptions.UseFuzzySymbols)
                        {
                            if (chars[i] == '*')
                            {
                                // && binds tighter than ||, so '*' becomes a letter either when it
                                // follows a letter or digit, or when the next character's category
                                // (the raw lookup value, not yet rewritten by this pass) is a
                                // letter, Hebrew letter or digit; for example, both the star in
                                // *ab and the star in a* join.
                                if (encounteredAlhpanumeric || (i + 1) < num_chars &&
                                    (wordBreakCategories[i + 1] == WordBreakCategory.Letter ||
                                    wordBreakCategories[i + 1] == WordBreakCategory.Hebrew_Letter ||
                                    wordBreakCategories[i + 1] == WordBreakCategory.Numeric))
                                {
                                    wordBreakCategories[i] = WordBreakCategory.Letter;
                                }
                            }
                            else if (chars[i] == '|')
                            {
                                // Unlike '*', a '|' joins only when it follows a letter or digit;
                                // a leading '|' keeps its category.
                                if (encounteredAlhpanumeric)
                                {
                                    wordBreakCategories[i] = WordBreakCategory.Letter;
                                }
                            }
                        }

                        // only characters of the category Other are treated as thousand separators
                        if ((_options & WordBreakOptions.SpaceIsThousandSeparator) == WordBreakOptions.SpaceIsThousandSeparator &&
                            wordBreakCategories[i] == WordBreakCategory.Other)
                        {
                            // These spaces become MidNum, so WB11 and WB12 in GetWordBoundary keep
                            // digit groups such as 1 000 together; a space between non-digits
                            // still breaks, because those rules need digits on both sides.
                            switch (chars[i])
                            {
                                case ' ':
                                case (char)0xA0: // NO-BREAK SPACE
                                case (char)0x2007: // FIGURE SPACE
                                case (char)0x2008: // PUNCTUATION SPACE
                                case (char)0x2009: // THIN SPACE
                                case (char)0x202f: // NARROW NO-BREAK SPACE
                                    wordBreakCategories[i] = WordBreakCategory.MidNum;
                                    break;
                            }
                        }

                        // a colon is handled as other punctuation
                        if (chars[i] == ':')
                        {
                            // This overrides whatever category the table or the earlier steps gave
                            // the colon, so it reaches the ':' cases of GetWordBoundary's final
                            // switches.
                            wordBreakCategories[i] = WordBreakCategory.Other;
                        }
                        else if (wordBreakCategories[i] == WordBreakCategory.Single_Quote &&
                            i > 0 && wordBreakCategories[i - 1] == WordBreakCategory.Hebrew_Letter)
                        {
                            // A single quote directly after a Hebrew letter becomes a Hebrew
                            // letter, so the later rules treat it as part of that run.
                            wordBreakCategories[i] = WordBreakCategory.Hebrew_Letter;
                        }
                        else if (wordBreakCategories[i] == WordBreakCategory.Double_Quote &&
                            i > 0 && wordBreakCategories[i - 1] == WordBreakCategory.Hebrew_Letter &&
                            (i + 1) < num_chars && wordBreakCategories[i + 1] == WordBreakCategory.Hebrew_Letter)
                        {
                            // A double quote joins only with Hebrew letters on both sides; the
                            // right neighbour's category is still the raw lookup value.
                            wordBreakCategories[i] = WordBreakCategory.Hebrew_Letter;
                        }

                        // Recomputed from the possibly rewritten category, so a star that became a
                        // Letter lets a following '|' or Extend join as well; with fuzzy symbols
                        // on, both the star and the bar in a*| become letters.
                        encounteredAlhpanumeric = (wordBreakCategories[i] == WordBreakCategory.Letter ||
                            wordBreakCategories[i] == WordBreakCategory.Hebrew_Letter ||
                            wordBreakCategories[i] == WordBreakCategory.Numeric);
                    }
                }

                // determine the word boundaries of every character
                for (int i = 0; i < num_chars; i++)
                {
                    // Example with no options and the text "ab c": at a, letter-letter finds no
                    // script change, so its after is None and its before is MainInitial; b gets
                    // after MainFinal from the default switch case and before None copied from a;
                    // the space gets after MainInitial because a letter follows, and before
                    // MainFinal; c, at the last index, gets after MainFinal and before MainInitial
                    // copied from the space.
                    var boundaryAfter = GetWordBoundary(i, wordBreakCategories, chars);
                    // a letter without case standing alone forms a word of its own
                    if (boundaryAfter == WordBoundary.MainOther &&
                        System.Char.GetUnicodeCategory(chars[i]) == System.Globalization.UnicodeCategory.OtherLetter)
                    {
                        // Such a character carries both boundaries on itself and skips the copy
                        // from its neighbour, so each one in a run of them forms its own
                        // one-character word, provided GetWordBoundary returns MainOther for it.
                        boundaries[i].WordBoundaryBefore = WordBoundary.MainInitial;
                        boundaries[i].WordBoundaryAfter = WordBoundary.MainFinal;
                        continue;
                    }

                    boundaries[i].WordBoundaryAfter = boundaryAfter;
                    // only the first index has no character to its left
                    if (i > 0)
                    {
                        // A letter whose left neighbour closed a word starts a new one here, as at
                        // a Latin-to-Korean switch where GetWordBoundary gave MainFinal after the
                        // Latin letter; without this, the copied MainFinal would become this
                        // letter's boundary before.
                        if (wordBreakCategories[i] == WordBreakCategory.Letter &&
                            (boundaryAfter == WordBoundary.None || boundaryAfter == WordBoundary.MainFinal) &&
                            boundaries[i - 1].WordBoundaryAfter == WordBoundary.MainFinal)
                        {
                            boundaries[i].WordBoundaryBefore = WordBoundary.MainInitial;
                        }
                        else
                        {
                            // In all other cases the boundary before a character is the boundary
                            // after its left neighbour, so adjacent entries agree where they meet.
                            boundaries[i].WordBoundaryBefore = boundaries[i - 1].WordBoundaryAfter;
                        }
                    }
                    else
                    {
                        // Index 0 has no neighbour to copy from; an after of None means it joins
                        // the next character, so it starts a word.
                        if (boundaries[0].WordBoundaryAfter == WordBoundary.None)
                        {
                            boundaries[i].WordBoundaryBefore = WordBoundary.MainInitial;
                        }
                        else
                        {
                            // A first character that ends its own run still starts a word when it
                            // is word-like; a leading space or punctuation mark gets None.
                            if (wordBreakCategories[i] == WordBreakCategory.Letter ||
                                wordBreakCategories[i] == WordBreakCategory.Hebrew_Letter ||
                                wordBreakCategories[i] == WordBreakCategory.Katakana ||
                                wordBreakCategories[i] == WordBreakCategory.Extend ||
                                wordBreakCategories[i] == WordBreakCategory.Numeric)
                            {
                                boundaries[i].WordBoundaryBefore = WordBoundary.MainInitial;
                            }
                            else
                            {
                                boundaries[i].WordBoundaryBefore = WordBoundary.None;
                            }
                        }
                    }
                }
                // Only assigned for non-empty text; for empty text the property keeps whatever
                // value the result started with.
                result.CharacterWordBoundaries = boundaries;
            }
            return result;
        }


        /// <summary>
        /// Maps short category codes to WordBreakCategory by exact, case-sensitive match; for
        /// example, "LE" gives Letter but "le" gives None. Any unknown string, null included, gives
        /// WordBreakCategory.None.
        /// </summary>
        public static WordBreakCategory StringToWordbreakCategory(string text)
        {
            var result = WordBreakCategory.None;
            switch (text)
            {
                case "CR":
                    result = WordBreakCategory.CarriageReturn;
                    break;
                case "DQ":
                    result = WordBreakCategory.Double_Quote;
                    break;
                case "EX":
                    result = WordBreakCategory.ExtendNumLet;
                    break;
                case "Extend":
                    result = WordBreakCategory.Extend;
                    break;
                case "FO":
                    result = WordBreakCategory.Format;
                    break;
                case "HL":
                    result = WordBreakCategory.Hebrew_Letter;
                    break;
                case "KA":
                    result = WordBreakCategory.Katakana;
                    break;
                case "LE":
                    result = WordBreakCategory.Letter;
                    break;
                case "LF":
                    result = WordBreakCategory.LineFeed;
                    break;
                case "MB":
                    result = WordBreakCategory.MidNumLet;
                    break;
                case "ML":
                    result = WordBreakCategory.MidLetter;
                    break;
                case "MN":
                    result = WordBreakCategory.MidNum;
                    break;
                case "NL":
                    result = WordBreakCategory.Newline;
                    break;
                case "NU":
                    result = WordBreakCategory.Numeric;
                    break;
                case "RI":
                    result = WordBreakCategory.Regional_Indicator;
                    break;
                case "SQ":
                    result = WordBreakCategory.Single_Quote;
                    break;
                case "XX":
                    result = WordBreakCategory.Other;
                    break;
            }
            return result;
        }
        #endregion public methods

        #region private methods
        // Determines the boundary after the character at the given index, based on the TR-29 word break rules
        // extended by options for hyphen, apostrophe and colon handling.
        private WordBoundary GetWordBoundary(int index, WordBreakCategory[] wordBreakCategories, char[] chars)
        {
            // Missing neighbours stay None, a category that none of the rules below test for, so
            // no rule fires past either end of the text.
            WordBreakCategory prevType = WordBreakCategory.None;
            WordBreakCategory nextType = WordBreakCategory.None;
            WordBreakCategory nextNextType = WordBreakCategory.None;
            // Starts as None, and every no-break rule below returns it unchanged, so a return of
            // None means this character joins the next one.
            WordBoundary fileType = WordBoundary.None;
            var num_chars = chars.Length;
            // Out-of-range input returns None instead of throwing; Process only passes valid
            // indices.
            if (num_chars <= 0 || index >= num_chars || index < 0)
            {
                return fileType;
            }
            var curType = wordBreakCategories[index];
            if (index > 0)
            {
                prevType = wordBreakCategories[index - 1];
            }

            // The last character always closes: MainFinal for a letter, Hebrew letter or digit,
            // and MainOther for anything else. This return also ensures index + 1 is never read
            // past the end.
            if (index == (num_chars - 1))
            {
                fileType = WordBoundary.MainOther;
                if (curType == WordBreakCategory.Letter ||
                    curType == WordBreakCategory.Hebrew_Letter ||
                    curType == WordBreakCategory.Numeric)
                {
                    fileType = WordBoundary.MainFinal;
                }
                return fileType;
            }
            nextType = wordBreakCategories[index + 1];
            // WB5. ALPHABETICS
            if (curType == WordBreakCategory.Letter || curType == WordBreakCategory.Hebrew_Letter)
            {
                // Two adjacent letters return None here, before WB6 and the later rules, unless
                // the script changes. Only the current letter's class picks the test, so a letter
                // in neither range gives None whatever follows it; a Latin letter followed by one
                // in the IsKoreanChar ranges gives MainFinal.
                if (nextType == WordBreakCategory.Letter || nextType == WordBreakCategory.Hebrew_Letter)
                {
                    // a change between Latin and Korean letters is a word boundary
                    char thisChar = chars[index], nextChar = chars[index + 1];

                    var numeric_ascii_chars = IsLatinChar(thisChar);
                    var is_complex_chars = IsKoreanChar(thisChar);

                    if (numeric_ascii_chars)
                    {
                        if (IsKoreanChar(nextChar))
                        {
                            fileType = WordBoundary.MainFinal;
                        }
                    }
                    else if (is_complex_chars)
                    {
                        if (IsLatinChar(nextChar))
                        {
                            fileType = WordBoundary.MainFinal;
                        }
                    }

                    return fileType;
                }
            }

            // nextNextType stays None unless two characters follow; with 5 chars, only indices 0
            // to 2 read it.
            if (index < (num_chars - 2))
            {
                nextNextType = wordBreakCategories[index + 2];
            }
            // Set when an apostrophe, U+2019 or a colon sits between letters; it skips all the
            // no-break rules below, so the final switch decides the boundary and the
            // ApostropheIsIWB or ColonIsIWB option applies.
            var isInteriorPunctuation = false;
            // WB6. AHLetter X (MidLetter | MidNumLet) AHLetter
            if (curType == WordBreakCategory.Letter || curType == WordBreakCategory.Hebrew_Letter)
            {
                if (nextType == WordBreakCategory.MidLetter || nextType == WordBreakCategory.MidNumLet)
                {
                    if (nextNextType == WordBreakCategory.Letter || nextNextType == WordBreakCategory.Hebrew_Letter)
                    {
                        if (chars[index + 1] == '\'' || chars[index + 1] == (char)0x2019 || chars[index + 1] == ':')
                        {
                            isInteriorPunctuation = true;
                        }
                        else
                        {
                            // Any other MidLetter or MidNumLet character between letters returns
                            // None and keeps the letters joined.
                            return fileType;
                        }
                    }
                }
            }
            // WB7. AHLetter (MidLetter | MidNumLet) X AHLetter
            if (curType == WordBreakCategory.MidLetter || curType == WordBreakCategory.MidNumLet)
            {
                if (nextType == WordBreakCategory.Letter || nextType == WordBreakCategory.Hebrew_Letter)
                {
                    if (prevType == WordBreakCategory.Letter || prevType == WordBreakCategory.Hebrew_Letter)
                    {
                        if (chars[index] == '\'' || chars[index] == (char)0x2019 || chars[index] == ':')
                        {
                            isInteriorPunctuation = true;
                        }
                        else
                        {
                            // Same split as WB6, seen from the punctuation character itself: other
                            // middle characters join, while apostrophes and colons go on to the
                            // switch.
                            return fileType;
                        }
                    }
                }
            }

            if (!isInteriorPunctuation)
            {
                // WB8. Numeric X Numeric
                // WB9. AHLetter X Numeric
                // WB10. Numeric X AHLetter
                if (curType == WordBreakCategory.Numeric || curType == WordBreakCategory.Letter ||
                    curType == WordBreakCategory.Hebrew_Letter)
                {
                    if (nextType == WordBreakCategory.Numeric ||
                        nextType == WordBreakCategory.Letter ||
                        nextType == WordBreakCategory.Hebrew_Letter)
                    {
                        // a digit followed by a Korean letter is a word boundary
                        if (curType == WordBreakCategory.Numeric && nextType == WordBreakCategory.Letter &&
                            IsKoreanChar(chars[index + 1]))
                        {
                            fileType = WordBoundary.MainFinal;
                        }

                        return fileType;
                    }
                }
                // WB11. Numeric (MidNum | MidNumLet | Single_Quote) X Numeric
                if (curType == WordBreakCategory.MidNum || curType == WordBreakCategory.MidNumLet ||
                    curType == WordBreakCategory.Single_Quote)
                {
                    // The separator joins only with a digit on each side of it.
                    if (nextType == WordBreakCategory.Numeric && prevType == WordBreakCategory.Numeric)
                    {
                        return fileType;
                    }
                }
                // WB12. Numeric X (MidNum | MidNumLet | Single_Quote) Numeric
                if (curType == WordBreakCategory.Numeric)
                {
                    if (nextType == WordBreakCategory.MidNum || nextType == WordBreakCategory.MidNumLet ||
                        nextType == WordBreakCategory.Single_Quote)
                    {
                        // Looks two characters ahead, so a digit followed by a separator at the
                        // end of the text still breaks.
                        if (nextNextType == WordBreakCategory.Numeric)
                        {
                            return fileType;
                        }
                    }
                }
                // WB4. no break around format characters
                if (curType == WordBreakCategory.Format ||
                    prevType == WordBreakCategory.Format ||
                    nextType == WordBreakCategory.Format)
                {
                    // prevType is tested too, so the character after a Format character also
                    // returns None.
                    return fileType;
                }

                // WB3. CR X LF
                if (curType == WordBreakCategory.CarriageReturn && nextType == WordBreakCategory.LineFeed)
                {
                    // Checked before the line-break rule below, so a CR followed by an LF returns
                    // None and the pair stays together.
                    return fileType;
                }

                // After a line-break character a word starts if a letter or digit follows,
                // otherwise the boundary is MainOther; Process copies this into the next
                // character's boundary before.
                if (curType == WordBreakCategory.Newline ||
                    curType == WordBreakCategory.CarriageReturn ||
                    curType == WordBreakCategory.LineFeed)
                {
                    if (nextType == WordBreakCategory.Letter ||
                        nextType == WordBreakCategory.Hebrew_Letter ||
                        nextType == WordBreakCategory.Numeric)
                    {
                        fileType = WordBoundary.MainInitial;
                    }
                    else
                    {
                        fileType = WordBoundary.MainOther;
                    }
                    return fileType;
                }

                if (nextType == WordBreakCategory.Newline ||
                    nextType == WordBreakCategory.CarriageReturn ||
                    nextType == WordBreakCategory.LineFeed)
                {
                    // The mirror case: a word that runs into a line break closes with MainFinal.
                    if (curType == WordBreakCategory.Letter ||
                        curType == WordBreakCategory.Hebrew_Letter ||
                        curType == WordBreakCategory.Numeric)
                    {
                        fileType = WordBoundary.MainFinal;
                    }
                    else
                    {
                        fileType = WordBoundary.MainOther;
                    }
                    return fileType;
                }
                // WB13. Katakana X Katakana
                if (curType == WordBreakCategory.Katakana && nextType == WordBreakCategory.Katakana)
                {
                    return fileType;
                }
                // WB13a. (AHLetter | Numeric | Katakana | ExtendNumLet) X ExtendNumLet
                if (nextType == WordBreakCategory.ExtendNumLet && curType == WordBreakCategory.Letter)
                {
                    return fileType;
                }
                if (nextType == WordBreakCategory.ExtendNumLet && curType == WordBreakCategory.Hebrew_Letter)
                {
                    return fileType;
                }
                if (nextType == WordBreakCategory.ExtendNumLet && curType == WordBreakCategory.Numeric)
                {
                    return fileType;
                }
                if (nextType == WordBreakCategory.ExtendNumLet && curType == WordBreakCategory.Katakana)
                {
                    return fileType;
                }
                if (nextType == WordBreakCategory.ExtendNumLet && curType == WordBreakCategory.ExtendNumLet)
                {
                    return fileType;
                }
                // WB13b. ExtendNumLet X (AHLetter | Numeric | Katakana)
                if (nextType == WordBreakCategory.Letter && curType == WordBreakCategory.ExtendNumLet)
                {
                    return fileType;
                }
                if (nextType == WordBreakCategory.Hebrew_Letter && curType == WordBreakCategory.ExtendNumLet)
                {
                    return fileType;
                }
                if (nextType == WordBreakCategory.Numeric && curType == WordBreakCategory.ExtendNumLet)
                {
                    return fileType;
                }
                if (nextType == WordBreakCategory.Katakana && curType == WordBreakCategory.ExtendNumLet)
                {
                    return fileType;
                }
                // Regional_Indicator X Regional_Indicator
                if (curType == WordBreakCategory.Regional_Indicator && nextType == WordBreakCategory.Regional_Indicator)
                {
                    // Adjacent regional indicators join with no pair counting, so a run of any
                    // length stays together.
                    return fileType;
                }
            }

            // A word character reaching this point is followed by something the rules above did
            // not join, so the next char picks the boundary: MainFinal by default, and None or
            // InterwordFinal for joining punctuation.
            if (curType == WordBreakCategory.Letter ||
                curType == WordBreakCategory.Hebrew_Letter ||
                curType == WordBreakCategory.Numeric)
            {
                // the boundary depends on the character following the word character
                int c;
                c = chars[index + 1];
                switch (c)
                {
                    case '\'':
                    case '՚':
                    case '’':
                        // An apostrophe between a word character and a letter or digit: by default
                        // None keeps one word, and ApostropheIsIWB gives InterwordFinal; so in
                        // don't, the n gets None without the option and InterwordFinal with it.
                        if (nextNextType == WordBreakCategory.Letter ||
                            nextNextType == WordBreakCategory.Hebrew_Letter ||
                            nextNextType == WordBreakCategory.Numeric)
                        {
                            if ((_options & WordBreakOptions.ApostropheIsIWB) == WordBreakOptions.ApostropheIsIWB)
                            {
                                fileType = WordBoundary.InterwordFinal;
                            }
                            else
                            {
                                fileType = WordBoundary.None;
                            }
                        }
                        else
                        {
                            fileType = WordBoundary.MainFinal;
                        }
                        break;
                    case '-':
                    case '֊':
                    case '\u0F0B':
                    case '\u1806':
                    case '‐':
                    case '‑':
                    case '\u30FB':
                    case '﹣':
                    case '－':
                        // This branch never returns None: without HyphenMinusIsIWB the word closes
                        // with MainFinal even when a letter follows, and the hyphen's own entry
                        // then starts the next word.
                        if (nextNextType == WordBreakCategory.Letter ||
                          nextNextType == WordBreakCategory.Hebrew_Letter ||
                          nextNextType == WordBreakCategory.Numeric)
                        {
                            if ((_options & WordBreakOptions.HyphenMinusIsIWB) == WordBreakOptions.HyphenMinusIsIWB)
                            {
                                fileType = WordBoundary.InterwordFinal;
                            }
                            else
                            {
                                fileType = WordBoundary.MainFinal;
                            }
                        }
                        else
                        {
                            fileType = WordBoundary.MainFinal;
                        }
                        break;
                    case '–':
                        // The dash links letters only, never digits; after a digit, or before a
                        // non-letter, it closes the word.
                        if (curType == WordBreakCategory.Letter ||
                            curType == WordBreakCategory.Hebrew_Letter)
                        {
                            if (nextNextType == WordBreakCategory.Letter ||
                                nextNextType == WordBreakCategory.Hebrew_Letter)
                            {
                                fileType = WordBoundary.InterwordFinal;
                            }
                            else
                            {
                                fileType = WordBoundary.MainFinal;
                            }
                        }
                        else
                        {
                            fileType = WordBoundary.MainFinal;
                        }
                        break;
                    case ':':
                        // only joins when a letter follows the colon
                        if (nextNextType == WordBreakCategory.Letter)
                        {
                            if ((_options & WordBreakOptions.ColonIsIWB) == WordBreakOptions.ColonIsIWB)
                            {
                                fileType = WordBoundary.InterwordFinal;
                            }
                            else
                            {
                                fileType = WordBoundary.MainFinal;
                            }
                        }
                        else
                        {
                            fileType = WordBoundary.MainFinal;
                        }
                        break;
                    case '&':
                        // An ampersand between two Letter characters returns None, so a&b stays
                        // one run whatever the options are.
                        if (curType == WordBreakCategory.Letter && nextNextType == WordBreakCategory.Letter)
                        {
                            fileType = WordBoundary.None;
                        }
                        else
                        {
                            fileType = WordBoundary.MainFinal;
                        }
                        break;
                    default:
                        // Any other following character, such as a space, closes the word.
                        fileType = WordBoundary.MainFinal;
                        break;
                }
            }
            else
            {
                // the boundary depends on the current non-word character
                int c;
                // For a non-word character the character itself picks the boundary after it; the
                // usual outcome is MainInitial when a letter or digit follows and MainOther
                // otherwise.
                c = chars[index];
                switch (c)
                {
                    case '\'':
                    case '՚':
                    case '’':
                        // Only Letter or Numeric neighbours count on either side here, not
                        // Hebrew_Letter.
                        if (prevType == WordBreakCategory.Letter ||
                            prevType == WordBreakCategory.Numeric)
                        {
                            if (nextType == WordBreakCategory.Letter ||
                                nextType == WordBreakCategory.Numeric)
                            {
                                // Mirrors the word side: with the option the pair is
                                // InterwordFinal and then InterwordInitial, without it None and
                                // None, so by default all five characters of don't stay in one
                                // run.
                                if ((_options & WordBreakOptions.ApostropheIsIWB) == WordBreakOptions.ApostropheIsIWB)
                                {
                                    fileType = WordBoundary.InterwordInitial;
                                }
                                else
                                {
                                    fileType = WordBoundary.None;
                                }
                            }
                            else
                            {
                                if (nextType == WordBreakCategory.Letter ||
                                    nextType == WordBreakCategory.Numeric)
                                {
                                    fileType = WordBoundary.MainInitial;
                                }
                                else
                                {
                                    fileType = WordBoundary.MainOther;
                                }
                            }
                        }
                        else
                        {
                            if (nextType == WordBreakCategory.Letter ||
                                nextType == WordBreakCategory.Numeric)
                            {
                                fileType = WordBoundary.MainInitial;
                            }
                            else
                            {
                                fileType = WordBoundary.MainOther;
                            }
                        }
                        break;
                    case '-':
                    case '֊':
                    case '\u0F0B':
                    case '\u1806':
                    case '‐':
                    case '‑':
                    case '\u30FB':
                    case '﹣':
                    case '－':
                        // A hyphen with no letter or digit before it falls to the default case and
                        // is treated like any other punctuation.
                        if (prevType == WordBreakCategory.Letter ||
                           prevType == WordBreakCategory.Numeric)
                        {
                            if (nextType == WordBreakCategory.Letter ||
                                              nextType == WordBreakCategory.Numeric)
                            {
                                // Without the option the hyphen gives MainInitial, so the next
                                // word starts fresh.
                                if ((_options & WordBreakOptions.HyphenMinusIsIWB) == WordBreakOptions.HyphenMinusIsIWB)
                                {
                                    fileType = WordBoundary.InterwordInitial;
                                }
                                else
                                {
                                    fileType = WordBoundary.MainInitial;
                                }
                            }
                            else
                            {
                                // A hyphen after a word but before a non-word character has no
                                // word to start.
                                fileType = WordBoundary.MainOther;
                            }
                        }
                        else
                        {
                            goto default;
                        }
                        break;
                    case '–':
                        // The dash starts an interword part only between two letters; otherwise
                        // the result is MainInitial if a letter or digit follows and MainOther if
                        // not, without the default case's check for a following caseless letter.
                        if (prevType == WordBreakCategory.Letter ||
                            prevType == WordBreakCategory.Hebrew_Letter)
                        {
                            if (nextType == WordBreakCategory.Letter ||
                                nextType == WordBreakCategory.Hebrew_Letter)
                            {
                                fileType = WordBoundary.InterwordInitial;
                            }
                            else
                            {
                                if (nextType == WordBreakCategory.Letter ||
                                    nextType == WordBreakCategory.Hebrew_Letter ||
                                    nextType == WordBreakCategory.Numeric)
                                {
                                    fileType = WordBoundary.MainInitial;
                                }
                                else
                                {
                                    fileType = WordBoundary.MainOther;
                                }
                            }
                        }
                        else
                        {
                            if (nextType == WordBreakCategory.Letter ||
                                nextType == WordBreakCategory.Hebrew_Letter ||
                                nextType == WordBreakCategory.Numeric)
                            {
                                fileType = WordBoundary.MainInitial;
                            }
                            else
                            {
                                fileType = WordBoundary.MainOther;
                            }
                        }
                        break;
                    case ':':
                        // only joins when a letter or digit precedes and a letter follows
                        if ((prevType == WordBreakCategory.Letter ||
                            prevType == WordBreakCategory.Numeric) &&
                            nextType == WordBreakCategory.Letter)
                        {
                            // Pairs with the colon's word side: InterwordFinal and then
                            // InterwordInitial with ColonIsIWB, MainFinal and then MainInitial
                            // without it, so by default the letter after the colon starts a new
                            // word.
                            if ((_options & WordBreakOptions.ColonIsIWB) == WordBreakOptions.ColonIsIWB)
                            {
                                fileType = WordBoundary.InterwordInitial;
                            }
                            else
                            {
                                fileType = WordBoundary.MainInitial;
                            }
                        }
                        else
                        {
                            if (nextType == WordBreakCategory.Letter ||
                                nextType == WordBreakCategory.Numeric)
                            {
                                fileType = WordBoundary.MainInitial;
                            }
                            else
                            {
                                fileType = WordBoundary.MainOther;
                            }
                        }
                        break;
                    case '&':
                        // Pairs with the '&' case on the word side; the ampersand itself returns
                        // None only between two Letter characters.
                        if (prevType == WordBreakCategory.Letter && nextType == WordBreakCategory.Letter)
                        {
                            fileType = WordBoundary.None;
                        }
                        else
                        {
                            goto default;
                        }
                        break;
                    default:
                        // a word starts after this character only if a letter or digit follows
                        if (nextType == WordBreakCategory.Letter ||
                            nextType == WordBreakCategory.Hebrew_Letter ||
                            nextType == WordBreakCategory.Numeric)
                        {
                            fileType = WordBoundary.MainInitial;
                        }
                        else
                        {
                            // punctuation or space followed by a letter without case also starts a word
                            var initialUnicode = Char.GetUnicodeCategory(chars[index]);
                            // index + 1 exists here, because the last index returned at the top of
                            // the method.
                            var finalUnicode = Char.GetUnicodeCategory(chars[index + 1]);

                            // For example, a space followed by an ideograph whose table category
                            // is not a letter still gets MainInitial, because
                            // Char.GetUnicodeCategory reports OtherLetter for the ideograph.
                            switch (initialUnicode)
                            {
                                case System.Globalization.UnicodeCategory.OpenPunctuation:
                                case System.Globalization.UnicodeCategory.OtherPunctuation:
                                case System.Globalization.UnicodeCategory.ClosePunctuation:
                                case System.Globalization.UnicodeCategory.InitialQuotePunctuation:
                                case System.Globalization.UnicodeCategory.FinalQuotePunctuation:
                                case System.Globalization.UnicodeCategory.SpaceSeparator:
                                    if (finalUnicode == System.Globalization.UnicodeCategory.OtherLetter)
                                    {
                                        fileType = WordBoundary.MainInitial;
                                    }
                                    else
                                    {
                                        fileType = WordBoundary.MainOther;
                                    }
                                    break;
                                default:
                                    fileType = WordBoundary.MainOther;
                                    break;
                            }
                        }
                        break;
                }
            }
            return fileType;
        }

        /// <summary>
        /// Tests the code unit against five fixed, inclusive ranges; any value below 0x1100, which
        /// includes all of ASCII and Latin-1, returns false before the range tests.
        /// </summary>
        private bool IsKoreanChar(char c)
        {
            int val = c;

            if (val < 0x1100)
            {
                return false;
            }

            if (val >= 0x1100 && val <= 0x11FF) return true;
            if (val >= 0x3130 && val <= 0x318F) return true;
            if (val >= 0xA960 && val <= 0xA97F) return true;
            if (val >= 0xAC00 && val <= 0xD7A3) return true;
            if (val >= 0xD7B0 && val <= 0xD7FF) return true;
            return false;
        }

        /// <summary>
        /// Tests the code unit against seventeen fixed, inclusive ranges with no early exit; digits
        /// and anything else outside them return false, so GetWordBoundary's Latin-to-Korean split
        /// applies only when the current letter falls in one of these ranges.
        /// </summary>
        private bool IsLatinChar(char c)
        {
            int val = c;

            if (val >= 0x41 && val <= 0x5A) return true;
            if (val >= 0x61 && val <= 0x7A) return true;
            if (val >= 0xC0 && val <= 0xD6) return true;
            if (val >= 0xD8 && val <= 0xF6) return true;
            if (val >= 0xF8 && val <= 0x17F) return true;
            if (val >= 0x180 && val <= 0x24F) return true;
            if (val >= 0x250 && val <= 0x2AF) return true;
            if (val >= 0x2B0 && val <= 0x2B8) return true;
            if (val >= 0x2E0 && val <= 0x2E4) return true;
            if (val >= 0x1D00 && val <= 0x1DBF) return true;
            if (val >= 0x1E00 && val <= 0x1EFF) return true;
            if (val >= 0x2C60 && val <= 0x2C7F) return true;
            if (val >= 0xA720 && val <= 0xA7FF) return true;
            if (val >= 0xAB30 && val <= 0xAB6F) return true;
            if (val >= 0xFB00 && val <= 0xFB06) return true;
            if (val >= 0xFF21 && val <= 0xFF3A) return true;
            if (val >= 0xFF41 && val <= 0xFF5A) return true;

            return false;
        }
        #endregion private methods
    }
}
