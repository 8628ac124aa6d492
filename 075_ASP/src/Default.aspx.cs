/*
 * Scanning page that redirects users without the scanning role, then loads all performance
 * targets, the Server request value and the network discovery migration flag into public fields
 * that the page markup reads.
 */
using System;
using System.Collections.Generic;
using LS;
using Enums = LS.Enums;
using LS.DAL;
using LS.Models.PerformanceCounters;
using LS.Controllers;

public class Scanning_PerformanceScanning : NoViewStatePage
{
    public List<PerformanceTarget> PerformanceTargets;
    public string ScanServer;
    public bool MigrateToNetworkDiscovery;
    /// <summary>
    /// Read from the cache and cast when each page instance is created, before Page_Load runs.
    /// </summary>
    public License License = (License) CacheController.GetFromCache(Enums.CacheItem.License);
    /// <summary>
    /// Static, so one controller instance is shared by every request to this page.
    /// </summary>
    private static readonly PerformanceTargetController performanceTargetController = new PerformanceTargetController(new PerformanceTargetRepository());
    private static readonly ConfigController ConfigController = new ConfigController();

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.RoleScanning);

        ScanServer = Request["Server"];
        PerformanceTargets = performanceTargetController.GetPerformanceTargets();

        MigrateToNetworkDiscovery = ConfigController.GetIsMigratingToNetworkDiscovery();
    }
}
