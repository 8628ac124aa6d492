// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.AgentScanQueue;

public partial class AgentScanQueue : PrineMex.BL.AgentScanQueue.IAgentScanQueue
{
    public AgentScanQueue(System.Nullable<int> maxNumberOfEntriesPerQueue) { }
    public int Count { get; set; }
    public dynamic Enqueue(PrineMex.Utilities.Zipping.AgentQueueItem agentQueueItem) => throw new NotImplementedException();
    public bool TryDequeue(out PrineMex.Utilities.Zipping.AgentQueueItem agentQueueItem) => throw new NotImplementedException();
}

public partial interface IAgentScanQueue
{
    int Count { get; set; }
    dynamic Enqueue(PrineMex.Utilities.Zipping.AgentQueueItem agentQueueItem);
    bool TryDequeue(out PrineMex.Utilities.Zipping.AgentQueueItem agentQueueItem);
}
