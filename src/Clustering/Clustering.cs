using ClusteringGrid.Service.Tools;

namespace ClusteringGrid.Service.Clustering
{
    partial class Clustering : IClustering
    {
        /// <summary>
        /// Stored for the part of the class defined elsewhere.
        /// </summary>
        private ILanguage Lang;
        public Clustering(ILanguage Lang)
        {
            this.Lang = Lang;
        }
    }
}
