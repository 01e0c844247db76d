/*
 * Builds n-gram probability tables from the language's tokenized text and hands them to the
 * language object for saving; it can also parse a saved table back. Training reads the sentence
 * lists, runs a bigram pass and a trigram pass through SequencesOccurrences and Probabilities,
 * then runs a unigram pass that divides each word count by the total number of words. The
 * parameterless constructor leaves Lang unset, so Training needs the constructor that takes an
 * ILanguage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClusteringGrid.Service.Tools
{
    internal class LM : ILM
    {
        SortedDictionary<string, double> Trigram, Bigram, Unigram;
        ReadWrite RW;
        ILanguage Lang;

        /// <summary>
        /// Returns two dictionaries: index 0 maps each N-word sequence to its count, and index 1
        /// maps each (N-1)-word history to its count. Probabilities relies on this order.
        /// </summary>
        Dictionary<string, double>[] SequencesOccurrences(List<string>[] WordsGroup, int N)
        {
            Console.WriteLine("");
            var CountOfSequences = new Dictionary<string, double>();
            var HistoryOccurence = new Dictionary<string, double>();
            var N1 = N - 1;
            string Sequence;
            foreach (List<string> Words in WordsGroup)
            {
                // Each sentence is padded with N-1 start markers and one end marker. For N=2 the
                // words [a, b] become [<s>, a, b, </s>], and the loop counts the histories <s>, a
                // and b and the pairs "<s> a", "a b" and "b </s>".
                var seq = Enumerable.Concat(Enumerable.Concat(Enumerable.Repeat("<s>", N - 1), Words), Enumerable.Repeat("</s>", 1)).ToList();
                for (int j = 0; j < seq.Count - N1; j++)
                {
                    //Sequence of n-1 words = History
                    Sequence = string.Join(" ", seq.GetRange(j, N1));
                    if (HistoryOccurence.ContainsKey(Sequence)) HistoryOccurence[Sequence]++;
                    else HistoryOccurence.Add(Sequence, 1);

                    Sequence = string.Join(" ", seq.GetRange(j, N));
                    if (CountOfSequences.ContainsKey(Sequence)) CountOfSequences[Sequence]++;
                    else CountOfSequences.Add(Sequence, 1);
                }
            }
            return new Dictionary<string, double>[] { CountOfSequences, HistoryOccurence };
        }

        /// <summary>
        /// The history of a sequence is its first N-1 words.
        /// </summary>
        SortedDictionary<string, double> Probabilities(Dictionary<string, double>[] CountOfSequences)
        {
            //P(Wi/History)=Occurrence of the sequence/Occurrence of the history
            string History;
            var Probabilities = new SortedDictionary<string, double>();
            foreach (string Sequence in CountOfSequences[0].Keys)
            {
                // The history is the text before the last space, which matches a history key
                // because both were joined with single spaces. Example: a count of 2 for "a b"
                // over a count of 4 for "a" gives 0.5.
                History = Sequence.Substring(0, Sequence.LastIndexOf(' '));
                Probabilities.Add(Sequence, CountOfSequences[0][Sequence] / CountOfSequences[1][History]);
            }
            Console.WriteLine("\n Probabilities:\n" + string.Join("\n", Probabilities.Keys) + "\n" + string.Join("\n", Probabilities.Values));
            return Probabilities;
        }

        SortedDictionary<string, double> NGram(int N, List<string>[] WordsGroup)
        {
            var CountOfSequences = SequencesOccurrences(WordsGroup, N);
            return Probabilities(CountOfSequences);
        }

        SortedDictionary<string, double> UniGram(List<string>[] WordsGroup)
        {
            var TheWords = new SortedDictionary<string, double>();
            var Probabilities = new SortedDictionary<string, double>();
            // The denominator is every word of every sentence; no start or end markers are counted
            // in the unigram pass.
            var CountOfTheWords = WordsGroup.Sum(Words => Words.Count);
            foreach (List<string> Words in WordsGroup)
                foreach (string word in Words)
                {
                    if (!TheWords.ContainsKey(word)) TheWords.Add(word, 1);
                    else TheWords[word]++;
                }
            foreach (string word in TheWords.Keys) { Probabilities.Add(word, TheWords[word] / CountOfTheWords); }
            return Probabilities;
        }

        public void Training()
        {

            List<List<string>> tab = Lang.MonoLangualText;
            var WordsGroup = new List<string>[tab.Count];
            int N = 2;
            // WordsGroup is refilled from tab before each pass, so each pass sees the full list of
            // sentences.
            tab.CopyTo(WordsGroup);
            Lang.SaveBiGram(NGram(N, WordsGroup));

            N = 3;
            tab.CopyTo(WordsGroup);
            Lang.SaveTrigram(NGram(N, WordsGroup));

            tab.CopyTo(WordsGroup);
            Lang.SaveUniGram(UniGram(WordsGroup));
        }

        /// <summary>
        /// Reads the saved layout: the first line holds space-separated probabilities, and each
        /// later line is one n-gram key. Each key is paired with the probability at the same
        /// position.
        /// </summary>
        public SortedDictionary<string, double> NGram(string Resource)
        {
            SortedDictionary<string, double> GramProb = new SortedDictionary<string, double>();
            var grams = Resource.Split('\n');
            var probs = Resource.Split('\n')[0].Split(' ');
            int i = 0;
            foreach (string word in grams.Skip(1))
            {
                GramProb.Add(word, double.Parse(probs[i++]));
            }
            Console.WriteLine("\n NGram:\n" + string.Join("\n", GramProb.Select(s => string.Join(" ", s))));
            return GramProb;
        }

        public LM()
        {
        }

        public LM(ILanguage Lang)
        {
            this.Lang = Lang;
            Unigram = this.Lang.Unigram;
            Bigram = this.Lang.Bigram;
            Trigram = this.Lang.Trigram;
        }
    }
}
