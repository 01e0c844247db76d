using System;
using System.Linq;
using ClusteringGrid.Service.Tools;
using System.Collections.Generic;

namespace ClusteringGrid.Service.Clustering
{
    /// <summary>
    /// Tags training sentences with types and picks a type for a query by counting the types of its
    /// most similar sentences.
    /// </summary>
    class Clustering : IClustering
    {
        // elementi della lista
        private List<List<string>> Types;
        // indice degli appartenenti alla lista della variabile sovrastante
        private List<int> JoiningTable;
        // elementi addestramento
        private IIndexing Indexer;
        private ILanguage Lang;
        private List<List<string>> TrainingText;

        public Clustering()
        {
            this.Lang = new Language(new ReadWrite());
            this.Indexer = new Indexing(this.Lang);
        }

        public Clustering(ILanguage Lang)
        {
            this.Lang = Lang;
            this.Indexer = new Indexing(this.Lang);
        }

        /// <summary>
        /// Classificazione (attribuzione di un valore ad uno o più utterances)
        /// </summary>
        public void Tagging()
        {
            var classifyed = this.Lang.TrainingSample;
            int i = 0,k = -1;
            this.JoiningTable = new List<int>(); this.Types = new List<List<string>>();
            this.TrainingText = new List<List<string>>();

            // An empty sentence marks a new type: the next entry is the type's words and later
            // sentences belong to it.
            while (i< classifyed.Count)
            {
                if (classifyed[i].Count == 0)
                {
                    k++;
                    // A trailing empty entry makes ++i run past the end and throw.
                    this.Types.Add(classifyed[++i]);
                }
                else {
                    this.TrainingText.Add(classifyed[i++]);
                    // k stays -1 for sentences before the first marker, which would break indexing
                    // in ClassOf.
                    this.JoiningTable.Add(k);
                }
            }

            this.Lang.SaveTypes(string.Join("\n", this.Types.Select(t => string.Join(" ", t))));
            this.Lang.SaveJoiningTable(string.Join("\n", this.JoiningTable));

            Console.WriteLine("\nthis.Utterances.Count:\n" + this.TrainingText.Count);
        }

        /// <summary>
        ///  Analisi dei dati ...
        ///  >> Analizzare i dati raccolti e creare un corpus efficiente per latent semantic analysis
        /// </summary>
        public void DataAnalyse()
        {
            this.Indexer.LSA(this.TrainingText); // qui spezzo il corpus in utterances e ci faccio il LSA
        }

        /// <summary>
        /// Attribuzione di classi o tipi alle utterence date
        /// </summary>
        /// <param name="Query">utterance: può essere un vettore ma anche interi utterances</param>
        public void ClassOf(string Query)
        {
            // calcolo della similarity > similarity per ogni utterance
            var Similar = this.Indexer.Similarity(Query);
            Console.WriteLine("Results len: "+ Similar.Count + "\n Similarity:\n" + string.Join("\n", Similar.Select(r => string.Join(" ", this.TrainingText[r.Key])).ToList()));

            var Resultant = new int[this.Types.Count];
            int i = 0;
            foreach(int k in Similar.Keys)
            {// ogni utterance è messo in relazione con jointable -> per ottenere l'effettiva similarità con i types
                // Only the first ten similar sentences vote; each adds one to its type.
                if (i == 10) // prendo e guardo solo le prime dieci
                    break;

                Resultant[this.JoiningTable[k]]++;
                i++;
            }

            // On a tie the lowest type index wins.
            var maxi = Resultant.ToList().IndexOf(Resultant.Max()); // result indexing with max similarity

            Console.WriteLine("\n Classes:\n"+string.Join("\n", Resultant));
        }

        public void ClusteringTest()
        {
            this.Tagging();
            this.DataAnalyse();

            // Type data is reloaded from the language after tagging saved it.
            this.Types = this.Lang.Types;
            this.JoiningTable = this.Lang.JoiningTable;
        }
    }
}
