using System.Collections.Generic;

namespace ClusteringGrid.Service.Tools.Algorithm
{
    /// <summary>
    /// Counts positions where two sequences hold the same string, splitting the index range in
    /// halves. Both lists must have at least End+1 items and Start must not exceed End.
    /// </summary>
    class DivideAndConquer : IDivideAndConquer
    {
       
        public int SumCommonElements(List<string> Sequence1, List<string> Sequence2, int Start, int End)
        {
            // entro nella funzione considerando che l'elemento con indice Start è sempre minore del elemento con indice End
            if (Start == End)
            {
                // se siamo arrivati all'ultimo elemento uguale ad Start allora faccio un controllo tra quello della sequenza1 e quello della sequenza 2
                return Sequence1[Start] == Sequence2[End] ? 1 : 0;
            }
            else if (Start + 1 == End)
            {
                // se siamo a due elementi -> sono arrivato alla soluzione
                return (Sequence1[Start] == Sequence2[Start] ? 1 : 0) +
                       (Sequence1[End] == Sequence2[End] ? 1 : 0);
            }
            else
            {
                // Example: Start 0, End 5 gives medium 2, so the halves are 0..2 and 3..5; the
                // two-element base case stops the split early.
                int medium = (Start + End) / 2;
                return
                SumCommonElements(Sequence1, Sequence2, Start, medium) +
                SumCommonElements(Sequence1, Sequence2, medium + 1, End);
            }
        }
    }
}
