/*
 * Builds the asset-section ComputerSystem record for a Linux host by running one factory-supplied
 * command per field against the scan's data source, plus a DNS lookup through the IP address
 * provider. GetData gathers these values and then copies manufacturer, model, serial, SKU and a
 * display name into the scan's device summary. The two injected services are the only state kept
 * between calls.
 */
using Miletra.Discovery.Common.IpAddress;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.System;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;
using Miletra.IT.Sensor.Unix.Dto;
using System;
using System.Threading.Tasks;
using System.Threading;
using System.Net;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class SystemDataProvider : ModernLinuxBaseDataProvider<ComputerSystem>, IUnixDataProvider, IDataProvider<UnixScan>
{
    /// <summary>
    /// Resolves the DNS name for the scanned address, given the SSH endpoint so the lookup can
    /// leave out the scan server's own name.
    /// </summary>
    private readonly IIpAddressDataProvider _ipAddressDataProvider;
    /// <summary>
    /// Supplies a command object per requested type; each helper below asks it for exactly one
    /// command.
    /// </summary>
    private readonly IUnixCommandFactory _factory;

    public SystemDataProvider(IUnixCommandFactory unixCommandFactory, IIpAddressDataProvider ipAddressDataProvider)
    {
        _factory = unixCommandFactory;
        _ipAddressDataProvider = ipAddressDataProvider;
    }

    public override ScannableSection Section => ScannableSection.Asset;

    public override async Task<ComputerSystem> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        // The system info is fetched once before the initializer because six fields read from it;
        // it is null when no dmidecode path is known, so those fields become null through the ?.
        // operator.
        DmiDecodeCommandsSystemDto? systemInfo = await GetSystemInfo(scan, cancellationToken)
            .ConfigureAwait(false);
        
        // The initializer awaits each helper in turn, so the remote commands run one at a time, in
        // the order the properties are listed.
        ComputerSystem computerSystem = new ComputerSystem
        {
            AssetName = await GetAssetName(scan, cancellationToken).ConfigureAwait(false),
            Uptime = await GetUptime(scan, cancellationToken).ConfigureAwait(false),
            SshServer = scan.SshShell?.GetServerIdentification(),
            DnsName = await GetSystemDnsName(scan.IpAddress, scan.SshShell?.GetEndpoint(), cancellationToken).ConfigureAwait(false),
            NetworkNodeHostname = await GetHostname(scan, cancellationToken).ConfigureAwait(false),
            MachineHardwareName = await GetMachineHardwareName(scan, cancellationToken).ConfigureAwait(false),
            ProcessorType = await GetProcessorType(scan, cancellationToken).ConfigureAwait(false),
            HardwarePlatform = await GetHardwarePlatform(scan, cancellationToken).ConfigureAwait(false),
            Manufacturer = systemInfo?.Manufacturer,
            Model = systemInfo?.Model,
            Serial = systemInfo?.Serial,
            Version = systemInfo?.Version,
            Uuid = systemInfo?.Uuid,
            SystemSku = systemInfo?.SystemSku,
            WakeupTime = systemInfo?.WakeupTime,
            TotalMemory = await GetTotalMemory(scan, cancellationToken).ConfigureAwait(false)
        };

        // Each setter is chained on the returned summary and, as named, only writes non-empty
        // values, so values already held by the summary are kept when this host yields nothing.
        scan.DeviceSummary
            .SetManufacturerIfNotEmpty(computerSystem.Manufacturer)
            .SetModelIfNotEmpty(computerSystem.Model)
            .SetSerialNumberIfNotEmpty(computerSystem.Serial)
            .SetSystemSkuIfNotEmpty(computerSystem.SystemSku)
            .SetNameIfNotEmpty(
                computerSystem.AssetName.Coalesce(computerSystem.DnsName, computerSystem.NetworkNodeHostname)
            );

        return computerSystem;
    }

    private async Task<string> GetAssetName(UnixScan scan, CancellationToken cancellationToken)
    {
        (string hostName, int? exitCode)
            = await _factory.GetCommand<HostnameWithHostnameCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        // The exit code is discarded; the caller gets whatever value the command returned,
        // whatever the exit status.
        return hostName;
    }

    private async Task<string> GetSystemDnsName(IPAddress ipAddress, string sshEndpoint, CancellationToken cancellationToken)
    {
        // ipAddress.ToString() throws if the scan has no IP address, so scan.IpAddress must be set
        // before GetData runs.
        return await _ipAddressDataProvider.GetDnsNameForIpAddressExcludeScanServerName(ipAddress.ToString(), sshEndpoint, cancellationToken);
    }

    private async Task<long> GetUptime(UnixScan scan, CancellationToken cancellationToken)
    {
        (long uptime, int? exitCode)
            = await _factory.GetCommand<UptimeWithCatProcUptimeCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        // As with the other helpers, the command's parsed value is returned as is; the exit code
        // is not checked.
        return uptime;
    }

    private async Task<string> GetHostname(UnixScan scan, CancellationToken cancellationToken)
    {
        (string hostName, int? exitCode)
            = await _factory.GetCommand<NetworkNodeHostnameWithUnameNCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        return hostName;
    }

    private async Task<string> GetMachineHardwareName(UnixScan scan, CancellationToken cancellationToken)
    {
        (string hostName, int? exitCode)
            = await _factory.GetCommand<MachineHardwareNameWithUnameMCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        // The local is named hostName but holds this command's output, not a host name.
        return hostName;
    }

    private async Task<string> GetProcessorType(UnixScan scan, CancellationToken cancellationToken)
    {
        (string hostName, int? exitCode)
            = await _factory.GetCommand<ProcessorTypeWithUnamePCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        return hostName;
    }

    private async Task<string> GetHardwarePlatform(UnixScan scan, CancellationToken cancellationToken)
    {
        (string hostName, int? exitCode)
            = await _factory.GetCommand<HardwarePlatformWithUnameICommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        return hostName;
    }

    private async Task<DmiDecodeCommandsSystemDto> GetSystemInfo(UnixScan scan, CancellationToken cancellationToken)
    {
        // Without a dmidecode path, the command is never run and null is returned, which GetData
        // tolerates for every DMI-derived field.
        if (string.IsNullOrWhiteSpace(scan.BasicInfo.DmiDecodePath))
        {
            return null;
        }

        (DmiDecodeCommandsSystemDto systemInfo, int? exitCode)
            = await _factory.GetCommand<SystemInfoWithDmidecodeCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, scan.BasicInfo.DmiDecodePath);
        // The stored path is passed as an extra argument so the command can call that binary.
        return systemInfo;
    }

    private async Task<string> GetTotalMemory(UnixScan scan, CancellationToken cancellationToken)
    {
        (string totalMemory, int? exitCode)
            = await _factory.GetCommand<TotalMemoryWithCatProcMeminfoCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        // Total memory comes back as a string, unlike the numeric uptime, so any unit parsing is
        // left to the command or the consumer.
        return totalMemory;
    }
}
