using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;

namespace PrineMex.Domain.Helper;

/// <summary>This scanning server's network interfaces as the first run recorded them for the asset radar (tsysAssetRadarInterfaces),
/// reloaded when the refresh's change time (tsysupdate.MetricsCloudSettings) differs from the one loaded.</summary>
public partial class InitialNetworkInterfacesCache
{
    private readonly PrineMex.Config.ScanConfiguration scanConfig;
    private DateTime? loadedUpdate;
    private bool loaded;

    public InitialNetworkInterfacesCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.AzureAd.ISystemInitialNetworkInterfaceRepository arg1, PrineMex.Config.ScanConfiguration arg2)
    {
        scanConfig = arg2;
    }

    /// <summary>Name, machine address and subnet of each interface, and whether the asset radar listens on it.</summary>
    public List<(string Name, string IpMachine, string IpSubnet, bool EnabledForAssetRadar)> Interfaces { get; private set; } = new();

    public void Update(DateTime? lastChanged, IDbConnection conn)
    {
        if (loaded && lastChanged == loadedUpdate) return;
        using var rows = DB.Instance.ExecuteDataset(conn, "SELECT Name, IpMachine, IpSubnet, EnabledForAssetRadar FROM tsysAssetRadarInterfaces WHERE Servername = @server ORDER BY Name",
            DB.Instance.NewDBParameter("@server", scanConfig.ThisServer ?? string.Empty));
        Interfaces = rows.Rows.Cast<DataRow>().Select(r => (r["Name"] as string, r["IpMachine"] as string, r["IpSubnet"] as string, Convert.ToBoolean(r["EnabledForAssetRadar"]))).ToList();
        loadedUpdate = lastChanged;
        loaded = true;
    }
}
