using System.Net;

namespace Miletra.Protocols.Smb;

/// <summary>
/// NetBios and SMB settings.
/// </summary>
/// <param name="TcpPortScanningTimeoutInMs">The time-out value in milliseconds for TCP port scanning.</param>
/// <param name="TcpPortScanningParallelism">The Parallelism factor for TCP port scanning.</param>
/// <param name="NetBiosNameServiceTimeoutInMs">The time-out value in milliseconds for NetBios name service.</param>
/// <param name="EpmClientTimeoutInMs">The time-out value in milliseconds for EPM (EndPoint Mapper) Client.</param>
/// <param name="SmbClientTimeoutInMs">The time-out value in milliseconds for SMB Client.</param>
/// <param name="MsRpcPort">The MS RPC port.</param>
/// <param name="NetBiosNameServicePort">The NetBios Name Service port.</param>
/// <param name="SmbOverNetBiosPort">The SMB over NetBios port.</param>
/// <param name="SmbDirectPort">The SMB port.</param>
/// <param name="LocalIpAddress">
/// The local IP address from which to send and receive network data.
/// </param>
/// <remarks>
/// The <paramref name="LocalIpAddress"/> could be needed if the <b>LocalIpAddress</b>
/// is not the default network address and the port scanner is used to check wether
/// the port is open or not. The port scanner could otherwise open the port using the
/// wrong network interface.
/// </remarks>
/// <param name="NetworkNamespace">The network namespace to use</param>
public record NetBiosAndSmbSettings(
    int TcpPortScanningTimeoutInMs = 2000,
    int TcpPortScanningParallelism = 10,
    int NetBiosNameServiceTimeoutInMs = 3000,
    int EpmClientTimeoutInMs = 3000,
    int SmbClientTimeoutInMs = 5000,
    ushort MsRpcPort = 135,
    ushort NetBiosNameServicePort = 137,
    ushort SmbOverNetBiosPort = 139,
    ushort SmbDirectPort = 445,
    IPAddress? LocalIpAddress = default,
    string? NetworkNamespace = default)
{
    /// <summary>
    /// Returns the default NetBios and SMB settings.
    /// </summary>
    public static NetBiosAndSmbSettings Default { get; } = new();
}
