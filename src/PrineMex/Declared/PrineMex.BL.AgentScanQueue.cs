// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.AgentScanQueue;

public partial class AgentScanQueue : PrineMex.BL.AgentScanQueue.IAgentScanQueue
{
    // the agent scans waiting to be processed, oldest first; no limit when the maximum is null
    private readonly System.Collections.Concurrent.ConcurrentQueue<PrineMex.Utilities.Zipping.AgentQueueItem> queue = new();
    private readonly int? maxNumberOfEntriesPerQueue;
    public AgentScanQueue(System.Nullable<int> maxNumberOfEntriesPerQueue) { this.maxNumberOfEntriesPerQueue = maxNumberOfEntriesPerQueue; }
    public int Count => queue.Count;
    public PrineMex.Utilities.Zipping.EnqueueResult Enqueue(PrineMex.Utilities.Zipping.AgentQueueItem agentQueueItem)
    {
        if (queue.Count >= maxNumberOfEntriesPerQueue)
            return PrineMex.Utilities.Zipping.EnqueueResult.MaxQueueSizeReached;
        queue.Enqueue(agentQueueItem);
        return PrineMex.Utilities.Zipping.EnqueueResult.Enqueued;
    }
    public bool TryDequeue(out PrineMex.Utilities.Zipping.AgentQueueItem agentQueueItem) => queue.TryDequeue(out agentQueueItem);
}

public partial interface IAgentScanQueue
{
    int Count { get; }
    PrineMex.Utilities.Zipping.EnqueueResult Enqueue(PrineMex.Utilities.Zipping.AgentQueueItem agentQueueItem);
    bool TryDequeue(out PrineMex.Utilities.Zipping.AgentQueueItem agentQueueItem);
}
