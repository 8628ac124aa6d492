// Members of 128's global ComputerScanner that its pieces (ComputerScanner.6/.7.cs) call but none of the 9 pieces has.
// The other build's copy (PrineMex/Implementation/ComputerScanner.cs, out of the build) has all but MergeScannedBy and GetWMIErrorMessageCode.
using System.Data;
using System.Runtime.InteropServices;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.Credentials;

internal sealed partial class ComputerScanner
{
    private static void MergeScannedBy(ScanningAsset asset, DataRow row) =>
        throw new NotImplementedException("MergeScannedBy is not in the first commit.");

    private static void RecordComError(IScanningAsset asset, COMException exception) =>
        throw new NotImplementedException("RecordComError is not in the 9 pieces of ComputerScanner.");

    private static bool GetWMIErrorMessageCode(IScanningAsset asset, Exception exception, List<ICredential> credentialsUsed, ICredential credential, bool noAccess) =>
        throw new NotImplementedException("GetWMIErrorMessageCode is not in the first commit.");

    private void FillComputerSystemInfo(IScanningAsset asset, Func<IScanningAsset, bool> fillComputerSys) =>
        throw new NotImplementedException("FillComputerSystemInfo is not in the 9 pieces of ComputerScanner.");

    private static int RecordWmiAccessAttempt(IScanningAsset asset, int index, List<ICredential> credentials, bool isThisRetry, List<ICredential> added) =>
        throw new NotImplementedException("RecordWmiAccessAttempt is not in the 9 pieces of ComputerScanner.");

    private static bool TestWmiConnection(IScanningAsset asset, string target, string wmiPath, out bool hasFailed, out bool isUnreachable, IDbConnection db) =>
        throw new NotImplementedException("TestWmiConnection is not in the 9 pieces of ComputerScanner.");
}
