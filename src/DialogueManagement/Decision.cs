/*
 * Turns the concept groups built from one parsed utterance into dialogue actions. Semantic walks
 * the groups in order and hands each one to a private handler, chosen by the first key that
 * matches in a fixed test order. Each handler forwards to the shared Edge, which holds the menu
 * lists and calls the grid application. Menu-bound commands are first checked against
 * Edge.MenuGame, and a missing entry is answered through Edge.ErrorMenu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClusteringGrid.Service.Tools;
using ClusteringGrid.Applications;

namespace ClusteringGrid.Service.DialogueManagement
{
    class Decision
    {
        /// <summary>
        /// A single Edge is created in the constructor and reused by every handler for all
        /// utterances.
        /// </summary>
        private Edge Link;
        private ILanguage Lang;

        public Decision(ILanguage Lang, GridApp GridCluster)
        {
            this.Lang = Lang;
            this.Link = new Edge(GridCluster, this.Lang);
        }

        /// <summary>
        /// Each dictionary is one group: its keys are aim words or concept types, and its values
        /// are the words matched in the utterance. Groups are handled strictly in list order, so a
        /// spoken "start ... pause" starts first and pauses second.
        /// </summary>
        public void Semantic(List<Dictionary<string, string>> ConceptsSemantic, Double Weight)
        {
            int k = -1;
            while (++k < ConceptsSemantic.Count)
            {
                // The else-if chain tests keys in this fixed order and runs one handler per group,
                // so a group holding both "start" and "pause" keys only starts. A group whose keys
                // match none of them produces no reply, for example a group opened by "step",
                // "next" or "top".
                if (ConceptsSemantic[k].Keys.Contains("start"))
                    Start(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("questCmd"))
                    QuestCmd(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("pause"))
                    Pause(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("stop"))
                    Stop(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("resume"))
                    Resume(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("restart"))
                    ReStart(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("back"))
                    Back(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("about"))
                    About(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("score"))
                    Score(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("setting"))
                    Setting(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("quit"))
                    Quit(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("greetings"))
                    Greet(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("how"))
                    How(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("reply"))
                    Reply(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("confirm"))
                    Confirm(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("bye"))
                    Bye(ConceptsSemantic, Weight, k);

                else if (ConceptsSemantic[k].Keys.Contains("ambiguos"))
                    Ambiguos(ConceptsSemantic, Weight, k);
            }
        }

        /// <summary>
        /// Replies with the user's own greeting word, which is the value the analysis step stored
        /// under "greetings", rather than with a phrase from Format.
        /// </summary>
        private void Greet(List<Dictionary<string, string>> ConceptsSemantic, Double Weight, int k)
        {
            this.Link.Greet(ConceptsSemantic[k]["greetings"]);
        }
        private void How(List<Dictionary<string, string>> ConceptsSemantic, Double weight, int k)
        {
            this.Link.How();
        }

        private void Ambiguos(List<Dictionary<string, string>> ConceptsSemantic, Double weight, int k)
        {
            this.Link.Ambiguos();
        }

        private void Bye(List<Dictionary<string, string>> ConceptsSemantic, Double Weight, int k)
        {
            this.Link.Bye();
        }

        private void Confirm(List<Dictionary<string, string>> ConceptsSemantic, Double Weight, int k)
        {
            this.Link.Confirm();
        }

        private void Reply(List<Dictionary<string, string>> ConceptsSemantic, Double Weight, int k)
        {
            this.Link.Reply();
        }

        private void Quit(List<Dictionary<string, string>> ConceptsSemantic, Double Weight, int k)
        {
            this.Link.Quit();
        }
        private void Setting(List<Dictionary<string, string>> ConceptsSemantic, double Weight, int k)
        {
            // Setting is allowed only when the current menu list has "setting"; otherwise the
            // error reply is built from the word "setting" itself.
            if (this.Link.MenuGame.Contains("setting"))
                this.Link.Setting();
            else
                this.Link.ErrorMenu("setting");
        }
        private void Score(List<Dictionary<string, string>> ConceptsSemantic, double Weight, int k)
        {
            // Checks for "core", the spelling under which the main menu lists the score entry, and
            // names that same word in the error reply.
            if (this.Link.MenuGame.Contains("core"))
                this.Link.Score();
            else
                this.Link.ErrorMenu("core");
        }
        private void About(List<Dictionary<string, string>> ConceptsSemantic, double Weight, int k)
        {
            if (this.Link.MenuGame.Contains("about"))
                this.Link.About();
            else
                this.Link.ErrorMenu("about");
        }

        private void Back(List<Dictionary<string, string>> ConceptsSemantic, double Weight, int k)
        {
            this.Link.Back();
        }
        private void ReStart(List<Dictionary<string, string>> ConceptsSemantic, double Weight, int k)
        {
            if(this.Link.MenuGame.Contains("restart"))
                this.Link.ReStart();
            else
                this.Link.ErrorMenu("restart");
        }
        private void Resume(List<Dictionary<string, string>> ConceptsSemantic, double Weight, int k)
        {
            this.Link.Resume();
        }
        private void Stop(List<Dictionary<string, string>> ConceptsSemantic, double Weight, int k)
        {
            this.Link.Stop();
        }
        private void Pause(List<Dictionary<string, string>> ConceptsSemantic, double Weight, int k)
        {
            this.Link.Pause();
        }
        /// <summary>
        /// Looks one group ahead: the question is answered only when a following group exists and
        /// carries neither "ambiguos" nor "unknow". For example, the groups [questCmd],[ambiguos]
        /// give Ambiguos here, and the loop then dispatches the second group on its own as well.
        /// </summary>
        private void QuestCmd(List<Dictionary<string, string>> ConceptsSemantic, double Weight, int k)
        {
            // A question with nothing after it is as unclear as one followed by unknown words.
            if (k + 1 == ConceptsSemantic.Count || ConceptsSemantic[k + 1].ContainsKey("ambiguos") || ConceptsSemantic[k + 1].ContainsKey("unknow"))
                this.Link.Ambiguos();
            else
                this.Link.QuestCmd();
        }
        private void Start(List<Dictionary<string, string>> ConceptsSemantic, Double Weight, int k)
        {
            // Start follows the same menu gate as Setting, About and ReStart; on success,
            // Edge.Start tells the grid application to start the game.
            if (this.Link.MenuGame.Contains("start"))
                this.Link.Start();
            else
                this.Link.ErrorMenu("start");
        }
    }
}
