/*
 * Declares a language resource contract: read-only n-gram tables, matrices, word lists and culture
 * text, plus Save methods that accept new data and a write-only ID.
 */
using System.Collections.Generic;

namespace ClusteringGrid.Service.Tools
{
    interface ILanguage
    {
        //Tools
        SortedDictionary<string, double> Bigram { get; }
        SortedDictionary<string, double> Trigram { get; }
        SortedDictionary<string, double> Unigram { get; }
        SortedDictionary<string, string> Annotations { get; }
        List<List<string>> MonoLangualText { get; }
        List<string> Concepts { get; }
        double[,] UMatrix { get; }
        double[,] WMatrix { get; }
        double[,] VTMatrix { get; }
        List<List<string>> TrainingSample { get; }
        List<List<string>> Types { get; }
        List<int> JoiningTable { get; }
        SortedDictionary<string, string[]> Vocabulary { get; }
        string Culture { get; }
        List<string> How { get; }
        List<string> QuestCmd { get; }
        List<string> ErrorMenu { get; }

        List<string> Ambiguos { get; }

        List<string> Bye { get; }
        List<string> Pause { get; }
        List<string> Resume { get; }
        
        string About { get; }
        /// <summary>
        /// ID has only a setter, so callers can assign it but cannot read it back through this
        /// interface.
        /// </summary>
        int ID { set; }

        void SaveUniGram(SortedDictionary<string, double> UniGram);
        void SaveBiGram(SortedDictionary<string, double> BiGram);
        void SaveTrigram(SortedDictionary<string, double> TriGram);
        void SaveConcepts(string Concepts);
        /// <summary>
        /// U, W and VT are exposed as double[,] but saved from a string, so implementers convert
        /// between the two forms.
        /// </summary>
        void SaveU(string U);
        void SaveW(string W);
        void SaveVT(string VT);
        /// <summary>
        /// Concepts, Types and JoiningTable are likewise read as lists but saved from a single
        /// string.
        /// </summary>
        void SaveTypes(string Types);
        void SaveJoiningTable(string JoiningTable);
        void SaveDialogue(string utterance);
    }
}
