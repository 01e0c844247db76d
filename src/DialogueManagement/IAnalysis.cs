/*
 * Declares a single void Analyze step that takes one utterance string.
 */
namespace ClusteringGrid.Service.DialogueManagement
{
    interface IAnalysis
    {
        void Analyze(string utterance);
    }
}
