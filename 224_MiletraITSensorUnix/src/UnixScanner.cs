/*
 * Scans a Unix host for a device inventory, either remotely over SSH or locally on the running
 * machine. ScanRemote tries each Unix credential in turn through ScanRemoteWithCredentials. That
 * method opens a shell, logs in by password and then by key, reads distribution details, and hands
 * a populated UnixScan to the base class's PerformOsScan. ScanLocal builds the same kind of scan
 * from a local shell data source, the local IPv4 address and a shell from GetSshShell. Both
 * default the sections to scan to all sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Common.IpAddress;
using Miletra.Discovery.Common.Logging;
using Miletra.Discovery.Common.Security;
using Miletra.Discovery.Common.Security.Extensions;
using Miletra.Discovery.Model.IT;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.Discovery.Sensor.Identity;
using Miletra.Discovery.Sensor.SSH;
using Miletra.Discovery.Sensor.SSH.DataSources;
using Miletra.FluentResults;
using Miletra.IT.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.DataProviders;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix;

public class UnixScanner : BaseOSScanner<IUnixDataProvider, UnixScan>
{
    private readonly IIpAddressDataProvider _ipAddressDataProvider;
    private readonly IDistributionDataCommon _distributionDataCommon;
    private readonly ICredentialSecurityOptions _credentialSecurityOptions;
    private readonly ISensorIdentificationProvider _sensorIdentificationProvider;
    private readonly ISectionLogger<UnixScan> _sectionLogger;

    public UnixScanner(IUnixDataProviderFactory unixDataProviderFactory,
        IIpAddressDataProvider ipAddressDataProvider,
        ISectionLogger<UnixScan> logger,
        IDistributionDataCommon distributionDataCommon,
        ICredentialSecurityOptions credentialSecurityOptions,
        ISensorIdentificationProvider sensorIdentificationProvider)
        : base(ScannerType.Unix, unixDataProviderFactory, logger)
    {
        _ipAddressDataProvider = ipAddressDataProvider;
        _distributionDataCommon = distributionDataCommon;
        _credentialSecurityOptions = credentialSecurityOptions;
        _sensorIdentificationProvider = sensorIdentificationProvider;
        // The section logger is scoped to the Unix log section, and every log call in this class
        // goes through it rather than the raw logger.
        _sectionLogger = logger.ForEntireClass(LogSection.Unix);
    }

    public override async Task<Result<DeviceScan>> ScanRemote(IPAddress ipAddress, OptionsToScanRemote optionsToScanRemote, SectionsToScan? sectionsToScan = null, CancellationToken cancellationToken = default)
    {
        var scanCredentialsMount = optionsToScanRemote.ScanCredentials;
        // Fails at once when no credential is of the Unix type, so the loop below runs at least
        // once.
        if (!scanCredentialsMount.Any(x => x.Type == ScanCredentialType.Unix))
        {
            return Result.Fail(f.me(2045507398));
        }

        sectionsToScan ??= SectionsToScan.All;
        // Uses the port of the first SSH connection info; with no SSH entry the port is 22.
        var port = optionsToScanRemote.ITConnectionInfos.Find(x => x.Protocol == ProtocolName.SSH)?.Port ?? 22;
        _sectionLogger.LogInformation(f.me(2045503625), f.me(2045503660));
        // Records every credential tried, in order, so a successful scan can report which
        // credentials failed before it.
        var scanCredentialSources = new List<ScanCredentialSource>();
        try
        {
            foreach (var scanCredential in scanCredentialsMount.Where(x => x.Type == ScanCredentialType.Unix))
            {
                var unixScan = await ScanRemoteWithCredentials(ipAddress, sectionsToScan, scanCredential, port, cancellationToken);
                // The property pattern counts a null scan, or one whose metadata is not marked
                // successful, as a failure. The first success ends the loop, so later credentials
                // are never tried. Example: if A fails and then B succeeds, the list holds A
                // (false) and B (true), and the logged count is 2.
                if (unixScan is { ScanMetadata.IsSuccess: true })
                {
                    scanCredentialSources.Add(scanCredential.GetScanCredentialSource(true));
                    unixScan.ScanMetadata.UsedScanCredentials = scanCredentialSources;
                    _sectionLogger.LogInformation(f.me(2045503669), unixScan.ScanMetadata.UsedScanCredentials.Count);
                    return Result.Ok((DeviceScan)unixScan);
                }

                scanCredentialSources.Add(scanCredential.GetScanCredentialSource(false));
            }

            return Result.Fail(f.me(2045503722));
        }
        catch (Exception e)
        {
            // An exception from any attempt, such as a failed connect, ends the whole loop instead
            // of moving to the next credential. Its message is appended to the failure text.
            _sectionLogger.LogDebug(e, f.me(2045507333), f.me(2045503660), e.Message);
            return Result.Fail(f.me(2045503504) + e.Message);
        }
    }

    private async Task<UnixScan?> ScanRemoteWithCredentials(IPAddress ip, SectionsToScan sectionsToScan, ScanCredential scanCredential, int port, CancellationToken cancellationToken)
    {
        // Decrypts the username, password, SSH key and passphrase with the configured RSA key; the
        // logins and the network credential below all read from these values.
        var credentialPropertyValues =
            scanCredential.TryGetDecryptedPropertyValues(_credentialSecurityOptions.RsaKey, ScanCredentialPropertyTypes.Username, ScanCredentialPropertyTypes.Password, ScanCredentialPropertyTypes.SshKey, ScanCredentialPropertyTypes.CertificatePassphrase);

        // The shell is disposed when this method exits, on every path including exceptions.
        await using var sshShell = new SshShell(port);

        // Connecting is outside any try block, so a connection error propagates to ScanRemote.
        await sshShell.ConnectAsync(ip.ToString());

        if (scanCredential.CredentialTypes.HasFlag(ScanCredentialTypes.Password))
        {
            try
            {
                // A failed password login is only logged as a warning, so key authentication can
                // still be attempted below.
                await sshShell.LoginAsync(ScanCredential.GetProperty(credentialPropertyValues, ScanCredentialPropertyTypes.Username), ScanCredential.GetProperty(credentialPropertyValues, ScanCredentialPropertyTypes.Password));
            }
            catch
            {
                _sectionLogger.LogWarning(f.me(2045503536));
            }
        }

        // The key login runs only when the credential allows keys and the password step did not
        // already authenticate.
        if (!sshShell.IsAuthenticated() && scanCredential.CredentialTypes.HasFlag(ScanCredentialTypes.Rsakey))
        {
            try
            {
                // The private key text is converted to ASCII bytes and paired with the decrypted
                // passphrase.
                var sshPrivateKey = new Rebex.Net.SshPrivateKey(Encoding.ASCII.GetBytes(ScanCredential.GetProperty(credentialPropertyValues, ScanCredentialPropertyTypes.SshKey)), ScanCredential.GetProperty(credentialPropertyValues, ScanCredentialPropertyTypes.CertificatePassphrase));
                await sshShell.LoginAsync(ScanCredential.GetProperty(credentialPropertyValues, ScanCredentialPropertyTypes.Username), sshPrivateKey);
            }
            catch
            {
                _sectionLogger.LogWarning(f.me(2045503896));
            }
        }

        var sshDataSource = new SshDataSource(sshShell);
        // When no login was accepted, the connection is closed and a scan holding only the data
        // source is returned. ScanRemote then decides from its metadata whether it counts as a
        // success.
        if (!sshShell.IsAuthenticated())
        {
            await sshShell.DisconnectAsync();
            return new UnixScan(sshDataSource);
        }

        // Distribution details may be null; they are copied into the device summary only when
        // present.
        var distributionInfo = await _distributionDataCommon.GetDistributionInfo(sshDataSource, cancellationToken);

        var principalUser = new PrincipalUser(ScanCredential.GetProperty(credentialPropertyValues, ScanCredentialPropertyTypes.Username));
        // PrincipalUser derives both the user name and the domain from the single username value.
        // The decrypted password is attached even when the login used a key.
        var networkCredential = new NetworkCredential(principalUser.Username, ScanCredential.GetProperty(credentialPropertyValues, ScanCredentialPropertyTypes.Password), principalUser.Domain);
        var unixScan = new UnixScan(sshDataSource)
        {
            IpAddress = ip,
            NetworkCredential = networkCredential,
            DistributionInfo = distributionInfo,
            SshShell = sshShell,
            SensorId = _sensorIdentificationProvider.GetSensorId()
        };
        if (distributionInfo is not null)
        {
            unixScan.DeviceSummary.SetOsNameIfNotEmpty(distributionInfo.Name).SetOsVersionIfNotEmpty(distributionInfo.Version);
        }

        // The OS scan runs while the session is still open; the disconnect comes only after it.
        await PerformOsScan(unixScan, sectionsToScan, scanCredential.GetScanCredentialSource(false), cancellationToken);
        await sshShell.DisconnectAsync();
        _sectionLogger.LogDebug(f.me(2045503999), f.me(2045503660), unixScan.ScanMetadata.Duration);
        return unixScan;
    }

    public override async Task<Result<DeviceScan>> ScanLocal(SectionsToScan? sectionsToScan = null, bool isLsAgent = false, CancellationToken cancellationToken = default)
    {
        sectionsToScan ??= SectionsToScan.All;
        _sectionLogger.LogInformation(f.me(2045507495), f.me(2045507485));
        try
        {
            // Local scanning reads through a shell data source rather than an SSH session, despite
            // the variable name.
            var sshDataSource = new ShellDataSource();
            var ip = await _ipAddressDataProvider.GetLocalIPv4AddressAsync(cancellationToken);
            var distributionInfo = await _distributionDataCommon.GetDistributionInfo(sshDataSource, cancellationToken);
            // The shell is null when connecting to the local address fails; the scan is built
            // either way.
            var sshShell = await GetSshShell(ip);

            var unixScan = new UnixScan(sshDataSource)
            {
                IpAddress = ip,
                IsLocalScan = true,
                IsLsAgentScan = isLsAgent,
                NetworkCredential = CredentialCache.DefaultCredentials,
                DistributionInfo = distributionInfo,
                SshShell = sshShell,
                SensorId = _sensorIdentificationProvider.GetSensorId()
            };

            // No credential source is passed for a local scan.
            await PerformOsScan(unixScan, sectionsToScan, cancellationToken: cancellationToken);
            _sectionLogger.LogDebug(f.me(2045507531), f.me(2045507485), unixScan.ScanMetadata.Duration);
            return Result.Ok((DeviceScan)unixScan);
        }
        catch (Exception e)
        {
            // Any exception is logged at debug level, and control falls through to a successful
            // result that carries no scan.
            _sectionLogger.LogDebug(e, f.me(2045507333), f.me(2045507485), e.Message);
        }

        return Result.Ok();
    }

    /// <summary>
    /// Connects a shell, created without an explicit port, to the given address. Any error is
    /// logged and turned into a null return instead of an exception.
    /// </summary>
    private async Task<SshShell?> GetSshShell(IPAddress ipAddress)
    {
        try
        {
            await using var sshShell = new SshShell();
            await sshShell.ConnectAsync(ipAddress.ToString());
            return sshShell;
        }
        catch (Exception e)
        {
            _sectionLogger.LogDebug(e, f.me(2045507125), f.me(2045507485), e.Message);
            return null;
        }
    }
}
