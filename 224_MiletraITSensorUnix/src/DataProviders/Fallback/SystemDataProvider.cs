/*
 * Builds the computer-system section of a Unix scan by running shell commands over the scan's data
 * source and merging their results, then copies the identity fields into the scan's device
 * summary. GetData first gathers three shared inputs, the dmidecode or smbios system record, the
 * HAL system UDI and the prtconf or machinfo system info, and hands them to the per-field helpers,
 * so those commands run once per scan. Each helper tries its sources in a fixed order and keeps
 * the first non-empty value, so the order of the checks decides which source wins. Commands come
 * from the injected factory; total memory can fall back to a web call and the DNS name comes from
 * the IP address provider.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Common.IpAddress;
using Miletra.Discovery.Common.Ssh.Reader;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Common.Machinfo;
using Miletra.IT.Sensor.Unix.Commands.Common.Prtconf;
using Miletra.IT.Sensor.Unix.Commands.System;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Dto;
using Miletra.IT.Sensor.Unix.Interfaces.WebCalls;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback;

public class SystemDataProvider : FallbackBaseDataProvider<Discovery.Model.Proto.Sensor.Unix.ComputerSystem>
{
    /// <summary>
    /// The IP address provider is used only for the DNS name, and the web client only as the last
    /// source for total memory; every other value comes from a command built by the factory.
    /// </summary>
    private readonly IIpAddressDataProvider _ipAddressDataProvider;
    private readonly ISystemWebCalls _systemWebClient;
    private readonly IUnixCommandFactory _unixCommandFactory;

    public SystemDataProvider(IUnixCommandFactory unixCommandFactory,
        ISystemWebCalls systemWebClient, IIpAddressDataProvider ipAddressDataProvider)
    {
        _unixCommandFactory = unixCommandFactory;
        _systemWebClient = systemWebClient;
        _ipAddressDataProvider = ipAddressDataProvider;
    }

    /// <summary>
    /// Ties this provider to the System section of the scan.
    /// </summary>
    public override Discovery.Model.Scan.ScannableSection Section => Discovery.Model.Scan.ScannableSection.System;

    public override async Task<Discovery.Model.Proto.Sensor.Unix.ComputerSystem> GetData(UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        // These three lookups run before the object is built because GetModel, GetSerial,
        // GetTotalMemory and GetPcManufacturer all read them, and each may be null when its tool
        // is missing or returns nothing.
        var dmiDecodeCommandsSystemDto = await GetDmiDecodeCommandsSystem(scan, cancellationToken).ConfigureAwait(false);
        var systemUdi = await GetSystemUdi(scan, cancellationToken).ConfigureAwait(false);
        var systemInfoDto =
            (await GetSystemInfoDtoForLine1(scan, cancellationToken).ConfigureAwait(false)!)!;

        // The initializer awaits each helper in turn, top to bottom, so the commands run one after
        // another rather than in parallel.
        var computerSystem = new Discovery.Model.Proto.Sensor.Unix.ComputerSystem
        {
            AssetName = await GetAssetTag(scan, cancellationToken).ConfigureAwait(false),
            Uptime = await GetUpTime(scan, cancellationToken).ConfigureAwait(false),
            SshServer = scan.SshShell?.GetServerIdentification(),
            DnsName = await GetDnsName(scan.IpAddress, scan.SshShell?.GetEndpoint(), cancellationToken)
                .ConfigureAwait(false),
            NetworkNodeHostname = await GetNetworkNodeHostname(scan, cancellationToken).ConfigureAwait(false),
            MachineHardwareName = await GetMachineHardwareName(scan, cancellationToken).ConfigureAwait(false),
            ProcessorType = await GetProcessorType(scan, cancellationToken).ConfigureAwait(false),
            HardwarePlatform = await GetHardwarePlatform(scan, cancellationToken).ConfigureAwait(false),
            Model = await GetModel(scan, dmiDecodeCommandsSystemDto!, systemUdi!, systemInfoDto, cancellationToken)
                .ConfigureAwait(false),
            Serial = await GetSerial(scan, dmiDecodeCommandsSystemDto!, systemUdi!, systemInfoDto, cancellationToken)
                .ConfigureAwait(false),
            TotalMemory = await GetTotalMemory(scan, systemInfoDto, cancellationToken).ConfigureAwait(false),
            Version = dmiDecodeCommandsSystemDto?.Version,
            Uuid = dmiDecodeCommandsSystemDto?.Uuid,
            SystemSku = dmiDecodeCommandsSystemDto?.SystemSku,
            WakeupTime = dmiDecodeCommandsSystemDto?.WakeupTime,
            Firmware = systemInfoDto?.Firmware,
            Manufacturer = await GetPcManufacturer(scan, dmiDecodeCommandsSystemDto!, systemUdi!, cancellationToken)
                .ConfigureAwait(false)
        };

        // Each setter is named to skip empty values, so a field that every source left empty does
        // not overwrite what the summary already holds. The name is passed to Coalesce as asset
        // name, then DNS name, then node hostname, in that order.
        scan.DeviceSummary
            .SetManufacturerIfNotEmpty(computerSystem.Manufacturer)
            .SetModelIfNotEmpty(computerSystem.Model)
            .SetSerialNumberIfNotEmpty(computerSystem.Serial)
            .SetSystemSkuIfNotEmpty(computerSystem.SystemSku)
            .SetNameIfNotEmpty(computerSystem.AssetName.Coalesce(computerSystem.DnsName,
                computerSystem.NetworkNodeHostname));

        return computerSystem;
    }

    /// <summary>
    /// Returns null at once when no dmidecode path was found. Otherwise it tries the dmidecode
    /// variant first and runs the smbios variant only when the first yields no record; both receive
    /// the same path.
    /// </summary>
    private async Task<DmiDecodeCommandsSystemDto> GetDmiDecodeCommandsSystem(UnixScan scan,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(scan.BasicInfo.DmiDecodePath))
        {
            return null;
        }

        // ExecuteCommand returns a pair; only the parsed value is kept here and the second element
        // is discarded, as in every command call in this class.
        var (dmiDecodeCommandsSystemDto, _) = await _unixCommandFactory
            .GetCommand<SystemInfoWithDmidecodeCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                scan.BasicInfo.DmiDecodePath);

        if (dmiDecodeCommandsSystemDto is not null)
        {
            return dmiDecodeCommandsSystemDto;
        }

        (dmiDecodeCommandsSystemDto, _) = await _unixCommandFactory
            .GetCommand<SystemInfoWithSmbiosCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                scan.BasicInfo.DmiDecodePath);

        return dmiDecodeCommandsSystemDto;
    }

    /// <summary>
    /// The UDI is fetched only when HAL was detected. A null or empty result later switches off the
    /// HAL lookups for model, serial and manufacturer.
    /// </summary>
    private async Task<string> GetSystemUdi(UnixScan scan,
        CancellationToken cancellationToken)
    {
        if (!scan.BasicInfo.IsHalAvailable)
        {
            return null;
        }

        var (systemUdi, _) = await _unixCommandFactory
            .GetCommand<SystemUdiWithHalCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        return systemUdi;
    }

    /// <summary>
    /// The asset name is read from the hostname command's output.
    /// </summary>
    private async Task<string> GetAssetTag(UnixScan scan,
        CancellationToken cancellationToken)
    {
        var (assetTag, _) = await _unixCommandFactory
            .GetCommand<HostnameWithHostnameCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        return assetTag;
    }

    /// <summary>
    /// The node hostname comes from a separate command; it is the last name candidate offered to
    /// the device summary.
    /// </summary>
    private async Task<string> GetNetworkNodeHostname(UnixScan scan,
        CancellationToken cancellationToken)
    {
        var (hostname, _) = await _unixCommandFactory
            .GetCommand<NetworkNodeHostnameWithUnameNCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        return hostname;
    }

    /// <summary>
    /// Tries three sources until one gives a non-null result: prtconf with an empty argument,
    /// prtconf with Constant.MachInfo, then machinfo with Constant.MachInfo. The result can still
    /// be null when all three fail.
    /// </summary>
    private async Task<SystemInfoDto> GetSystemInfoDtoForLine1(UnixScan scan,
        CancellationToken cancellationToken)
    {
        var systemInfoDto = await GetSystemInfoDtoFromPrtconfCommand(scan,
                string.Empty,
                cancellationToken)
            .ConfigureAwait(false);

        if (systemInfoDto is null)
        {
            systemInfoDto = await GetSystemInfoDtoFromPrtconfCommand(scan, Constant.MachInfo,
                    cancellationToken)
                .ConfigureAwait(false);
        }

        if (systemInfoDto is null)
        {
            systemInfoDto = await GetSystemInfoDto(scan,
                    Constant.MachInfo,
                    cancellationToken)
                .ConfigureAwait(false);
        }

        return systemInfoDto;
    }

    /// <summary>
    /// Runs machinfo with the given path argument and returns its parsed record or null.
    /// </summary>
    private async Task<SystemInfoDto> GetSystemInfoDto(UnixScan scan, string machInfoPath,
        CancellationToken cancellationToken)
    {
        var (systemInfoDto, _) = await _unixCommandFactory
            .GetCommand<MachinfoCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, machInfoPath);

        return systemInfoDto;
    }

    /// <summary>
    /// The string parameter is passed through to prtconf as its extra argument, so the empty string
    /// and Constant.MachInfo produce two different prtconf runs.
    /// </summary>
    private async Task<SystemInfoDto> GetSystemInfoDtoFromPrtconfCommand(UnixScan scan, string machInfoPath,
        CancellationToken cancellationToken)
    {
        var (systemInfoDto, _) = await _unixCommandFactory.GetCommand<PrtconfCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, machInfoPath);

        return systemInfoDto;
    }

    /// <summary>
    /// The first result comes from reading /proc/uptime. Only a value of exactly 0 triggers the
    /// uptime command, so a host without /proc that makes the first command return 0 still gets a
    /// value.
    /// </summary>
    private async Task<long> GetUpTime(UnixScan scan,
        CancellationToken cancellationToken)
    {
        var (upTimeMinutes, _) = await _unixCommandFactory
            .GetCommand<UptimeWithCatProcUptimeCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        if (upTimeMinutes is 0)
        {
            (upTimeMinutes, _) = await _unixCommandFactory
                .GetCommand<UptimeWithUptimeCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        }

        return upTimeMinutes;
    }

    /// <summary>
    /// The SSH endpoint string is passed as the name to exclude from the lookup; it may be null
    /// when the scan has no SSH shell.
    /// </summary>
    private async Task<string> GetDnsName(IPAddress ipAddress, string excludedFromLookup,
        CancellationToken cancellationToken)
        => await _ipAddressDataProvider
            .GetDnsNameForIpAddressExcludeScanServerName(ipAddress.ToString(), excludedFromLookup, cancellationToken);

    /// <summary>
    /// The three uname-based helpers below each run one command with no fallback, so a failed
    /// command leaves its field at whatever the command returned.
    /// </summary>
    private async Task<string> GetMachineHardwareName(UnixScan scan,
        CancellationToken cancellationToken)
    {
        var (machineHardwareName, _) = await _unixCommandFactory
            .GetCommand<MachineHardwareNameWithUnameMCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        return machineHardwareName;
    }

    private async Task<string> GetProcessorType(UnixScan scan,
        CancellationToken cancellationToken)
    {
        var (processorType, _) = await _unixCommandFactory
            .GetCommand<ProcessorTypeWithUnamePCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        return processorType;
    }

    private async Task<string> GetHardwarePlatform(UnixScan scan,
        CancellationToken cancellationToken)
    {
        var (hardwarePlatform, _) = await _unixCommandFactory
            .GetCommand<HardwarePlatformWithUnameICommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        return hardwarePlatform;
    }

    /// <summary>
    /// Order of sources: dmidecode record, then HAL, then system info, then prtdiag with no
    /// argument, then prtdiag with Constant.MachInfo.
    /// </summary>
    private async Task<string> GetModel(UnixScan scan, DmiDecodeCommandsSystemDto dmiDecodeCommandsSystemDto,
        string systemUdi, SystemInfoDto systemInfoDto, CancellationToken cancellationToken)
    {
        var model = dmiDecodeCommandsSystemDto?.Model;

        // When a UDI exists, the HAL result replaces the dmidecode value outright. For example,
        // dmidecode giving a model and HAL giving an empty string leaves model empty, and the
        // system info value is used next.
        if (!string.IsNullOrEmpty(systemUdi))
        {
            var (modelWithHalCommand, _) = await _unixCommandFactory
                .GetCommand<ModelWithHalCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, systemUdi);
            model = modelWithHalCommand;
        }

        if (string.IsNullOrEmpty(model))
        {
            model = systemInfoDto?.Model;
        }

        if (string.IsNullOrEmpty(model))
        {
            var (modelWithPrtdiagVCommand, _) = await _unixCommandFactory
                .GetCommand<ModelWithPrtdiagVCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
            model = modelWithPrtdiagVCommand;
        }

        // This is a second run of the same prtdiag command, this time with Constant.MachInfo as
        // its argument, reached only when every earlier source gave nothing.
        if (string.IsNullOrEmpty(model))
        {
            var (modelWithPrefixCommand, _) = await _unixCommandFactory
                .GetCommand<ModelWithPrtdiagVCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                    Constant.MachInfo);
            model = modelWithPrefixCommand;
        }

        return model;
    }

    /// <summary>
    /// Follows the same chain shape as GetModel: dmidecode serial, HAL serial when a UDI exists
    /// (replacing the dmidecode value), system info serial, the eeprom command, then lshal.
    /// </summary>
    private async Task<string> GetSerial(UnixScan scan, DmiDecodeCommandsSystemDto dmiDecodeCommandsSystemDto,
        string systemUdi, SystemInfoDto systemInfoDto,
        CancellationToken cancellationToken)
    {
        var serial = dmiDecodeCommandsSystemDto?.Serial;
        if (!string.IsNullOrEmpty(systemUdi))
        {
            var (serialWithHalCommand, _) =
                await _unixCommandFactory
                    .GetCommand<SerialWithHalCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken,
                        systemUdi);
            serial = serialWithHalCommand;
        }

        if (string.IsNullOrEmpty(serial))
        {
            serial = systemInfoDto?.Serial;
        }

        if (string.IsNullOrEmpty(serial))
        {
            var (serialWithUsrSbinEepromCommand, _) =
                await _unixCommandFactory
                    .GetCommand<SerialWithUsrSbinEepromCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
            serial = serialWithUsrSbinEepromCommand;
        }

        // lshal is the final source here, so a null or empty result from it is returned unchanged.
        if (string.IsNullOrEmpty(serial))
        {
            var (serialWithLshalCommand, _) =
                await _unixCommandFactory
                    .GetCommand<SerialWithLshalCommand>()
                    .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
            serial = serialWithLshalCommand;
        }

        return serial;
    }

    /// <summary>
    /// Sources in order: /proc/meminfo, the sysctl physical-memory command, the system info record,
    /// the xl info command, and finally a web request. Each step runs only while the value is still
    /// null or empty.
    /// </summary>
    private async Task<string> GetTotalMemory(UnixScan scan, SystemInfoDto systemInfoDto,
        CancellationToken cancellationToken)
    {
        var (totalMemory, _) = await _unixCommandFactory
            .GetCommand<TotalMemoryWithCatProcMeminfoCommand>()
            .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

        if (string.IsNullOrEmpty(totalMemory))
        {
            (totalMemory, _) = await _unixCommandFactory
                .GetCommand<TotalMemoryWithSystctlHwPhysmemCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
        }

        if (string.IsNullOrEmpty(totalMemory))
        {
            totalMemory = systemInfoDto?.TotalMemory;
        }

        if (string.IsNullOrEmpty(totalMemory))
        {
            var (totalMemoryWithXlInfoCommand, _) = await _unixCommandFactory
                .GetCommand<TotalMemoryWithXlInfoCommand>()
                .ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
            totalMemory = totalMemoryWithXlInfoCommand;
        }

        // The web request needs an address to call, so it is skipped when the data source IP is
        // null or whitespace, and the result then stays empty.
        if (string.IsNullOrEmpty(totalMemory) && !string.IsNullOrWhiteSpace(scan.DataSource.IpAddress))
        {
            totalMemory = await _systemWebClient
                .GetTotalMemoryWithHostRrd(scan.DataSource.IpAddress, scan.NetworkCredential, cancellationToken);
        }

        return totalMemory;
    }

    /// <summary>
    /// Unlike model and serial, the HAL lookup here runs only when dmidecode gave no manufacturer
    /// and a UDI exists, so a non-empty dmidecode value is never replaced.
    /// </summary>
    private async Task<string> GetPcManufacturer(UnixScan scan, DmiDecodeCommandsSystemDto dmiDecodeCommandsSystemDto,
        string systemUdi, CancellationToken cancellationToken)
    {
        var pcManufacturer = dmiDecodeCommandsSystemDto?.Manufacturer;

        if (string.IsNullOrEmpty(pcManufacturer) && !string.IsNullOrEmpty(systemUdi))
        {
            var (pcManufacturerWithHalCommand, _) =
                await _unixCommandFactory.GetCommand<PcManufacturerWithHalCommand>().ExecuteCommand(scan.DataSource,
                    scan.BasicInfo.CommandInformation, cancellationToken);
            pcManufacturer = pcManufacturerWithHalCommand;
        }

        return pcManufacturer;
    }
}
