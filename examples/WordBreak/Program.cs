// Example of the JaldeNia library: breaks the text given on the command line into words and
// prints each word with its case, then the word count.
using JaldeNia.Globalization.WordBreaker;
using JaldeNia.Strings;

var result = new WordBreaker().Process(string.Join(" ", args));
foreach (var word in result)
{
    if (!word.IsFiller)
        Console.WriteLine($"{word.Text}\t{StringHelpers.GetWordCase(word.Text)}");
}
Console.WriteLine($"{result.WordCount} words");
