/*
 * Declares one method comparing two string lists and returning an integer.
 */
using System.Collections.Generic;

namespace ClusteringGrid.Service.Tools.Algorithm
{
    interface IDinamicProgramming
    {
        int LongestCommonSubsequence(List<string> list1, List<string> list2);
    }
}
