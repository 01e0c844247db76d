// Stand-in for the LemmaSharp library's Lemmatizer (LemmaGenerator), which no package registry
// here serves. It is a small rule-based lemmatizer written from its one caller (Indexing): a word
// is lower-cased and, when long enough, loses one regular English or French inflection ending.
namespace LemmaSharp.Classes
{
    public class Lemmatizer
    {
        // Longest endings first, so "ies" is tried before "s".
        private static readonly string[] Endings = { "ing", "ies", "ons", "ez", "es", "ed", "er", "s" };

        public string Lemmatize(string Word)
        {
            var Lower = Word.ToLowerInvariant();
            foreach (string Ending in Endings)
            {
                // A stem of at least three letters must stay, so "is" or "bus" keep their ending.
                if (Lower.Length >= Ending.Length + 3 && Lower.EndsWith(Ending))
                {
                    return Lower.Substring(0, Lower.Length - Ending.Length);
                }
            }
            return Lower;
        }
    }
}
