/*
 * The case patterns a word can have; the word break example prints one for each word.
 */
namespace JaldeNia.Strings
{
	public enum WordCase
	{
		None,
		LowerCase,
		UpperCase,
		ProperCase,
		SentenceCase,
		FirstCharIsUppercase,
		MixedCase,
	}
}
