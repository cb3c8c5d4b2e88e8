using Humanizer;

namespace EdmGen.Lib
{
    /// <summary>
    ///     English inflection of identifiers for the naming services; the plural and singular
    ///     rules are Humanizer's.
    /// </summary>
    public class Inflector
    {
        // Table names come either way, so a word already in the wanted form is kept.
        public string Singularize(string word)
        {
            return word.Singularize(inputIsKnownToBePlural: false);
        }

        public string Pluralize(string word)
        {
            return word.Pluralize(inputIsKnownToBeSingular: false);
        }

        // Eg. "ORDER" --> "Order"; an empty string stays empty.
        public string Capitalize(string word)
        {
            if (word.Length == 0)
                return word;

            return char.ToUpperInvariant(word[0]) + word.Substring(1).ToLowerInvariant();
        }
    }
}
