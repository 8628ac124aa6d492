// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Deployment;

public partial class DeploymentPackage
{
    public DeploymentPackage() { }
    // a copy with every property of the original (the deployer and the processor each work on their own copy)
    public DeploymentPackage(PrineMex.Domain.Deployment.DeploymentPackage deploymentPackageOriginal)
    {
        foreach (var property in typeof(DeploymentPackage).GetProperties()) if (property.CanWrite) property.SetValue(this, property.GetValue(deploymentPackageOriginal));
    }
    // the target asset and, when it is offline, until when (RetryTime hours) and from when (RetryDate) it is tried again
    public int AssetID { get; set; }
    public int RetryTime { get; set; }
    public System.DateTime RetryDate { get; set; }
    public System.DateTime RetryEndDate { get; set; }
    // the schedule (tsysDeploymentSchedules) and the targets (LinkType 0 report, 1 asset group, 2 assets) of its TsysPackageSchedule row
    public System.DateTime NextExecution { get; set; }
    public System.DateTime StartTime { get; set; }
    public string ScheduleExecutionMode { get; set; }
    public long Interval { get; set; }
    public int WeekDays { get; set; }
    public int MonthDays { get; set; }
    public int LinkType { get; set; }
    public string ReportQuery { get; set; }
    public int AssetGroupID { get; set; }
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
    public System.Collections.Generic.List<DeploymentPackage> DeploymentRunNowList { get; } = new();
    public object DeploymentRunNowListLock { get; } = new();
    public System.Collections.Generic.List<DeploymentPackage> PackageProcessList { get; } = new();
    public System.Collections.Generic.List<DeploymentPackage> PackageScheduleList { get; } = new();
    public System.Collections.Concurrent.ConcurrentQueue<string> AfterScanDeployQueue { get; } = new();
    public object DeploymentAfterScanListLock { get; } = new();
    public object DeploymentProcessPriorityQueueLock { get; } = new();
    public object DeploymentScheduleListLock { get; } = new();
    public object PackageProcessListLock { get; } = new();
    public object PackageScheduleListLock { get; } = new();
}
