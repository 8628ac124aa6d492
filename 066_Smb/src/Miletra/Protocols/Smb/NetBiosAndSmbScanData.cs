/*
 * Holds the nullable values gathered by a NetBios and SMB scan, fourteen strings and one numeric
 * platform id, and renders them all as a single line of Name=value pairs.
 */
namespace Miletra.Protocols.Smb;

/// <summary>
/// Gathered data from the NetBios and SMB scanner,
/// about the NetBios name, SMB hostname, Workstation information, etc.
/// </summary>
public class NetBiosAndSmbScanData
{
    public string? NetBiosServiceName { get; set; }

    public string? NetBiosComputerName { get; set; }

    public string? NetBiosDomainName { get; set; }

    public string? NetBiosMacAddress { get; set; }

    public string? DnsDomainName { get; set; }

    public string? DnsComputerName { get; set; }

    public string? NtlmTargetName { get; set; }

    public string? Smb1HostName { get; set; }

    public string? Smb1DomainName { get; set; }

    public string? Smb1NativeLM { get; set; }

    public string? SmbNativeOs { get; set; }

    public string? WorkstationComputerName { get; set; }

    public string? WorkstationDomain { get; set; }

    public string? WorkstationOsVersion { get; set; }

    /// <summary>
    /// This is the only non-string value, and it stays null rather than zero until it is set.
    /// </summary>
    public uint? WorkstationPlatformId { get; set; }

    /// <summary>
    /// The pairs follow declaration order and are joined by a comma and space, with none after the
    /// last pair; a null value leaves nothing after its equals sign, as in NetBiosMacAddress=,.
    /// </summary>
    public override string ToString() =>
        $"NetBiosServiceName={NetBiosServiceName}, " +
        $"NetBiosComputerName={NetBiosComputerName}, " +
        $"NetBiosDomainName={NetBiosDomainName}, " +
        $"NetBiosMacAddress={NetBiosMacAddress}, " +
        $"DnsDomainName={DnsDomainName}, " +
        $"DnsComputerName={DnsComputerName}, " +
        $"NtlmTargetName={NtlmTargetName}, " +
        $"Smb1HostName={Smb1HostName}, " +
        $"Smb1DomainName={Smb1DomainName}, " +
        $"Smb1NativeLM={Smb1NativeLM}, " +
        $"SmbNativeOS={SmbNativeOs}, " +
        $"WorkstationComputerName={WorkstationComputerName}, " +
        $"WorkstationDomain={WorkstationDomain}, " +
        $"WorkstationOsVersion={WorkstationOsVersion}, " +
        $"WorkstationPlatformId={WorkstationPlatformId}";
}
