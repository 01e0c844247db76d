/*
 * Drives one shown GridApp per test the way a player would. The Type helper fills TextZone and
 * calls the Enter handler, and cells and the option button are pressed with PerformClick. xUnit
 * builds a new instance for each test, so every test starts from a fresh window at the menu view,
 * and Dispose closes it afterwards. Parallel runs are turned off for the assembly because the
 * tests share files written in the working directory and, in ModelTests, the console output.
 */
using ClusteringGrid.Applications;
using ClusteringGrid.Properties;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClusteringGrid.Tests
{
    /// <summary>
    /// The jobs of the main window, driven as a player drives them: typed commands in the text
    /// zone, clicks on the cells and on the option button.
    /// </summary>
    public class WindowTests : IDisposable
    {
        private GridApp Window;

        public WindowTests()
        {
            this.Window = new GridApp();
            this.Window.Show();
        }

        public void Dispose()
        {
            this.Window.Dispose();
        }

        private void Type(string Utterance)
        {
            this.Window.TextZone.Text = Utterance;
            this.Window.TextZoneKeyDown(this.Window.TextZone, new KeyEventArgs(Keys.Enter));
        }

        [Fact]
        public void StartShowsTheMenuViewWithTheGoalAndTheTextZone()
        {
            Assert.NotNull(this.Window.Icon);
            Assert.True(this.Window.MenuView.Visible);
            Assert.False(this.Window.GridView.Visible);
            // The first view shows the goal text, set by Back in the constructor.
            Assert.Equal(Resources.Goal, this.Window.MenuView.Text);
            Assert.Equal(Color.Black, this.Window.TextZone.BackColor);
            Assert.Equal("Score: 0", this.Window.ScoreLine.Text);
            Assert.NotNull(this.Window.OptionButton.BackgroundImage);
        }

        [Fact]
        public void TypedStartDealsTheGridWithEachTokensImageAndDigit()
        {
            this.Type("commencer");

            Assert.True(this.Window.GridView.Visible);
            var Grid = this.Window.Manager.GetGrid();
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // Digit 0 shows as empty text.
                    Assert.Equal(Grid[i][j][0] == 0 ? "" : Grid[i][j][0].ToString(), this.Window.Cells[i, j].Text);
                    var Square = (Bitmap)Resources.ResourceManager.GetObject("Square" + Grid[i][j][1]);
                    // Compares one pixel rather than the image objects, to check that the right
                    // Square resource was drawn.
                    Assert.Equal(Square.GetPixel(0, 0), ((Bitmap)this.Window.Cells[i, j].BackgroundImage).GetPixel(0, 0));
                }
            }
        }

        [Fact]
        public void TwoClicksThatMakeAFrameOfOneImageScoreNinePlusTheTimeBonus()
        {
            var Started = DateTime.Now;
            this.Type("commencer");
            var Grid = this.Window.Manager.GetGrid();
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Blank digits, with image 5 throughout the top-left frame except image 6 at
                    // (0, 0).
                    Grid[i][j] = new int[] { 0, i + j == 0 ? 6 : 5 };
                }
            }
            // The token that completes the frame when moved to (0, 0).
            Grid[4][4] = new int[] { 0, 5 };

            // The first click picks (4, 4) and the second moves it to (0, 0).
            this.Window.Cells[4, 4].PerformClick();
            this.Window.Cells[0, 0].PerformClick();

            int Score = this.Window.Manager.GetScore();
            // The bonus clock starts in StartGame, after Started, so it counts fewer seconds. At
            // 3.2 s measured here, the score is at least 9 + 81 / 4 = 29, and it can't exceed 9 +
            // 81.
            Assert.InRange(Score, 9 + 81 / ((int)(DateTime.Now - Started).TotalSeconds + 1), 9 + 81);
            Assert.Equal("Score: " + Score, this.Window.ScoreLine.Text);
            // The refill used up one image, and NextImageIndex moved on to 10.
            Assert.Equal(10, this.Window.Manager.NextImageIndex);
        }

        [Fact]
        public void TypedCommandsReachTheWindowThroughTheDialogueManager()
        {
            this.Type("propos");
            Assert.StartsWith("Le jeu", this.Window.MenuView.Text);

            this.Type("zzz");
            // An unrecognised word still gets a non-empty reply.
            Assert.NotEqual("", this.Window.ReplyLine.Text);

            this.Type("commencer");
            this.Type("retour");
            Assert.Equal(Resources.Goal, this.Window.MenuView.Text);
            Assert.True(this.Window.MenuView.Visible);

            this.Type("quitter");
            // quitter disposes the window.
            Assert.True(this.Window.IsDisposed);
        }

        [Fact]
        public void TheOptionButtonSwitchesToEnglishKeywordsAndReplies()
        {
            // The first click switches LanguageID from 1 to 0, the English side.
            this.Window.OptionButton.PerformClick();
            this.Type("about");

            Assert.StartsWith("The game", this.Window.MenuView.Text);
        }

        [Fact]
        public void TypedUtterancesAreAppendedToTheDialogueLog()
        {
            this.Type("bonjour le jeu");

            // The utterance is appended after a newline to the French log, French being the
            // starting language.
            Assert.EndsWith("\nbonjour le jeu", File.ReadAllText("DialogueFR.txt"));
        }
    }
}
