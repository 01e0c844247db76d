/*
 * Picks reply phrases for Edge: each method returns a random entry from the matching phrase list
 * of Lang. Random.Next(Count) gives an index from 0 to Count-1, so every entry can be picked, and
 * an empty list leaves no valid index.
 */
using System;
using System.Linq;
using ClusteringGrid.Service.Tools;

namespace ClusteringGrid.Service.DialogueManagement
{
    class Format
    {
        private ILanguage Lang;
        private Random Rand;

        public Format(ILanguage Lang)
        {
            this.Lang = Lang;
            this.Rand = new Random();
        }

        internal string How()
        {
            return this.Lang.How[this.Rand.Next(this.Lang.How.Count)];
        }

        internal string QuestCmd()
        {
            return this.Lang.QuestCmd[this.Rand.Next(this.Lang.QuestCmd.Count)];
        }
        /// <summary>
        /// Prepends the menu item to the phrase with no separator, so "setting" is joined directly
        /// to the chosen phrase.
        /// </summary>
        internal string ErrorMenu(string Item)
        {
            return Item+this.Lang.ErrorMenu[this.Rand.Next(this.Lang.ErrorMenu.Count)];
        }

        internal string Ambiguos()
        {
            return this.Lang.Ambiguos[this.Rand.Next(this.Lang.Ambiguos.Count)];
        }

        internal string Bye()
        {
            return this.Lang.Bye[this.Rand.Next(this.Lang.Bye.Count)];
        }

        internal string Pause()
        {
            return this.Lang.Pause[this.Rand.Next(this.Lang.Pause.Count)];
        }

        internal string Resume()
        {
            return this.Lang.Resume[this.Rand.Next(this.Lang.Resume.Count)];
        }
    }
}
