/*
 * Declares an indexing contract: Index maps utterances to string-keyed vectors, and the Similarity
 * overloads score a query into integer-keyed doubles, one against caller-supplied weighting.
 */
using System;
using System.Collections.Generic;

namespace ClusteringGrid.Service.Clustering
{
    interface IIndexing
    {
        SortedDictionary<string, double[]> Index(List<string> utterances);
        void LSA(List<List<string>> Elements);
        Dictionary<int, double> Similarity(string query);
        Dictionary<int, double> Similarity(string query, SortedDictionary<string, double[]> weighting);
    }
}
