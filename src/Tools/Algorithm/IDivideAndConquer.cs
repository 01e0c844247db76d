/*
 * Declares a comparison of two string lists bounded by Start and End, returning an integer.
 */
using System.Collections.Generic;

namespace ClusteringGrid.Service.Tools.Algorithm
{
    interface IDivideAndConquer
    {
        int SumCommonElements(List<string> list1, List<string> list2, int Start, int End);
    }
}
