/*
 * Runs an Active Directory scan over LDAP(S) with each password credential and returns the
 * directory objects it finds as protobuf messages, either in one result or in chunks of 100.
 * PerformScan connects once per credential and, depending on the AdScanOptions flags, collects
 * devices, users and groups, and last-logged-on computers, merging all mapped objects into one
 * dictionary. During a device scan, each computer and printer with a parseable IP address is also
 * queued as an ICMP ping child scan. Computers are queued one per device and printers as one
 * batch. Before the child scans are queued, Targets, ScanType and ScannerType are written onto the
 * same ScanOptions instance that the caller passed in.
 */
using Google.Protobuf;
using Miletra.ActiveDirectoryScanning.Interfaces;
using Miletra.ActiveDirectoryScanning.Models;
using Miletra.ActiveDirectoryScanning.Tools;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Common.IpAddress;
using Miletra.Discovery.Common.Security;
using Miletra.Discovery.Model.CredentialVault;
using Miletra.Discovery.Model.Proto.Sensor.Api;
using ActiveDirectoryObject = Miletra.Discovery.Model.Proto.Sensor.Api.ActiveDirectoryObject;
using ActiveDirectoryScanResult = Miletra.Discovery.Model.Proto.Sensor.Api.ActiveDirectoryScanResult;
using Miletra.Discovery.Model.Scan;
using Miletra.Discovery.Model.Scan.ScanOptions;
using Miletra.Discovery.ScanQueue;
using Miletra.FluentResults;
using Miletra.IT.Model.Scan;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.ActiveDirectoryScanning;

public class ActiveDirectoryScanner : IApiScanner
{
    /// <summary>
    /// Largest number of entries per message yielded by ExecuteChunkedScan; for example, 250
    /// objects give chunks of 100, 100 and 50.
    /// </summary>
    private const int ChunkSize = 100;
    private readonly ICredentialSecurityOptions _credentialSecurityOptions;
    private readonly ILogger<ActiveDirectoryScanner> _logger;
    private readonly IActiveDirectoryProtobufMapper _activeDirectoryProtobufMapper;
    private readonly IActiveDirectoryComputerScanning _activeDirectoryComputerScanning;
    private readonly IActiveDirectoryUserScanning _activeDirectoryUserScanning;
    private readonly IActiveDirectoryCommon _activeDirectoryCommon;
    private readonly IScanQueueManager<ScanOptions> _scanQueueManager;
    private readonly IIpAddressDataProvider _ipAddressDataProvider;

    public ApiScannerCapabilities Capabilities => ApiScannerCapabilities.Discovery | ApiScannerCapabilities.All;
    public ScannerType ScannerType => ScannerType.ActiveDirectory;

    public ActiveDirectoryScanner(ICredentialSecurityOptions credentialSecurityOptions, IActiveDirectoryProtobufMapper activeDirectoryProtobufMapper, IActiveDirectoryComputerScanning activeDirectoryComputerScanning, IActiveDirectoryCommon activeDirectoryCommon, IActiveDirectoryUserScanning activeDirectoryUserScanning, IScanQueueManager<ScanOptions> scanQueueManager, IIpAddressDataProvider ipAddressDataProvider, ILogger<ActiveDirectoryScanner> logger)
    {
        _credentialSecurityOptions = credentialSecurityOptions;
        _activeDirectoryProtobufMapper = activeDirectoryProtobufMapper;
        _activeDirectoryComputerScanning = activeDirectoryComputerScanning;
        _activeDirectoryCommon = activeDirectoryCommon;
        _activeDirectoryUserScanning = activeDirectoryUserScanning;
        _scanQueueManager = scanQueueManager;
        _ipAddressDataProvider = ipAddressDataProvider;
        _logger = logger;
    }

    public Task<Result<IMessage>> ExecuteScan(ScanOptions scanOptions, List<ScanCredential> scanCredentials, CancellationToken cancellationToken = default)
    {
        _logger.LogDebug("Execute active directory scan.");
        try
        {
            // PerformScan runs synchronously on the calling thread and does not receive the
            // cancellation token. Any exception it throws, such as the ArgumentException for
            // missing AdScanOptions, is caught below and returned as a failed result carrying the
            // exception message.
            var activeDirectoryScanResult = PerformScan(scanOptions, scanCredentials);
            if (activeDirectoryScanResult is null)
            {
                return Task.FromResult(Result.Fail<IMessage>("Unable to establish an LDAP(S) connection."));
            }

            var result = new ActiveDirectoryScanResult();
            result.Entries.AddRange(activeDirectoryScanResult);
            return Task.FromResult(Result.Ok<IMessage>(result));
        }
        catch (Exception exception)
        {
            _logger.LogWarning(exception, "Something went wrong during active directory scan.");
            return Task.FromResult(Result.Fail<IMessage>(exception.Message));
        }
    }

    /// <summary>
    /// This is an iterator, so the whole scan runs only when the first item is requested.
    /// Exceptions from PerformScan are not caught here and surface to the caller at that point.
    /// </summary>
    public IEnumerable<IMessage> ExecuteChunkedScan(ScanOptions scanOptions, List<ScanCredential> scanCredentials, CancellationToken cancellationToken = default)
    {
        _logger.LogDebug("Execute chunked scan for active directory computers.");

        var adScanResults = PerformScan(scanOptions, scanCredentials) ?? [];

        // If no objects are found, Chunk yields nothing, so no message is returned at all rather
        // than an empty result.
        foreach (var chunk in adScanResults.Chunk(ChunkSize))
        {
            var result = new ActiveDirectoryScanResult();
            result.Entries.AddRange(chunk);
            yield return result;
        }
    }

    public IEnumerable<ActiveDirectoryObject> PerformScan(ScanOptions scanOptions, List<ScanCredential> scanCredentials)
    {
        // Objects from every credential and every scan kind are merged here by string key, so the
        // returned collection holds at most one object per key.
        Dictionary<string, ActiveDirectoryObject> activeDirectoryConfigurationObjectsToReturn = new();
        if (scanOptions.AdScanOptions is null)
        {
            throw new ArgumentException("No adScanOptions were passed.");
        }

        // Only credentials flagged as Password are used to bind. ToList takes a snapshot before
        // the loop starts.
        foreach (var scanCredential in scanCredentials.Where(x => x.CredentialTypes.HasFlag(ScanCredentialTypes.Password)).ToList())
        {
            List<CredentialProperty> properties = scanCredential.TryGetDecryptedPropertyValues(_credentialSecurityOptions.RsaKey, ScanCredentialPropertyTypes.Username, ScanCredentialPropertyTypes.Password);
            string password = ScanCredential.GetProperty(properties, ScanCredentialPropertyTypes.Password);
            string username = ScanCredential.GetProperty(properties, ScanCredentialPropertyTypes.Username);

            // The default port is written back into the shared options, so it is resolved from
            // LdapType on the first credential and then reused by later credentials and by the
            // logon scan.
            scanOptions.AdScanOptions.Port ??= ActiveDirectoryTools.SetDefaultADPort(scanOptions.AdScanOptions.LdapType);

            PrincipalUser pu = new(username);
            // The bind credential takes its user and domain parts from PrincipalUser rather than
            // from the raw username string.
            NetworkCredential credentials = new(pu.Username, password, pu.Domain);

            LdapConnection? laptop = _activeDirectoryCommon.GetActiveDirectoryConnection(scanOptions.AdScanOptions.LdapType, scanOptions.AdScanOptions.Port, credentials, scanOptions.AdScanOptions.Domain);

            // A failed connection skips only this credential. The remaining credentials are still
            // tried, and the warning logs the username but not the password.
            if (laptop is null)
            {
                _logger.LogWarning("Could not connect to active directory. Username: {username}, Domain DNS:{domainDns}, Port: {port}", username, scanOptions.AdScanOptions.Domain, scanOptions.AdScanOptions.Port);
                continue;
            }

            if (scanOptions.AdScanOptions.DeviceScan)
            {
                // This checks the full credential list passed in, not just the password
                // credentials, so one LAPS-flagged credential anywhere asks the computer scan to
                // read administrator passwords.
                bool getAdministratorPassword = scanCredentials.Any(x => x.CredentialTypes.HasFlag(ScanCredentialTypes.LapsAdministrator));
                var scanResult = _activeDirectoryComputerScanning.ScanActiveDirectoryDevices(scanOptions.AdScanOptions.AdsiFilter, scanOptions.AdScanOptions.Domain, laptop, getAdministratorPassword);
                activeDirectoryConfigurationObjectsToReturn.AddRange(_activeDirectoryProtobufMapper.MapActiveDirectoryScanResultToProtobuf(scanResult), true);

                // The deep scans run after the objects are mapped and use the same ScanOptions
                // instance, which they modify before queuing child scans.
                DeepScanComputers(scanResult.Computers, scanOptions);
                DeepScanPrinters(scanResult.Printers, scanOptions);
            }

            if (scanOptions.AdScanOptions.UserGroupScan)
            {
                var scanResult = _activeDirectoryUserScanning.ScanUsersAndGroups(scanOptions.AdScanOptions.AdsiFilter,
                    scanOptions.AdScanOptions.Domain,
                    laptop);

                activeDirectoryConfigurationObjectsToReturn.AddRange(_activeDirectoryProtobufMapper.MapActiveDirectoryUserScanResultToProtobuf(scanResult), true);
            }

            if (scanOptions.AdScanOptions.LogonScan)
            {
                var adsiPath = ActiveDirectoryTools.ConvertDomainDnsToAdsiPath(scanOptions.AdScanOptions.Domain);

                // The logon scan gets both the open connection and the credentials, along with the
                // port and LDAP type, plus any OU and site filters from the options.
                var scanResult = _activeDirectoryComputerScanning.ScanLastLoggedOnComputersInDomain(
                    adsiPath,
                    scanOptions.AdScanOptions.Domain,
                    scanOptions.AdScanOptions.LoggedOnSince ?? DateTime.Now.AddDays(-14),
                    scanOptions.AdScanOptions.LdapType,
                    scanOptions.AdScanOptions.Port,
                    laptop,
                    credentials,
                    scanOptions.AdScanOptions.OuFilters,
                    scanOptions.AdScanOptions.SiteFilters);

                activeDirectoryConfigurationObjectsToReturn.AddRange(_activeDirectoryProtobufMapper.MapActiveDirectoryScanResultToProtobuf(scanResult), true);
            }
        }

        return activeDirectoryConfigurationObjectsToReturn.Values;
    }

    /// <summary>
    /// Performs a deep scan on the computers in the domain.
    /// </summary>
    /// <param name="devices">The computers to scan.</param>
    /// <param name="scanOptions">The scan options including the scan credentials.</param>
    private void DeepScanComputers(List<ActiveDirectoryComputer> devices, ScanOptions scanOptions)
    {
        // Each computer is handled on its own: LAPS credentials are added first, then a separate
        // child scan is queued for its IP address.
        foreach (var device in devices)
        {

            // The device password read through LAPS is only present when the computer scan was
            // asked for administrator passwords.
            if (!string.IsNullOrWhiteSpace(device.AdministratorPassword))
            {
                // These come from the options' SensorEncryptedScanCredentials, which is a separate
                // list from the scanCredentials that PerformScan received.
                var lapsCredentials = scanOptions.SensorEncryptedScanCredentials.Where(x => x.CredentialTypes.HasFlag(ScanCredentialTypes.LapsAdministrator));

                var lapsScanCredentials = new List<ScanCredential>();

                foreach (var lapsCredential in lapsCredentials)
                {
                    var decryptedProperties = lapsCredential.TryGetDecryptedPropertyValues(_credentialSecurityOptions.RsaKey, ScanCredentialPropertyTypes.LocalAdministratorUsername, ScanCredentialPropertyTypes.Password, ScanCredentialPropertyTypes.Username, ScanCredentialPropertyTypes.DomainDns);
                    var localAdministratorUsername = ScanCredential.GetProperty(decryptedProperties, ScanCredentialPropertyTypes.LocalAdministratorUsername);

                    // Each LAPS credential adds one BasicAuthentication credential that pairs its
                    // local administrator username with this device's password. With two LAPS
                    // credentials, two entries are added for every computer that has a password.
                    var lapsScanCredential = new ScanCredentialBuilder().SetType(ScanCredentialTypes.BasicAuthentication)
                        .SetName($"LAPS local administrator").AddProperty(ScanCredentialPropertyTypes.Username, localAdministratorUsername)
                        .AddProperty(ScanCredentialPropertyTypes.Password, device.AdministratorPassword).SetSourceType(CredentialVaultServiceType.Laps)
                        .Build();

                    lapsScanCredentials.Add(lapsScanCredential);
                }
                
                // The new credentials are appended before StartIPScan maps the options to a queue
                // item, so that item carries them.
                scanOptions.SensorEncryptedScanCredentials.AddRange(lapsScanCredentials);
            }

            // An address that is missing or cannot be parsed means no IP scan is queued for the
            // device, but any LAPS credentials added above stay in the options.
            IPAddress? ipAddress = IPAddress.TryParse(device.IpAddress, out IPAddress? parsedIpAddress) ? parsedIpAddress : null;

            if (ipAddress is not null)
            {
                StartIPScan(ipAddress, scanOptions);
            }
        }
    }

    /// <summary>
    /// Performs a deep scan on the printers in the domain.
    /// </summary>
    /// <param name="printers">The printers to scan.</param>
    /// <param name="scanOptions">The scan options including the scan credentials.</param>
    private void DeepScanPrinters(List<ActiveDirectoryPrinter> printers, ScanOptions scanOptions)
    {
        // Printers whose IpAddress does not parse become null and are dropped, and Cast then gives
        // a list of non-null IPAddress values.
        var ipAddresses = printers.Select(printer => IPAddress.TryParse(printer.IpAddress, out IPAddress? ipAddress) ? ipAddress : null)
            .Where(x => x is not null).Cast<IPAddress>().ToList();

        // No child scan is queued when no printer has a parseable address.
        if (ipAddresses.Count > 0)
        {
            StartIPScans(ipAddresses, scanOptions);
        }
    }

    /// <summary>
    /// Starts the IP scans for the specified IP addresses.
    /// </summary>
    /// <param name="ipAddresses">The IP addresses to scan.</param>
    /// <param name="scanOptions">The scan options including the scan credentials.</param>
    private void StartIPScans(List<IPAddress> ipAddresses, ScanOptions scanOptions)
    {
        // All addresses go into a single child scan, unlike computers, which are queued one per
        // address.
        scanOptions.IpScanOptions.Targets = ipAddresses.Select(ScanTargetInfo.CreateInstance).ToList();
        scanOptions.ScanType = ScanType.ScheduledScan;
        // The options object is reused as the template for the child scan, so its scanner type is
        // switched to ICMP ping before mapping.
        scanOptions.ScannerType = ScannerType.ICMPPing;
        _scanQueueManager.TryEnqueueAsChildScan(scanOptions.MapToQueueItem(_ipAddressDataProvider));
    }

    /// <summary>
    /// Starts the IP scan for the specified IP address.
    /// </summary>
    /// <param name="ipAddress">The IP address to scan.</param>
    /// <param name="scanOptions">The scan options including the scan credentials.</param>
    private void StartIPScan(IPAddress ipAddress, ScanOptions scanOptions)
    {
        // The target list is replaced rather than extended, so each queued child scan holds only
        // this address.
        scanOptions.IpScanOptions.Targets = [ScanTargetInfo.CreateInstance(ipAddress)];
        scanOptions.ScanType = ScanType.ScheduledScan;
        scanOptions.ScannerType = ScannerType.ICMPPing;
        _scanQueueManager.TryEnqueueAsChildScan(scanOptions.MapToQueueItem(_ipAddressDataProvider));
    }
}
