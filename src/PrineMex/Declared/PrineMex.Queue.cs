// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Queue;

public partial interface IComputerWaitQueue
{
    bool AlreadyInQueue(System.Func<global::PrineMex.Domain.Scanning.ScanningAsset, bool> arg0);
    void Clear();
    int Count { get; set; }
    global::PrineMex.Domain.Scanning.ScanningAsset Dequeue();
    void Enqueue(global::PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, int arg1);
}

public partial interface IIpWaitQueue : System.Collections.Generic.IEnumerable<PrineMex.Utilities.BaseClasses.IpAddressToScan>
{
    void Clear();
    int Count { get; set; }
    global::PrineMex.Utilities.BaseClasses.IpAddressToScan Dequeue();
    void Enqueue(PrineMex.Utilities.BaseClasses.IpAddressToScan newItem, int arg1);
}
