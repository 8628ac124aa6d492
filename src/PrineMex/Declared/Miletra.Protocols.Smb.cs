// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Protocols.Smb;

internal static partial class GeneratedExtensions
{
    // the Windows port checks on 139/445: the NetBIOS/SMB scan, which records both ports and may change the Windows verdict
    public static bool DoPort139Checks(this INetBiosScanner value, PrineMex.Domain.Scanning.IScanningAsset scanningAsset, PrineMex.Config.ScanConfiguration scanConfig, bool result, out Miletra.Protocols.Smb.NetBiosAndSmbScanData netBiosAndSmbScanData) => value.TryScanNetBios(scanningAsset, scanConfig, result, out netBiosAndSmbScanData);
    public static string GetPortHeader(this bool value, string ipAddress, int arg1, string ftpHeader) => throw new NotImplementedException();
    public static void ScanOpenPortTCP(this bool value, int[] arg0) => throw new NotImplementedException();
}

public partial class SmbData
{
    public string NativeLM { get; set; }
    public string NativeOs { get; set; }
}
