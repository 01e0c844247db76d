using System;
using System.Collections.Generic;
using System.Linq;
using ClusteringGrid.Service.Tools;
using ClusteringGrid.Service;
using ClusteringGrid.Applications;

namespace ClusteringGrid.Service.DialogueManagement
{
    /// <summary>
    /// Turns a recognized utterance into keyword concepts, groups them by command and hands the
    /// first parse to Decision.
    /// </summary>
    class Analysis : IAnalysis
    {
        private List<string> Aims;
        private ILM LMGame;
        private List<double> Weights;
        private List<List<string>[]> ConceptsSyntax;
        private Decision DecisionProcess;
        private ILanguage Lang;

        public Analysis(GridApp GridCluster, ILanguage Lang)
        {
            this.Lang = Lang;
            this.LMGame = new LM(this.Lang);
            this.LMGame.Training();
            this.DecisionProcess = new Decision(this.Lang, GridCluster);
            // Words that open a new command group in Semantic; a keyword whose annotation is not
            // listed here joins the group before it.
            this.Aims = new List<string>(new string[]{ "back", "step", "restart", "about", "start", "how", "setting", "score", "quit", "resume", "confirm", "reply", "pause", "next", "top", "greetings" });
        }
        
        /// <summary>
        ///  eseguo l'analisi dell'utterance
        /// </summary>
        /// <param name="Utterance">l'utterance proveniente da speech recognizer</param>
        public void Analyze(string Utterance)
        {
            // * analisi sintattica
            var Concepts = new List<string>[2];
            Concepts[0] = new List<string>(); Concepts[1] = new List<string>();
            // Weights and ConceptsSyntax are rebuilt on every call and stay index-aligned:
            // Weights[n] scores ConceptsSyntax[n].
            this.Weights = new List<double>();
            this.ConceptsSyntax = new List<List<string>[]>();
            // Keyword matching runs on the lowercased text, so annotation keys must be lowercase
            // to match.
            this.Syntactic(0, Utterance.ToLower(), this.Lang.Annotations.Keys.ToList(), Concepts, 0.0);
            Console.WriteLine("\n AnalysisResults:\n"+string.Join("\n", this.ConceptsSyntax.Select(c => string.Join(" ||   ", c[0])+"\n"+string.Join(" || ", c[1]))));
            
            // * analisi semantica sul primo risultato sintattico
            this.Semantic(this.ConceptsSyntax[0], this.Weights[0]);
        }
        
        /// <summary>
        /// Splits one parse into groups, each opened by an Aims word; words before the first Aims
        /// word go into an "ambiguos" group.
        /// </summary>
        public void Semantic(List<string>[] Concepts, Double Weight)
        {
            // A parse with no concept gives a single "ambiguos" group.
            int i = 0; string item = Concepts[0].FirstOrDefault(); // Bag of word
            List<Dictionary<string, string>> ConceptsOrdered = new List<Dictionary<string, string>>();
            
            // elementi della bag of word che iniziano una lista di concetti (seguiti poi dai quelli semantici)
            Dictionary<string, string> Group;
            if (this.Aims.Contains(item))
                Group = new Dictionary<string, string> { { Concepts[0][i], Concepts[1][i++] } };
            else
                Group = new Dictionary<string, string> { { "ambiguos", "" } };

            // Each word is a dictionary key: a concept type that repeats inside one group keeps
            // its last word.
            Console.WriteLine("aim key:" + string.Join("; ", Group.Keys) + "\n aim val: " + string.Join("; ", Group.Values));
            // ordinamento dei concetti estrapolati dalle parole dell'utterance (semantico)
            while (i < Concepts[1].Count) // nell'indice 1 di questa lista ho la bag of word dell'utterance
            {
                if (this.Aims.Contains(Concepts[0][i])) // se la parola è in uno degli index della libreria come action/comando interamente corretta
                {
                    // memorizzo i concetti del comando analizzato prima
                    ConceptsOrdered.Add(Group);
                    
                    // cambio comando di riferimento e memorizzo la parola considerata in-azione
                    Group = new Dictionary<string, string> { { Concepts[0][i], Concepts[1][i++] } };
                }
                else // se la parola non è un comando o azione allora la aggiungo ai concetti rilevati
                    Group[Concepts[0][i]] = Concepts[1][i++];
            }
            // The last open group is added here because the loop only stores a group when the next
            // command appears.
            ConceptsOrdered.Add(Group); // riempio i concetti dopo aver analizzato tutte le parole

            this.DecisionProcess.Semantic(ConceptsOrdered, Weight);
        }

        /// <summary>
        /// Analisi ricorsiva dell'utterance per estrarre i significati delle parole chiave
        /// </summary>
        /// <param name="Start">int: partenza della stringa di input</param>
        /// <param name="Utterance">string: utterance da analizzare</param>
        /// <param name="Annotation">List<string>: list di parole da ricercare e mettere in relazione nell'utterance</param>
        /// <param name="Concepts">List<string>[]: concetti trovati della stringa (action e noun)</param>
        /// <param name="Weight">Double: peso del ramo nella ricerca</param>
        private void Syntactic(int Start, string Utterance, List<string> Annotation, List<string>[] Concepts, Double Weight)
        {
            // A parse ends within one character of the end because each match skips the character
            // after the keyword.
            if (Start >= (Utterance.Length-1)) // condizione di chiusura -> fine utterance (metto il punteggio)
            {
                // Weight counts matched keywords, so this is matches per concept; an empty concept
                // list gives a NaN or infinite weight.
                this.Weights.Add(Weight / Concepts[1].Count); // fine concetto -> noun-pointscore (intero bag of word)
                this.ConceptsSyntax.Add(Concepts);
            }
            else if (Annotation.Count == 0)
            {
                Concepts[0].Add("unknow");
                Concepts[1].Add(Utterance.Substring(Start));
                this.Weights.Add(Weight / Concepts[1].Count);
                this.ConceptsSyntax.Add(Concepts);
            }
            else // algoritmo ricorsivo
            {
                // salvataggio del nuovo prefisso in-base con le parole dell'annotazione o termini-chiave conosciuti
                List<string> Prefixed = Annotation.Where(k => Utterance.IndexOf(k, Start) > -1).ToList();                

                // se non trovo nessun prefisso
                if (Prefixed.Count == 0)
                {
                    // No keyword left: the rest of the text is recorded as one unknown concept and
                    // the branch ends.
                    Concepts[0].Add("unknow");
                    Concepts[1].Add(Utterance.Substring(Start));
                    this.Weights.Add(Weight / Concepts[1].Count); // fine concetto -> noun-pointscore (intero bag of word)
                    this.ConceptsSyntax.Add(Concepts);
                }
                else // altrimenti
                {
                    // e salvo in loc il primo termine trovato tra le parole chiavi nell'utterance considerata
                    int loc = Prefixed.Min(e => Utterance.IndexOf(e, Start));
                    
                    // se non ho il prefisso nella posizione zero allora è presente un'unknow action
                    if (loc!=Start)
                    {
                        Concepts[0].Add("unknow");
                        // The length stops one character before loc, dropping the separator in
                        // front of the keyword.
                        Concepts[1].Add(Utterance.Substring(Start, ((loc-1) - Start)));
                    }

                    // prelevo la parola nella posizione trovata e la elimino dalla lista dei termini trovati nell'utterance
                    List<string> Candidates = Prefixed.Where(k => loc == Utterance.IndexOf(k, Start)).ToList();
                    // Keywords starting at the same position are alternatives, so each branch
                    // continues without any of them.
                    Prefixed.RemoveAll((_k) => Candidates.Contains(_k));
                    
                    // Every candidate at the earliest position starts its own branch, so one
                    // utterance can give several parses.
                    foreach (string k in Candidates)
                    {
                        // inizializzo una nuova linsta di azioni e una di switch attuale
                        var Carry = new List<string>[2]; // Carry[0] -> action;; Carry[1] -> noun/substantive
                        // Each branch gets copies so that sibling branches do not share lists.
                        Carry[0] = Concepts[0].ToList(); // copio gli elementi degli indici 0 della lista Concepts
                        Carry[1] = Concepts[1].ToList(); // idem dell'indice 1

                        // aggiungo l'azione alla nuova lista
                        Carry[0].Add(this.Lang.Annotations[k]);
                        Carry[1].Add(k);

                        // Skips the keyword and one separator; every matched keyword adds 1 to the
                        // weight.
                        this.Syntactic(loc + k.Length + 1, Utterance, Prefixed, Carry, Weight + 1.0);
                    }
                }   
            }
        }
    }
}
