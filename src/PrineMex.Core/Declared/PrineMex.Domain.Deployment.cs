// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Deployment;

public partial class PackageDeploymentQueues
{
    public dynamic DeployerWaitQueue { get; set; }
    public dynamic DeploymentAfterScanList { get; set; }
    public dynamic DeploymentProcessPriorityQueue { get; set; }
    public dynamic DeploymentScheduleList { get; set; }
    public dynamic PackageProcessList { get; set; }
    public dynamic PackageScheduleList { get; set; }
    public dynamic AfterScanDeployQueue { get; set; }
    // One lock object per list, as the deployment code locks them
    public object DeploymentAfterScanListLock { get; } = new();
    public object DeploymentProcessPriorityQueueLock { get; } = new();
    public object DeploymentScheduleListLock { get; } = new();
    public object PackageProcessListLock { get; } = new();
    public object PackageScheduleListLock { get; } = new();
}

