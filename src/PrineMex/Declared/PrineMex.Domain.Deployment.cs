// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Deployment;

public partial class DeploymentPackage
{
    public DeploymentPackage(PrineMex.Domain.Deployment.DeploymentPackage deploymentPackageOriginal) { }
    public System.Collections.Generic.Dictionary<int, string> CommandDic { get; set; }
    public object CredShowName { get; set; }
    public object Destination { get; set; }
    public string DomainName { get; set; }
    public global::PrineMex.Deployment.ExecutionMode ExecutionMode { get; set; }
    public object Executor { get; set; }
    public string Guid { get; set; }
    public object IsVisible { get; set; }
    public int Loops { get; set; }
    public object PackageID { get; set; }
    public string PackageName { get; set; }
    public object PackageScheduleID { get; set; }
    public System.Security.SecureString Password { get; set; }
    public bool Rescan { get; set; }
    public object ScheduleName { get; set; }
    public string SharePath { get; set; }
    public string ShareUserName { get; set; }
    public int ShutDown { get; set; }
    public int ShutDownTime { get; set; }
    public int StepCount { get; set; }
    public global::PrineMex.Domain.Scanning.ScanningAsset ThisScanningAsset { get; set; }
    public double Timeout { get; set; }
    public string UserName { get; set; }
    public string Version { get; set; }
}

// a deployment package (tsysPackages row): who last changed it ("Miletra" while a built-in package is unedited)
public partial class Package
{
    public string Changedby { get; set; }
}

// The deployment queues the scan config holds, typed as the deployment code uses them; one lock object per list.
public partial class PackageDeploymentQueues
{
    public System.Collections.Concurrent.ConcurrentQueue<System.Collections.Generic.KeyValuePair<long, DeploymentPackage>> DeployerWaitQueue { get; } = new();
    public System.Collections.Generic.List<DeploymentPackage> DeploymentAfterScanList { get; } = new();
    public PrineMex.Domain.Helper.IHeap<long, DeploymentPackage> DeploymentProcessPriorityQueue { get; } = new PrineMex.Domain.Helper.FibonacciHeap<long, DeploymentPackage>(null, false);
    public System.Collections.Generic.List<DeploymentPackage> DeploymentScheduleList { get; } = new();
    public System.Collections.Generic.List<DeploymentPackage> PackageProcessList { get; } = new();
    public System.Collections.Generic.List<DeploymentPackage> PackageScheduleList { get; } = new();
    public System.Collections.Concurrent.ConcurrentQueue<string> AfterScanDeployQueue { get; } = new();
    public object DeploymentAfterScanListLock { get; } = new();
    public object DeploymentProcessPriorityQueueLock { get; } = new();
    public object DeploymentScheduleListLock { get; } = new();
    public object PackageProcessListLock { get; } = new();
    public object PackageScheduleListLock { get; } = new();
}
