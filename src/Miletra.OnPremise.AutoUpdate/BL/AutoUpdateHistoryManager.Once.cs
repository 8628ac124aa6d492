// Missing half of the partial AutoUpdateHistoryManager (134): AddHistoryOnce, declared by IAutoUpdateHistoryManager.
namespace Miletra.OnPremise.AutoUpdate.BL;

public partial class AutoUpdateHistoryManager
{
    /// <summary>Writes the entry only the first time this process sees the same status, version and message.</summary>
    public Task AddHistoryOnce(string status, string version, string message, CancellationToken cancellationToken)
    {
        return _historyKeysAddedInProcess.TryAdd($"{status}|{version}|{message}", 0)
            ? AddHistory(status, version, message, cancellationToken)
            : Task.CompletedTask;
    }
}
