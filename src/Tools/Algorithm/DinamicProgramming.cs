/*
 * Computes the length of the longest common subsequence of two token lists with a bottom-up table.
 * Cell [i, j] holds the best length for the prefixes ending at positions i and j.
 */
using System;
using System.Collections.Generic;

namespace ClusteringGrid.Service.Tools.Algorithm
{
    internal class DinamicProgramming : IDinamicProgramming { 
      
        public int LongestCommonSubsequence(List<string> Sequence1, List<string> Sequence2)
        {
            // Both lists must be non-empty, because the table size and the seeding of the first
            // row and column read element 0. Example: for [a, b, c] and [b, c] the first column
            // becomes 0, 1, 1, and cell [2, 1] becomes 2 because c matches c.
            int[,] maximumOfValues = new int[Sequence1.Count, Sequence2.Count];
            for (int i = 0; i < Sequence1.Count; i++)
                if (Sequence1[i] == Sequence2[0]) maximumOfValues[i, 0] = 1;
                else if (i > 0) maximumOfValues[i, 0] = maximumOfValues[i - 1, 0];
            for (int i = 0; i < Sequence2.Count; i++)
                if (Sequence2[i] == Sequence1[0]) maximumOfValues[0, i] = 1;
                else if (i > 0) maximumOfValues[0, i] = maximumOfValues[0, i - 1];
            for (int i = 1; i < Sequence1.Count; i++)
            {
                for (int j = 1; j < Sequence2.Count; j++)
                {
                    if (Sequence1[i] == Sequence2[j])
                        //1+Path of values TL
                        maximumOfValues[i, j] = maximumOfValues[i - 1, j - 1] + 1;
                    else
                    {
                        //Max of upper and left cell
                        maximumOfValues[i, j] = Math.Max(maximumOfValues[i - 1, j], maximumOfValues[i, j - 1]);
                    }
                }
            }
            // The bottom-right cell covers both whole lists, so it holds the final length.
            return maximumOfValues[Sequence1.Count - 1, Sequence2.Count - 1];
        }
    }
}
