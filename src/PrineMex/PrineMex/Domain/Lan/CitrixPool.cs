// [SVC-4] A XenServer pool as the Xen Management API scan reads it (CitrixClient) and as the service keeps it (CitrixManager:
// tblCitrixPool, its hosts in tblCitrixHost, its virtual machines in tblCitrixGuest).
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Domain.Lan;

public partial class CitrixPool
{
    /// <summary>The pool's row (tblCitrixPool.PoolId) and the asset that stands for it; 0 for a pool not saved yet.</summary>
    public int PoolId { get; set; }
    public int AssetId { get; set; }
    public string Uuid { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public DateTime ScanDate { get; set; }
    public IEnumerable<CitrixHost> Hosts { get; set; } = [];
    public List<CitrixGuest> Guests { get; set; } = [];

    /// <summary>The hosts one of whose physical interfaces has this MAC address (compared without separators or case).</summary>
    public IEnumerable<CitrixHost> GetHostsByMac(object mac)
    {
        var wanted = CitrixPhysicalInterface.Normalize(mac as string);
        if (wanted.Length == 0) return [];
        return Hosts.Where(h => h.PhysicalInterfaces.Any(i => CitrixPhysicalInterface.Normalize(i.Mac as string) == wanted)).ToList();
    }
}

public partial class CitrixHost
{
    public int HostId { get; set; }
    public int AssetId { get; set; }
    public string Uuid { get; set; }
    public string Name { get; set; }
    public string Hostname { get; set; }
    public string Address { get; set; }
    public bool IsMaster { get; set; }
    public IEnumerable<CitrixPhysicalInterface> PhysicalInterfaces { get; set; } = [];
}

public partial class CitrixPhysicalInterface
{
    public string Device { get; set; }
    public string Ip { get; set; }
    public dynamic Mac { get; set; }

    internal static string Normalize(string mac) =>
        new string((mac ?? string.Empty).Where(char.IsAsciiHexDigit).ToArray()).ToUpperInvariant();
}

/// <summary>A virtual machine of the pool (templates, snapshots and the control domain left out).</summary>
public class CitrixGuest
{
    public string Uuid { get; set; }
    public string NameLabel { get; set; }
    public string NameDescription { get; set; }
    public string PowerState { get; set; }
    public string OsName { get; set; }
    public long VcpusMax { get; set; }
    public long MemoryStaticMax { get; set; }
    /// <summary>The host (its uuid) the machine runs on; empty for a machine that is not running.</summary>
    public string HostUuid { get; set; }
    public List<string> MacAddresses { get; set; } = [];
}
