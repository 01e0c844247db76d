/*
 * Checks side effects of the language model and the clustering. Building Analysis writes the
 * English unigram, bigram and trigram files, and LM.NGram reads them back into the same table
 * Language holds. ClassOf prints the sentences closest to an utterance, followed by one vote per
 * type.
 */
using ClusteringGrid.Properties;
using ClusteringGrid.Service.Clustering;
using ClusteringGrid.Service.DialogueManagement;
using ClusteringGrid.Service.Tools;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ClusteringGrid.Tests
{
    /// <summary>
    /// The language model that Analysis trains and the LSA clustering of utterances.
    /// </summary>
    public class ModelTests
    {
        [Fact]
        public void TrainingWritesTheNGramFilesOfTheCurrentLanguageAndNGramReadsThemBack()
        {
            var Lang = new Language(new ReadWrite());
            // 0 is the English side, as the EN file names checked below show.
            Lang.ID = 0;
            foreach (string Name in new[] { "UnigramEN.txt", "BigramEN.txt", "TrigramEN.txt" })
            {
                // Old files are removed so the reads below can only see what this construction
                // writes.
                File.Delete(Name);
            }

            // No window is needed; only the training the constructor does is checked.
            new Analysis(null, Lang);

            Assert.Equal(Resources.UnigramEN, File.ReadAllText("UnigramEN.txt"));
            Assert.Equal(Resources.BigramEN, File.ReadAllText("BigramEN.txt"));
            Assert.Equal(Resources.TrigramEN, File.ReadAllText("TrigramEN.txt"));
            var Trigram = new LM().NGram(File.ReadAllText("TrigramEN.txt"));
            Assert.Equal(Lang.Trigram.Keys, Trigram.Keys);
            Assert.Equal(Lang.Trigram.Values, Trigram.Values);
            // A sequence's history is its own first words, and the unigrams of sentences of
            // other lengths sum to 1.
            Assert.Equal(1.0, Trigram["<s> the game"], 12);
            Assert.Equal(1.0, Lang.Unigram.Values.Sum(), 12);
        }

        [Fact]
        public void ATypesWordsRankItsSentencesFirstAndWinTheVote()
        {
            var Lang = new Language(new ReadWrite());
            var Cluster = new Clustering(Lang);
            var Output = new StringWriter();
            var Console0 = Console.Out;
            try
            {
                Cluster.ClusteringTest();
                // Redirected only after ClusteringTest, so the captured text holds ClassOf's
                // output alone.
                Console.SetOut(Output);
                Cluster.ClassOf("dis moi les regles");
            }
            finally
            {
                Console.SetOut(Console0);
            }

            Assert.Equal(Resources.TypesFR, File.ReadAllText("TypesFR.txt"));
            Assert.DoesNotContain("-1", File.ReadAllText("JoiningTableFR.txt"));
            var Lines = Output.ToString().Split('\n');
            // The six most similar sentences follow two leading lines.
            var Similar = Lines.Skip(2).Take(6).ToList();
            // The type's words line and its five sentences come first, in any order.
            Assert.Equal(new[] { "dis les regles", "dis moi", "dis moi les regles", "dis moi les regles", "les regles", "regles" }, Similar.OrderBy(Sentence => Sentence));
            // The output ends with a newline, so Split leaves an empty last element; dropping it
            // and taking the four lines before it gives the votes in printed order.
            var Votes = Lines.Reverse().Skip(1).Take(4).Reverse().Select(int.Parse).ToList();
            // IndexOf finds the first maximum, so the second type must strictly beat the first:
            // votes 2, 7, 1, 0 pass, but 7, 7, 1, 0 fail.
            Assert.Equal(1, Votes.IndexOf(Votes.Max()));
        }
    }
}
