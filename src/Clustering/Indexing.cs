using ClusteringGrid.Service.Tools;

namespace ClusteringGrid.Service.Clustering
{
    partial class Indexing : IIndexing
    {
        /// <summary>
        /// Stored for the part of the class defined elsewhere.
        /// </summary>
        private ILanguage Lang;

        public Indexing(ILanguage Lang)
        {
            this.Lang = Lang;
        }
    }
}
