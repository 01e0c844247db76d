/*
 * Bridges dialogue decisions to the grid application. Each public method sends one reply through
 * GridApp.Reply, using either a random phrase from Format or an empty string, and some methods
 * then make a navigation call such as Close, StartGame, Back or About. The four menu lists are
 * fixed word sets filled by the two-argument constructor, and MenuGame exposes the main list to
 * Decision for its menu checks.
 */
using System.Collections.Generic;
using ClusteringGrid.Applications;
using ClusteringGrid.Service.Tools;

namespace ClusteringGrid.Service.DialogueManagement
{
    class Edge
    {
        private Format Formatting;
        private GridApp GridCluster;
        private ILanguage Lang;
        private List<string> MenuAbout;
        private List<string> MainMenu;
        private List<string> MenuSetting;
        private List<string> MenuStart;

        /// <summary>
        /// Leaves GridCluster and Formatting unset, so calling any reply method on an instance
        /// built this way throws NullReferenceException.
        /// </summary>
        public Edge(){}
        
        public Edge(GridApp GridCluster, ILanguage Lang)
        {
            this.GridCluster = GridCluster;
            this.Lang = Lang;

            this.Formatting = new Format(this.Lang);
            // Decision tests these entries by exact word; the score entry is spelled "core".
            this.MainMenu   = new List<string>(new string[] { "about", "start", "core", "quit", "setting" });
            this.MenuSetting= new List<string>(new string[] { "back", "level", "step" });
            this.MenuAbout  = new List<string>(new string[] { "back", "next", "top" });
            this.MenuStart  = new List<string>(new string[] { "back", "restart", "stop", "quit", "resume", "pause" });
        }
        /// <summary>
        /// Decision reads this before menu-bound commands. It returns the MainMenu list itself, so
        /// any change made to the returned list also changes MainMenu.
        /// </summary>
        public List<string> MenuGame
        {
            get { return this.MainMenu; }
            private set { }
        }

        public void Ambiguos()
        {
            this.GridCluster.Reply(this.Formatting.Ambiguos());
        }

        /// <summary>
        /// Sends the farewell phrase before closing the application; Quit does the same with an
        /// empty reply.
        /// </summary>
        public void Bye()
        {
            this.GridCluster.Reply(this.Formatting.Bye());
            this.GridCluster.Close();
        }

        public void Confirm()
        {
            this.GridCluster.Reply("");
        }

        public void ErrorMenu(string Item)
        {
            this.GridCluster.Reply(this.Formatting.ErrorMenu(Item));
        }

        public void Greet(string Greettings)
        {
            this.GridCluster.Reply(Greettings);
        }

        public void How()
        {
            this.GridCluster.Reply(this.Formatting.How());
        }

        public void Pause()
        {
            this.GridCluster.Reply(this.Formatting.Pause());
        }

        public void QuestCmd()
        {
            this.GridCluster.Reply(this.Formatting.QuestCmd());
        }

        public void Quit()
        {
            this.GridCluster.Reply("");
            this.GridCluster.Close();
        }

        public void Reply()
        {
            this.GridCluster.Reply("");
        }

        /// <summary>
        /// Replies with an empty string, then asks the grid application to start the game again,
        /// which is the same call Start makes.
        /// </summary>
        public void ReStart()
        {
            this.GridCluster.Reply("");
            this.GridCluster.StartGame();
        }

        public void Resume()
        {
            this.GridCluster.Reply(this.Formatting.Resume());
        }
        public void Back()
        {
            this.GridCluster.Reply("");
            this.GridCluster.Back();
        }
        public void Setting()
        {
            this.MenuGame = this.MenuSetting;
        }
        public void Start()
        {
            this.MenuGame = this.MenuStart;
            this.GridCluster.Reply("");
            this.GridCluster.StartGame();
        }
        public void Score()
        {
            this.GridCluster.Reply("");
            
        }
        public void Stop()
        {
            this.GridCluster.Reply("");
            this.GridCluster.Back();
        }
        internal void About()
        {
            this.MenuGame = this.MenuAbout;
            this.GridCluster.Reply("");
            this.GridCluster.About();
        }
    }
}
