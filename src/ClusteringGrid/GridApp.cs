/*
 * Runs the game window: a menu label and a 9×9 grid of buttons share one rectangle, and only one
 * of them is visible at a time. On Enter, a typed line goes to the Language log, then to
 * Clustering, then to Analysis. Analysis is handed the window itself, and the tests show it
 * calling back StartGame, Back, About and Reply. Cell clicks come in pairs and go to the
 * GridManager that StartGame creates; after each pair, ShowGrid redraws every cell, the score and
 * the next image. Manager stays null until StartGame, which is also what first makes the cells
 * visible.
 */
using ClusteringGrid.Properties;
using ClusteringGrid.Service;
using ClusteringGrid.Service.Clustering;
using ClusteringGrid.Service.DialogueManagement;
using ClusteringGrid.Service.Tools;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClusteringGrid.Applications
{
    /// <summary>
    /// Main window: a menu view with the goal or the About text, the 9×9 grid of a game, the black
    /// text zone for typed commands, the reply line, the score with the next image, and the option
    /// button that switches between French and English.
    /// </summary>
    class GridApp : Form
    {
        private const int CellSize = 40;

        private ILanguage Lang;
        /// <summary>
        /// Starts at 1 and flips between 1 and 0 on each option click; the tests show that 0
        /// selects the English files and keywords.
        /// </summary>
        private int LanguageID;
        private Analysis Analyzer;
        private Clustering Cluster;
        internal GridManager Manager;
        // When the game started or the last cluster was made: the time bonus counts from here.
        private DateTime LastCluster;
        /// <summary>
        /// Null while no token is picked; otherwise the {row, column} of the first click, taken
        /// from that cell's Tag.
        /// </summary>
        private int[] Selected;

        internal Label MenuView;
        internal Panel GridView;
        internal Button[,] Cells;
        internal TextBox TextZone;
        internal Label ReplyLine;
        internal Label ScoreLine;
        private PictureBox NextImage;
        internal Button OptionButton;

        public GridApp()
        {
            // The controls must exist before Back writes to MenuView.
            this.InitializeComponent();
            this.LanguageID = 1;
            this.Lang = new Language(new ReadWrite());
            this.Analyzer = new Analysis(this, this.Lang);
            this.Cluster = new Clustering(this.Lang);
            // Prepares the utterance clustering for the current language; OptionClick runs it
            // again after a switch.
            this.Cluster.ClusteringTest();
            this.Back();
        }

        /// <summary>
        /// Cell (i, j) sits at x = j·40, y = i·40, so i is the row and j the column; the Tag keeps
        /// {i, j} for CellClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "ClusteringGrid";
            this.Icon = Resources.ClusteringGame;
            this.ClientSize = new Size(560, 470);

            this.MenuView = new Label { Location = new Point(10, 10), Size = new Size(9 * CellSize, 9 * CellSize), Font = new Font(FontFamily.GenericSansSerif, 11) };
            this.GridView = new Panel { Location = this.MenuView.Location, Size = this.MenuView.Size };
            this.Cells = new Button[9, 9];
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    var Cell = new Button { Location = new Point(j * CellSize, i * CellSize), Size = new Size(CellSize, CellSize), Tag = new int[] { i, j }, BackgroundImageLayout = ImageLayout.Stretch };
                    Cell.Click += this.CellClick;
                    this.Cells[i, j] = Cell;
                    this.GridView.Controls.Add(Cell);
                }
            }

            this.ScoreLine = new Label { Location = new Point(390, 10), Size = new Size(160, 30), Text = "Score: 0" };
            this.NextImage = new PictureBox { Location = new Point(390, 45), Size = new Size(CellSize, CellSize), SizeMode = PictureBoxSizeMode.StretchImage };
            this.OptionButton = new Button { Location = new Point(390, 100), Size = new Size(CellSize, CellSize), BackgroundImage = Resources.Option };
            this.OptionButton.Click += this.OptionClick;
            this.TextZone = new TextBox { Location = new Point(10, 385), Size = new Size(540, 25), BackColor = Color.Black, ForeColor = Color.White };
            this.TextZone.KeyDown += this.TextZoneKeyDown;
            this.ReplyLine = new Label { Location = new Point(10, 420), Size = new Size(540, 40) };

            this.Controls.AddRange(new Control[] { this.MenuView, this.GridView, this.ScoreLine, this.NextImage, this.OptionButton, this.TextZone, this.ReplyLine });
        }

        /// <summary>
        /// Enter sends the typed utterance to the dialogue log, the utterance clustering and the
        /// dialogue manager.
        /// </summary>
        internal void TextZoneKeyDown(object Sender, KeyEventArgs E)
        {
            if (E.KeyCode != Keys.Enter || this.TextZone.Text.Trim().Length == 0)
            {
                return;
            }
            // Stops the handled Enter key from reaching the text box.
            E.SuppressKeyPress = true;
            var Utterance = this.TextZone.Text;
            // The box and the old reply are cleared before Analyze, so any reply it sets stays on
            // screen; Analyze runs last because a command such as quitter disposes the window.
            this.TextZone.Clear();
            this.Reply("");
            this.Lang.SaveDialogue(Utterance);
            this.Cluster.ClassOf(Utterance);
            this.Analyzer.Analyze(Utterance);
        }

        private void OptionClick(object Sender, EventArgs E)
        {
            this.LanguageID = 1 - this.LanguageID;
            this.Lang.ID = this.LanguageID;
            this.Cluster.ClusteringTest();
        }

        /// <summary>
        /// The first click picks a token, the second moves it there; a cluster adds the time bonus
        /// and scatters the refilled frame over the grid.
        /// </summary>
        private void CellClick(object Sender, EventArgs E)
        {
            var Cell = (int[])((Button)Sender).Tag;
            if (this.Selected == null)
            {
                this.Selected = Cell;
                return;
            }
            // Frame is {-1, -1} when no cluster forms, otherwise the frame's position, {0, 0} for
            // the top-left frame in the tests.
            var Frame = this.Manager.Move_Token(this.Selected[0], this.Selected[1], Cell[0], Cell[1]);
            this.Selected = null;
            if (Frame[0] != -1)
            {
                // Whole seconds since the last cluster plus one, so the divisor is never 0: 4.7 s
                // gives 4 + 1 = 5, a bonus of 81 / 5 = 16.
                this.Manager.AddBonusTime((int)(DateTime.Now - this.LastCluster).TotalSeconds + 1);
                // Restarting the clock makes each bonus measure only the time since the previous
                // cluster.
                this.LastCluster = DateTime.Now;
                this.Manager.Permutation(Frame[0], Frame[1]);
            }
            this.ShowGrid();
        }

        private void ShowGrid()
        {
            var Grid = this.Manager.GetGrid();
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // Index 1 of a token is its image, drawn from resource Square<image>; index 0
                    // is its digit, shown blank when 0.
                    this.Cells[i, j].BackgroundImage = this.Square(Grid[i][j][1]);
                    this.Cells[i, j].Text = Grid[i][j][0] == 0 ? "" : Grid[i][j][0].ToString();
                }
            }
            this.ScoreLine.Text = "Score: " + this.Manager.GetScore();
            this.NextImage.Image = this.Square(this.Manager.NextImageIndex);
        }

        private Image Square(int Index)
        {
            return (Image)Resources.ResourceManager.GetObject("Square" + Index);
        }

        private void ShowMenu(string Text)
        {
            this.MenuView.Text = Text;
            this.GridView.Visible = false;
            this.MenuView.Visible = true;
        }

        public void Reply(string Text)
        {
            this.ReplyLine.Text = Text;
        }

        public void StartGame()
        {
            // A fresh manager resets the grid and score; the clock and any half-made selection are
            // reset with it.
            this.Manager = new GridManager();
            this.LastCluster = DateTime.Now;
            this.Selected = null;
            this.ShowGrid();
            this.MenuView.Visible = false;
            this.GridView.Visible = true;
        }

        public void Back()
        {
            this.ShowMenu(Resources.Goal);
        }

        public void About()
        {
            this.ShowMenu(this.Lang.About);
        }
    }
}
