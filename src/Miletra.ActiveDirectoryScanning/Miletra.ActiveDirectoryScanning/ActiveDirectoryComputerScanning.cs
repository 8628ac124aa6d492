// Missing product code (216's ActiveDirectoryComputerScanning), written from IActiveDirectoryComputerScanning and its
// caller ActiveDirectoryScanner: computers and printers of a domain, and the computers that logged on lately.
using System.DirectoryServices.Protocols;
using System.Net;
using System.Net.Sockets;
using Miletra.ActiveDirectoryScanning.Enums;
using Miletra.ActiveDirectoryScanning.ExtensionMethods;
using Miletra.ActiveDirectoryScanning.Interfaces;
using Miletra.ActiveDirectoryScanning.Models;
using Miletra.ActiveDirectoryScanning.Tools;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Scan;
using Microsoft.Extensions.Logging;

namespace Miletra.ActiveDirectoryScanning;

public class ActiveDirectoryComputerScanning(
    IActiveDirectoryCommunication activeDirectoryCommunication,
    IActiveDirectoryDomainScanning activeDirectoryDomainScanning,
    IActiveDirectoryCommon activeDirectoryCommon,
    ILogger<ActiveDirectoryComputerScanning> logger) : IActiveDirectoryComputerScanning
{
    public const string ComputerFilter = "(objectCategory=computer)";
    public const string PrinterFilter = "(objectCategory=printQueue)";
    private const string LapsPasswordAttribute = "ms-mcs-admpwd";
    private const string SiteAttribute = "msds-sitename";

    public ActiveDirectoryScanResult ScanActiveDirectoryDevices(string adsiPath, string domainDns, LdapConnection ldapConnection, bool populateAdminPassword = false)
    {
        logger.LogDebug("Scan active directory computers and printers.");
        var domain = activeDirectoryDomainScanning.ScanActiveDirectoryBase(ActiveDirectoryTools.GetBaseAdsiPathFromAdsiPath(adsiPath), domainDns, ldapConnection);

        var computers = activeDirectoryCommunication.SendSearchRequest(ldapConnection, adsiPath, ComputerFilter, SearchScope.Subtree, 500)
            .Select(entry => PopulateActiveDirectoryComputer(entry, domain, populateAdminPassword)).Where(x => x is not null).Cast<ActiveDirectoryComputer>().ToList();
        var printers = activeDirectoryCommunication.SendSearchRequest(ldapConnection, adsiPath, PrinterFilter, SearchScope.Subtree, 500)
            .Select(entry => PopulateActiveDirectoryPrinter(entry, domain)).Where(x => x is not null).Cast<ActiveDirectoryPrinter>().ToList();

        return new ActiveDirectoryScanResult { Domain = domain, Computers = computers, Printers = printers };
    }

    public ActiveDirectoryComputer? SearchActiveDirectoryComputer(string adsiPath, string filter, LdapConnection ldapConnection, bool populateAdminPassword)
    {
        var entry = activeDirectoryCommunication.SendSearchRequest(ldapConnection, adsiPath, filter, SearchScope.Subtree, 500).FirstOrDefault();
        return entry is null ? null : PopulateActiveDirectoryComputer(entry, null, populateAdminPassword);
    }

    /// <summary>
    /// Computers whose last logon (lastLogonTimestamp) is at or after <paramref name="scanFrom"/>, searched under each OU of
    /// <paramref name="adsiFilters"/> (else the whole domain). An OU of another domain is searched over a connection of its
    /// own, opened with the same credential; <paramref name="siteFilters"/> keeps the computers of those sites only.
    /// </summary>
    public ActiveDirectoryScanResult ScanLastLoggedOnComputersInDomain(string baseAdsiPath, string domainDns, DateTime scanFrom, LdapType ldapType, int? port,
        LdapConnection ldapConnection, NetworkCredential networkCredential, List<string>? adsiFilters = null, List<string>? siteFilters = null)
    {
        logger.LogDebug("Scan computers logged on since {scanFrom}.", scanFrom);
        var domain = activeDirectoryDomainScanning.ScanActiveDirectoryBase(baseAdsiPath, domainDns, ldapConnection);
        var filter = $"(&{ComputerFilter}(lastLogonTimestamp>={scanFrom.ToUniversalTime().ToFileTimeUtc()}))";
        var searchBases = adsiFilters is { Count: > 0 } ? adsiFilters : [baseAdsiPath];

        var computers = new List<ActiveDirectoryComputer>();
        foreach (var searchBase in searchBases)
        {
            var searchDomain = ActiveDirectoryTools.GetDomainDnsFromDistinguishedName(searchBase);
            var connection = ldapConnection;
            if (!string.IsNullOrEmpty(searchDomain) && !searchDomain.Equals(domainDns, StringComparison.OrdinalIgnoreCase))
            {
                connection = activeDirectoryCommon.GetActiveDirectoryConnection(ldapType, port, networkCredential, searchDomain);
                if (connection is null)
                {
                    logger.LogWarning("Could not connect to the domain {domain} of {searchBase}.", searchDomain, searchBase);
                    continue;
                }
            }

            computers.AddRange(activeDirectoryCommunication.SendSearchRequest(connection, searchBase, filter, SearchScope.Subtree, 500)
                .Select(entry => PopulateActiveDirectoryComputer(entry, domain, false)).Where(x => x is not null).Cast<ActiveDirectoryComputer>());
        }

        if (siteFilters is { Count: > 0 })
            computers = computers.Where(c => c.Site is not null && siteFilters.Contains(c.Site, StringComparer.OrdinalIgnoreCase)).ToList();

        return new ActiveDirectoryScanResult { Domain = domain, Computers = computers.DistinctBy(c => c.DistinguishedName).ToList() };
    }

    public ActiveDirectoryComputer? PopulateActiveDirectoryComputer(SearchResultEntry entry, ActiveDirectoryDomain? domain, bool populateAdminPassword)
    {
        string? distinguishedName = null;
        try
        {
            distinguishedName = entry.GetStringAttribute(ActiveDirectoryObjectAttribute.DistinguishedName.GetDescription(), logger);
            var dnsHostName = entry.GetStringAttribute("dnshostname", logger);
            var computer = new ActiveDirectoryComputer
            {
                DistinguishedName = distinguishedName,
                Name = entry.GetStringAttribute(ActiveDirectoryObjectAttribute.Name.GetDescription(), logger),
                ObjectClass = entry.GetStringAttribute(ActiveDirectoryObjectAttribute.ObjectClass.GetDescription(), logger),
                ObjectSid = activeDirectoryCommon.GetObjectSsid(entry),
                ObjectGuid = activeDirectoryCommon.GetObjectGuid(entry),
                WhenCreated = activeDirectoryCommon.GetGeneralizedDateTimeAttribute(entry, ActiveDirectoryObjectAttribute.WhenCreated),
                WhenChanged = activeDirectoryCommon.GetGeneralizedDateTimeAttribute(entry, ActiveDirectoryObjectAttribute.WhenChanged),
                Description = entry.GetStringAttribute(ActiveDirectoryUserAttribute.Description.GetDescription(), logger),
                SamAccountName = entry.GetStringAttribute(ActiveDirectoryUserAttribute.SamAccountName.GetDescription(), logger),
                DnsHostName = dnsHostName,
                OperatingSystem = entry.GetStringAttribute("operatingsystem", logger),
                OperatingSystemVersion = entry.GetStringAttribute("operatingsystemversion", logger),
                LastLogon = entry.GetStringAttribute("lastlogontimestamp", logger).AdDateToDateTime(),
                Site = entry.GetStringAttribute(SiteAttribute, logger),
                IpAddress = ResolveIpv4(dnsHostName),
                Ou = activeDirectoryCommon.GetOu(distinguishedName),
                Cn = activeDirectoryCommon.GetCn(distinguishedName),
                ActiveDirectoryDomain = domain
            };
            if (populateAdminPassword)
                computer.AdministratorPassword = entry.GetStringAttribute(LapsPasswordAttribute, logger);
            return computer;
        }
        catch (Exception e)
        {
            logger.LogWarning(e, "Something went wrong while populating active directory computer: {distinguishedName}", distinguishedName);
            return null;
        }
    }

    public ActiveDirectoryPrinter? PopulateActiveDirectoryPrinter(SearchResultEntry entry, ActiveDirectoryDomain? domain)
    {
        string? distinguishedName = null;
        try
        {
            distinguishedName = entry.GetStringAttribute(ActiveDirectoryObjectAttribute.DistinguishedName.GetDescription(), logger);
            // A TCP/IP printer port is named after its address ("IP_10.0.0.5" or "10.0.0.5").
            var ipAddress = entry.GetListAttribute<string>("portname", logger)
                .Select(port => port.StartsWith("IP_", StringComparison.OrdinalIgnoreCase) ? port[3..] : port)
                .FirstOrDefault(port => IPAddress.TryParse(port, out _));
            return new ActiveDirectoryPrinter
            {
                DistinguishedName = distinguishedName,
                Name = entry.GetStringAttribute(ActiveDirectoryObjectAttribute.Name.GetDescription(), logger),
                ObjectClass = entry.GetStringAttribute(ActiveDirectoryObjectAttribute.ObjectClass.GetDescription(), logger),
                ObjectGuid = activeDirectoryCommon.GetObjectGuid(entry),
                WhenCreated = activeDirectoryCommon.GetGeneralizedDateTimeAttribute(entry, ActiveDirectoryObjectAttribute.WhenCreated),
                WhenChanged = activeDirectoryCommon.GetGeneralizedDateTimeAttribute(entry, ActiveDirectoryObjectAttribute.WhenChanged),
                Description = entry.GetStringAttribute(ActiveDirectoryUserAttribute.Description.GetDescription(), logger),
                PrinterName = entry.GetStringAttribute("printername", logger),
                ServerName = entry.GetStringAttribute("servername", logger),
                IpAddress = ipAddress,
                Ou = activeDirectoryCommon.GetOu(distinguishedName),
                Cn = activeDirectoryCommon.GetCn(distinguishedName),
                ActiveDirectoryDomain = domain
            };
        }
        catch (Exception e)
        {
            logger.LogWarning(e, "Something went wrong while populating active directory printer: {distinguishedName}", distinguishedName);
            return null;
        }
    }

    private string? ResolveIpv4(string? dnsHostName)
    {
        if (string.IsNullOrWhiteSpace(dnsHostName))
            return null;
        try
        {
            return Dns.GetHostAddresses(dnsHostName).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString();
        }
        catch (SocketException e)
        {
            logger.LogDebug("{host} does not resolve: {message}", dnsHostName, e.Message);
            return null;
        }
    }
}
