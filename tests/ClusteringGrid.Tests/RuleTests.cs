/*
 * Checks GridManager's dealing and scoring rules, the indexing and sequence algorithms, the
 * ReadWrite parsers, and the dialogue through a real GridApp. Grid states are built by writing
 * into the arrays GetGrid returns, which the manager keeps using. Neutral blanks every digit, and
 * Arrange then lays out the top-left frame with a wrong token at (0, 0) and the fixing token at
 * (8, 8). Move_Token(8, 8, 0, 0) then makes or misses a cluster, and the tests compare the score
 * and the returned frame. The dialogue tests call the Enter handler directly instead of sending
 * keys.
 */
using ClusteringGrid.Applications;
using ClusteringGrid.Service;
using ClusteringGrid.Service.Clustering;
using ClusteringGrid.Service.Tools;
using ClusteringGrid.Service.Tools.Algorithm;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ClusteringGrid.Tests
{
    /// <summary>
    /// The term-document model and the sequence algorithms, which the program doesn't call, and
    /// the rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void AQueryOfOneDocumentsWordsRanksThatDocumentFirst()
        {
            var Indexer = new Indexing(new Language(new ReadWrite()));
            var Weighting = Indexer.Index(new List<string> { "the cat sat on the mat", "the dog ran", "a cat" });

            // Similarity's first entry is the best match; keys are zero-based document indexes, so
            // 1 is "the dog ran" itself.
            Assert.Equal(1, Indexer.Similarity("the dog ran", Weighting).First().Key);
            // Cosines: the document that holds the query's word twice comes first.
            Weighting = Indexer.Index(new List<string> { "the dog ran home", "the dog ran and ran home", "a cat" });
            Assert.Equal(1, Indexer.Similarity("ran", Weighting).First().Key);
        }

        [Fact]
        public void SequenceAlgorithmsCountCommonWords()
        {
            // a and c appear in both lists in the same order, so the longest common subsequence
            // has length 2.
            Assert.Equal(2, new DinamicProgramming().LongestCommonSubsequence("a b c".Split(' ').ToList(), "a c".Split(' ').ToList()));
            // a, c and e are shared and stand at the same indexes 0, 2 and 4; the bounds 0 and 5
            // cover all six words.
            Assert.Equal(3, new DivideAndConquer().SumCommonElements("a b c d e f".Split(' ').ToList(), "a x c y e z".Split(' ').ToList(), 0, 5));
        }

        [Fact]
        public void LsiWeighsTermsByFrequencyAndInverseElementFrequency()
        {
            var Indexer = new Indexing(new Language(new ReadWrite()));
            var Elements = new List<List<string>> { "cat cat dog bird".Split(' ').ToList(), "dog fish".Split(' ').ToList(), "dog owl".Split(' ').ToList() };

            // Rows follow the sorted terms: bird, cat, dog, fish, owl.
            var Matrix = Indexer.LSI(Elements);

            // cat is 2 of the 4 words of element 0 and occurs in 1 of 3 elements, giving 0.5 ×
            // ln(3/1) = 0.5493; the comparison is exact, so the matrix holds four decimals.
            Assert.Equal(0.5493, Matrix[1, 0]);
            // dog is in every element, so ln(3/3) = 0 and its whole row is 0.
            Assert.Equal(new double[] { 0, 0, 0 }, Enumerable.Range(0, 3).Select(c => Matrix[2, c]));
            // A query of unknown words is similar to no element.
            Indexer.LSA(Elements);
            // LSA runs first, and Similarity with only a query uses the model it built.
            Assert.All(Indexer.Similarity("zebra").Values, Value => Assert.Equal(0, Value));
        }

        [Fact]
        public void TheDealHoldsNineBlankTokensAndTheDigitsOfEightImages()
        {
            // Each token is {digit, image}.
            var Tokens = new GridManager().GetGrid().SelectMany(Row => Row).ToList();

            Assert.Equal(81, Tokens.Count);
            // Image 0 marks the nine blank tokens, each with digit 0.
            Assert.Equal(Enumerable.Repeat(0, 9), Tokens.Where(t => t[1] == 0).Select(t => t[0]));
            for (int Image = 1; Image < 9; Image++)
            {
                // Each of images 1 to 8 carries digits 1 to 9 once, so 9 + 8 × 9 = 81 tokens.
                Assert.Equal(Enumerable.Range(1, 9), Tokens.Where(t => t[1] == Image).Select(t => t[0]).OrderBy(d => d));
            }
        }

        /// <summary>
        /// A grid with no cluster anywhere: blank digits and no image twice in a frame.
        /// </summary>
        private static GridManager Neutral()
        {
            var Manager = new GridManager();
            var Grid = Manager.GetGrid();
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // Digit 0 everywhere, and image (i·9 + j) mod 19, cycling through 0 to 18 in
                    // row order.
                    Grid[i][j] = new int[] { 0, (i * 9 + j) % 19 };
                }
            }
            return Manager;
        }

        /// <summary>
        /// Gives the frame at the top left these digits and images but a token out of place at
        /// (0, 0), and puts the token to move there at (8, 8).
        /// </summary>
        private static void Arrange(GridManager Manager, int[] Digits, int[] Images, int[] Moved)
        {
            var Grid = Manager.GetGrid();
            for (int c = 0; c < 9; c++)
            {
                // c runs row by row through the frame: c = 4 is (1, 1) and c = 8 is (2, 2).
                Grid[c / 3][c % 3] = new int[] { Digits[c], Images[c] };
            }
            // Digit 9 with image 7 keeps the frame from matching until the moved token replaces
            // it.
            Grid[0][0] = new int[] { 9, 7 };
            // Moved is the {digit, image} token that Move_Token carries from (8, 8) to (0, 0).
            Grid[8][8] = Moved;
        }

        [Fact]
        public void MovesScoreAnImageFrameDigitsInOrderBothOrNothing()
        {
            var Blank = new int[9];
            var Digits = Enumerable.Range(1, 9).ToArray();
            var OneImage = Enumerable.Repeat(5, 9).ToArray();
            // One image across the frame scores 9, and digits 1 to 9 in order score 18. Both at
            // once score 9 + 27 = 36, and a moved image 6 leaves the frame mixed and scores 0.
            var Cases = new[]
            {
                new { Digits = Blank, Images = OneImage, Moved = new[] { 0, 5 }, Score = 9 },
                new { Digits = Digits, Images = Digits, Moved = new[] { 1, 1 }, Score = 18 },
                new { Digits = Digits, Images = OneImage, Moved = new[] { 1, 5 }, Score = 9 + 27 },
                new { Digits = Blank, Images = OneImage, Moved = new[] { 0, 6 }, Score = 0 },
            };
            foreach (var Case in Cases)
            {
                var Manager = Neutral();
                Arrange(Manager, Case.Digits, Case.Images, Case.Moved);

                var Frame = Manager.Move_Token(8, 8, 0, 0);

                Assert.Equal(Case.Score, Manager.GetScore());
                // A scoring move returns the frame's position {0, 0}; a move that scores nothing
                // returns {-1, -1}.
                Assert.Equal(Case.Score == 0 ? new[] { -1, -1 } : new[] { 0, 0 }, Frame);
            }
        }

        [Fact]
        public void RefillsTakeTheNextImageAndWrapAfterEighteen()
        {
            var Manager = Neutral();
            var Seen = new List<int>();
            for (int n = 0; n < 10; n++)
            {
                // The frame is rebuilt each round because the refill replaced it.
                Arrange(Manager, new int[9], Enumerable.Repeat(5, 9).ToArray(), new[] { 0, 5 });
                Manager.Move_Token(8, 8, 0, 0);
                Seen.Add(Manager.NextImageIndex);
                // After each cluster, the top-left frame holds only the image that NextImageIndex
                // now reports.
                Assert.All(Manager.GetGrid().Take(3).SelectMany(Row => Row.Take(3)), Token => Assert.Equal(Manager.NextImageIndex, Token[1]));
            }

            // Ten clusters step through 10 to 18 and then wrap to 0.
            Assert.Equal(new[] { 10, 11, 12, 13, 14, 15, 16, 17, 18, 0 }, Seen);
        }

        [Fact]
        public void TheTimeBonusIsEightyOneDividedByTheSecondsInWholePoints()
        {
            var Manager = new GridManager();

            // 81 / 10 = 8 in integer division.
            Assert.Equal(8, Manager.AddBonusTime(10));
            // 81 / 82 = 0, and the earlier 8 is returned again, so the value is the running total.
            Assert.Equal(8, Manager.AddBonusTime(82));
        }

        [Fact]
        public void TheDialogueRunsEachCommandOfAnUtteranceAndAnswersTheMenuError()
        {
            var Window = new GridApp();
            Window.Show();
            try
            {
                // Both commands in one line run: the game starts, and then the About text replaces
                // the view.
                Type(Window, "commencer propos");
                Assert.NotNull(Window.Manager);
                Assert.Equal(new Language(new ReadWrite()).About, Window.MenuView.Text);

                Type(Window, "retour");
                // The filler word euh doesn't stop propos from being found.
                Type(Window, "euh propos");
                Assert.StartsWith("Le jeu", Window.MenuView.Text);

                Type(Window, "encore");
                // With the menu showing, encore is answered with restart followed by one of
                // Language's ErrorMenu texts.
                Assert.StartsWith("restart", Window.ReplyLine.Text);
                Assert.Contains(Window.ReplyLine.Text.Substring("restart".Length), new Language(new ReadWrite()).ErrorMenu);

                // "jouer" stands only inside "rejouer", whose keyword "rejoue" is read first.
                Window.ReplyLine.Text = "";
                Type(Window, "rejouer la partie");
                Assert.StartsWith("restart", Window.ReplyLine.Text);
            }
            finally
            {
                Window.Dispose();
            }
        }

        [Fact]
        public void AQuestionAloneAndAnUtteranceWithNoConceptGetTheAmbiguousReply()
        {
            var Window = new GridApp();
            Window.Show();
            try
            {
                foreach (var Utterance in new[] { "peux-tu", "a", "euh peux-tu euh" })
                {
                    // Cleared each round so an earlier reply can't satisfy the check.
                    Window.ReplyLine.Text = "";
                    Type(Window, Utterance);
                    Assert.Contains(Window.ReplyLine.Text, new Language(new ReadWrite()).Ambiguos);
                }
                // None of these utterances closes the window.
                Assert.False(Window.IsDisposed);
            }
            finally
            {
                Window.Dispose();
            }
        }

        private static void Type(GridApp Window, string Utterance)
        {
            // The handler reads TextZone.Text, so the text is set before Enter is raised.
            Window.TextZone.Text = Utterance;
            Window.TextZoneKeyDown(Window.TextZone, new KeyEventArgs(Keys.Enter));
        }

        [Fact]
        public void ReadWriteParsesTheResourceLayouts()
        {
            var RW = new ReadWrite();

            // The first line holds the values, and the following lines hold the keys in the same
            // order.
            var NGram = RW.TokenizeNgram("0.5 0.25\na b\nc");
            Assert.Equal(new[] { "a b", "c" }, NGram.Keys);
            Assert.Equal(new[] { 0.5, 0.25 }, NGram.Values);
            // CRLF line endings give the same table.
            Assert.Equal(NGram, RW.TokenizeNgram("0.5 0.25\r\na b\r\nc"));

            // The first field of a line is the label for each later field.
            var Annotations = RW.TokenizeA("start|start|play\nabout|rules");
            Assert.Equal("start", Annotations["play"]);
            Assert.Equal("about", Annotations["rules"]);

            // The first field names the entry and the rest are its words; a lone field gives an
            // empty list.
            var Vocabulary = RW.TokenizeVocab("game|play|grid\nrules");
            Assert.Equal(new[] { "play", "grid" }, Vocabulary["game"]);
            Assert.Empty(Vocabulary["rules"]);

            Assert.Equal(new double[,] { { 1, 2 }, { 3, 4.5 } }, RW.TokenizeMatrix("1 2\n3 4.5"));
            // Only the first line is read, so the 2 below it is left out.
            Assert.Equal(new[] { 0, 0, 1 }, RW.TokenizeJoin("0 0 1\n2"));
            // One list per line holding its space-separated words; an empty line gives an empty
            // list.
            Assert.Equal(new[] { 0, 1, 2 }, RW.TokenizeLang("\na\nb c").Select(Line => Line.Count));
        }
    }
}
