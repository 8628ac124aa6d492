/*
 * Builds the system section of a Solaris scan by running a series of remote commands over the
 * scan's data source and combining their outputs into a ComputerSystem. GetData forwards to
 * GetSystem. GetSystem first runs the SMBIOS and prtconf commands once, then reuses their parsed
 * results for direct field copies and for the model and serial fallbacks. Every other field comes
 * from its own command, awaited one after another, except the DNS name, which the injected IP
 * address provider resolves. Once the object is filled, its manufacturer, model, serial, SKU and a
 * chosen name are pushed into the scan's device summary.
 */
using System.Net;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Common.IpAddress;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Common.Prtconf;
using Miletra.IT.Sensor.Unix.Commands.System;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;
using Miletra.IT.Sensor.Unix.Dto;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class SystemDataProvider : SolarisBaseDataProvider<ComputerSystem>, IUnixDataProvider,
    IDataProvider<UnixScan>
{
    /// <summary>
    /// Factory for every remote command this provider runs; each lookup goes through GetCommand
    /// with a concrete command type.
    /// </summary>
    private readonly IUnixCommandFactory _commandFactory;
    /// <summary>
    /// Used only by GetDnsname, so the DNS name is the one field not read from a command on the
    /// scanned host.
    /// </summary>
    private readonly IIpAddressDataProvider _ipAddressContext;

    public SystemDataProvider(
        IUnixCommandFactory unixCommandFactory,
        IIpAddressDataProvider ipAddressDataProvider)
    {
        _commandFactory = unixCommandFactory;
        _ipAddressContext = ipAddressDataProvider;
    }

    /// <summary>
    /// Ties this provider to the System section of the scan.
    /// </summary>
    public override ScannableSection Section => ScannableSection.System;

    public override async Task<ComputerSystem> GetData(UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        return await GetSystem(scan, cancellationToken).ConfigureAwait(false);
    }

    private async Task<ComputerSystem> GetSystem(UnixScan unixScan, CancellationToken cancellationToken)
    {
        // Only Item1 of each command's result tuple is kept. Running the two commands here, before
        // anything else, lets GetModel, GetSerial and the field copies below share one result each
        // instead of repeating the commands.
        var dmiDecode = (await _commandFactory.GetCommand<SystemInfoWithSmbiosCommand>()
                            .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                                cancellationToken, unixScan.BasicInfo.DmiDecodePath)).Item1;
        // Its parsed result supplies TotalMemory and Firmware below, and serves as the second
        // serial source in GetSerial.
        var prtconfFirmware = (await _commandFactory.GetCommand<PrtconfCommand>()
                                  .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                                      cancellationToken)).Item1;
        var serverInfo = new ComputerSystem();
        serverInfo.AssetName = await GetAssetName(unixScan, cancellationToken).ConfigureAwait(false);
        serverInfo.Uptime = await GetUptime(unixScan, cancellationToken).ConfigureAwait(false);
        // With no SSH shell, SshServer stays null and GetDnsname receives a null endpoint.
        serverInfo.SshServer = unixScan.SshShell?.GetServerIdentification();
        serverInfo.DnsName = await GetDnsname(unixScan.IpAddress, unixScan.SshShell?.GetEndpoint(), cancellationToken)
                                 .ConfigureAwait(false);
        serverInfo.NetworkNodeHostname = await GetNetworkHostname(unixScan, cancellationToken).ConfigureAwait(false);
        serverInfo.MachineHardwareName = await GetMachineHardwareName(unixScan, cancellationToken)
                                             .ConfigureAwait(false);
        serverInfo.ProcessorType = await GetProcessorType(unixScan, cancellationToken).ConfigureAwait(false);
        serverInfo.HardwarePlatform = await GetHardwarePlatform(unixScan, cancellationToken).ConfigureAwait(false);
        // The model and serial lookups receive the already parsed results so they can fall back to
        // them.
        serverInfo.Model = await GetModel(unixScan, dmiDecode, cancellationToken).ConfigureAwait(false);
        serverInfo.Serial = await GetSerial(unixScan, dmiDecode, prtconfFirmware, cancellationToken)
                                .ConfigureAwait(false);
        // These copies use null-conditional access, so a command that produced no result leaves
        // each of these fields null rather than throwing.
        serverInfo.TotalMemory = prtconfFirmware?.TotalMemory;
        serverInfo.Version = dmiDecode?.Version;
        serverInfo.Uuid = dmiDecode?.Uuid;
        serverInfo.SystemSku = dmiDecode?.SystemSku;
        serverInfo.WakeupTime = dmiDecode?.WakeupTime;
        serverInfo.Firmware = prtconfFirmware?.Firmware;
        serverInfo.Manufacturer = dmiDecode?.Manufacturer;

        // Each setter call is skipped for empty values, so an empty result here leaves the
        // summary's existing value in place. The name candidates are passed to Coalesce in this
        // order: asset name, DNS name, node hostname.
        unixScan.DeviceSummary.SetManufacturerIfNotEmpty(serverInfo.Manufacturer)
            .SetModelIfNotEmpty(serverInfo.Model)
            .SetSerialNumberIfNotEmpty(serverInfo.Serial)
            .SetSystemSkuIfNotEmpty(serverInfo.SystemSku)
            .SetNameIfNotEmpty(serverInfo.AssetName.Coalesce(serverInfo.DnsName,
                serverInfo.NetworkNodeHostname));
        return serverInfo;
    }

    private async Task<string> GetAssetName(UnixScan unixScan, CancellationToken cancellationToken)
    {
        return (await _commandFactory.GetCommand<HostnameWithHostnameCommand>()
                    .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                        cancellationToken)).Item1;
    }

    private async Task<long> GetUptime(UnixScan unixScan, CancellationToken cancellationToken)
    {
        return (await _commandFactory.GetCommand<UptimeWithUptimeCommand>()
                    .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                        cancellationToken)).Item1;
    }

    /// <summary>
    /// The address is passed in its string form together with the SSH endpoint, or null when no
    /// shell exists.
    /// </summary>
    private async Task<string> GetDnsname(IPAddress ipAddress, string endpoint = null,
        CancellationToken cancellationToken = default)
    {
        return await _ipAddressContext.GetDnsNameForIpAddressExcludeScanServerName(ipAddress.ToString(), endpoint,
            cancellationToken);
    }

    private async Task<string> GetNetworkHostname(UnixScan unixScan, CancellationToken cancellationToken)
    {
        return (await _commandFactory.GetCommand<NetworkNodeHostnameWithUnameNCommand>()
                    .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                        cancellationToken)).Item1;
    }

    private async Task<string> GetMachineHardwareName(UnixScan unixScan, CancellationToken cancellationToken)
    {
        return (await _commandFactory.GetCommand<MachineHardwareNameWithUnameMCommand>()
                    .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                        cancellationToken)).Item1;
    }

    private async Task<string> GetProcessorType(UnixScan unixScan, CancellationToken cancellationToken)
    {
        return (await _commandFactory.GetCommand<ProcessorTypeWithUnamePCommand>()
                    .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                        cancellationToken)).Item1;
    }

    private async Task<string> GetHardwarePlatform(UnixScan unixScan, CancellationToken cancellationToken)
    {
        return (await _commandFactory.GetCommand<HardwarePlatformWithUnameICommand>()
                    .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                        cancellationToken)).Item1;
    }

    /// <summary>
    /// Returns the first non-empty value from three sources. First it runs prtdiag with no extra
    /// argument. If that output is null or empty, it runs prtdiag again with "-v". If that is also
    /// empty, it falls back to the SMBIOS model. For example, if both prtdiag runs return "" and
    /// dmiDecode is null, the method returns null.
    /// </summary>
    private async Task<string> GetModel(UnixScan unixScan, DmiDecodeCommandsSystemDto dmiDecode,
        CancellationToken cancellationToken)
    {
        var output = (await _commandFactory.GetCommand<ModelWithPrtdiagVCommand>()
                          .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                              cancellationToken)).Item1;

        if (string.IsNullOrEmpty(output))
        {
            output = (await _commandFactory.GetCommand<ModelWithPrtdiagVCommand>()
                          .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                              cancellationToken, "-v")).Item1;
        }

        if (string.IsNullOrEmpty(output))
        {
            output = dmiDecode?.Model;
        }

        return output;
    }

    /// <summary>
    /// Tries four sources in order: the SMBIOS serial, the prtconf serial, the eeprom command and
    /// the lshal command. Each step runs only while the result so far is null or empty. So the two
    /// remote commands are executed only when both parsed results lack a serial. Despite its name,
    /// the local variable holds the serial throughout.
    /// </summary>
    private async Task<string> GetSerial(UnixScan unixScan, DmiDecodeCommandsSystemDto commandSystemModel,
        SystemInfoDto prtconfParserSystemModel, CancellationToken cancellationToken)
    {
        var firmware = commandSystemModel?.Serial;

        if (string.IsNullOrEmpty(firmware))
        {
            firmware = prtconfParserSystemModel?.Serial;
        }

        if (string.IsNullOrEmpty(firmware))
        {
            firmware = (await _commandFactory.GetCommand<SerialWithUsrSbinEepromCommand>()
                            .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                                cancellationToken)).Item1;
        }

        if (string.IsNullOrEmpty(firmware))
        {
            firmware = (await _commandFactory.GetCommand<SerialWithLshalCommand>()
                            .ExecuteCommand(unixScan.DataSource, unixScan.BasicInfo.CommandInformation,
                                cancellationToken)).Item1;
        }

        // Null or empty when all four sources came back empty.
        return firmware;
    }
}
