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
}

