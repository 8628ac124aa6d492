// [SVC-4] The Xen Management API scan of one XenServer host (CitrixScanning.Ping): logs in through 181's XenSession and reads the
// pool, its hosts with their physical interfaces, and its virtual machines with their network adapters and guest OS.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using Miletra.XenApi;
using Miletra.XenApi.Json;
using Miletra.XenApi.Model;
using PrineMex.Domain.Lan;
using PrineMex.LECServiceAgent.BL;
using PrineMex.Logging;
using CitrixConnectionResult = PrineMex.Enums.CitrixConnectionResult;

namespace PrineMex.SA.Citrix;

public partial class CitrixClient : PrineMex.IBL.Citrix.ICitrixClient
{
    /// <summary>The management API's port (appSetting <c>XenApiPort</c>; XenServer serves it over HTTPS on 443, over HTTP on 80).</summary>
    private static int Port => int.TryParse(ConfigurationManager.AppSettings["XenApiPort"], out var port) ? port : 443;

    public CitrixPool ScanCitrix(string ipAddress, string username, string password, IMacAddressBlackListFilter macAddressBlackListFilter, DateTime startDateTime, out CitrixConnectionResult result)
    {
        (result, var pool) = Task.Run(() => ScanAsync(ipAddress, username, password, macAddressBlackListFilter, startDateTime)).GetAwaiter().GetResult();
        return pool;
    }

    private static async Task<(CitrixConnectionResult, CitrixPool)> ScanAsync(string ipAddress, string username, string password, IMacAddressBlackListFilter blackList, DateTime startDateTime)
    {
        // a XenServer host's certificate is its own self-signed one
        var login = await XenSession.ConnectAsync(ipAddress, Port, username, password, acceptAnyServerCertificate: true, TimeSpan.FromSeconds(30)).ConfigureAwait(false);
        if (login.IsFailed)
        {
            var error = login.Errors.OfType<XenApiError>().FirstOrDefault();
            Logger.LogSection(LogSection.CitrixScanning, LogLevel.Debug, $"Xen Management API login to {ipAddress} failed: {(error != null ? FriendlyErrorNames.Describe(error.Codes) : string.Join("; ", login.Errors.Select(e => e.Message)))}");
            // a pool member answers with the address of its master
            return (error?.Is("SESSION_AUTHENTICATION_FAILED") == true ? CitrixConnectionResult.WrongCredentials
                : error?.Is("HOST_IS_SLAVE") == true ? CitrixConnectionResult.NotMaster
                : CitrixConnectionResult.GeneralException, null);
        }

        await using var session = login.Value;
        var pools = await Read(session, "pool", XenJsonContext.Default.DictionaryXenRefPoolPool).ConfigureAwait(false);
        var hosts = await Read(session, "host", XenJsonContext.Default.DictionaryXenRefHostHost).ConfigureAwait(false);
        var pifs = await Read(session, "PIF", XenJsonContext.Default.DictionaryXenRefPifPif).ConfigureAwait(false);
        var vms = await Read(session, "VM", XenJsonContext.Default.DictionaryXenRefVMVM).ConfigureAwait(false);
        var vifs = await Read(session, "VIF", XenJsonContext.Default.DictionaryXenRefVifVif).ConfigureAwait(false);
        var metrics = await Read(session, "VM_guest_metrics", XenJsonContext.Default.DictionaryXenRefVMGuestMetricsVMGuestMetrics).ConfigureAwait(false);
        if (pools == null || hosts == null || vms == null)
        {
            return (CitrixConnectionResult.GeneralException, null);
        }

        var pool = pools.Values.FirstOrDefault();
        var master = pool?.Master;
        var citrixHosts = hosts.Select(h => new CitrixHost
        {
            Uuid = h.Value.Uuid,
            Name = h.Value.NameLabel,
            Hostname = h.Value.Hostname,
            Address = h.Value.Address,
            IsMaster = master != null && h.Key == master,
            PhysicalInterfaces = (pifs ?? []).Values.Where(p => p.Physical && p.Host == h.Key && !IsBlackListed(blackList, p.MAC))
                .Select(p => new CitrixPhysicalInterface { Device = p.Device, Ip = p.IP, Mac = p.MAC?.ToUpperInvariant() }).ToList(),
        }).ToList();

        var guests = vms.Values.Where(vm => !vm.IsATemplate && !vm.IsASnapshot && !vm.IsControlDomain).Select(vm => new CitrixGuest
        {
            Uuid = vm.Uuid,
            NameLabel = vm.NameLabel,
            NameDescription = vm.NameDescription,
            PowerState = vm.PowerState.ToString(),
            VcpusMax = vm.VCPUsMax,
            MemoryStaticMax = vm.MemoryStaticMax,
            HostUuid = vm.ResidentOn is { IsNull: false } on && hosts.TryGetValue(on, out var host) ? host.Uuid : null,
            OsName = vm.GuestMetrics is { IsNull: false } gm && metrics != null && metrics.TryGetValue(gm, out var m) && m.OsVersion != null && m.OsVersion.TryGetValue("name", out var os) ? os : null,
            MacAddresses = (vifs ?? []).Values.Where(v => v.VM == new XenRef<VM>(vm.OpaqueRef) && !string.IsNullOrEmpty(v.MAC) && !IsBlackListed(blackList, v.MAC))
                .Select(v => v.MAC.ToUpperInvariant()).Distinct().ToList(),
        }).ToList();

        var masterHost = citrixHosts.FirstOrDefault(h => h.IsMaster);
        return (CitrixConnectionResult.Success, new CitrixPool
        {
            Uuid = pool?.Uuid,
            // a pool that was never named is shown under its master's name, as XenCenter does
            Name = string.IsNullOrEmpty(pool?.NameLabel) ? masterHost?.Name : pool.NameLabel,
            Description = pool?.NameDescription,
            ScanDate = startDateTime,
            Hosts = citrixHosts,
            Guests = guests,
        });
    }

    private static bool IsBlackListed(IMacAddressBlackListFilter blackList, string mac) => blackList != null && !string.IsNullOrEmpty(mac) && blackList.IsMatch(mac);

    private static async Task<Dictionary<XenRef<T>, T>> Read<T>(XenSession session, string xenApiClass, System.Text.Json.Serialization.Metadata.JsonTypeInfo<Dictionary<XenRef<T>, T>> type)
        where T : XenObject
    {
        var records = await session.GetAllRecordsAsync(xenApiClass, type).ConfigureAwait(false);
        if (records.IsFailed)
        {
            Logger.LogSection(LogSection.CitrixScanning, LogLevel.Debug, $"Xen Management API: reading {xenApiClass} records failed: {string.Join("; ", records.Errors.Select(e => e.Message))}");
            return null;
        }
        return records.Value ?? [];
    }
}
