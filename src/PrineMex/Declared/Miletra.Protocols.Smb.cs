// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Protocols.Smb;

internal static partial class GeneratedExtensions
{
    public static bool DoPort139Checks(this INetBiosScanner value, object scanningAsset, PrineMex.Config.ScanConfiguration scanConfig, bool result, out Miletra.Protocols.Smb.NetBiosAndSmbScanData netBiosAndSmbScanData) => throw new NotImplementedException();
    public static string GetPortHeader(this bool value, string ipAddress, int arg1, string ftpHeader) => throw new NotImplementedException();
    public static void ScanOpenPortTCP(this bool value, int[] arg0) => throw new NotImplementedException();
}

public partial class SmbData
{
    public string NativeLM { get; set; }
    public string NativeOs { get; set; }
}
