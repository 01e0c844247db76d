/*
 * Declares four void operations; only ClassOf takes input, a query string.
 */
namespace ClusteringGrid.Service.Clustering
{
    interface IClustering
    {
        void ClusteringTest();
        void DataAnalyse();
        void Tagging();
        void ClassOf(string query);
    }
}
