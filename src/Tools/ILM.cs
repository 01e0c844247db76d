/*
 * Declares a single Training operation that takes no arguments and returns nothing.
 */
namespace ClusteringGrid.Service.Tools
{
    interface ILM
    {
        void Training();
    }
}
