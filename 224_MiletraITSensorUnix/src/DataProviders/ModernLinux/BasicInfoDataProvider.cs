/*
 * Collects the basic info that the other modern Linux providers depend on. It fixes the dmidecode
 * path to the Linux constant, asks the shared helper whether the data source needs a TTY, and runs
 * a fixed list of probe commands through that helper. The results of those probes are appended as
 * command information. GetData then stores the result on the scan, which is where the baseboard
 * and BIOS providers read the dmidecode path and command results from.
 */
using Google.Protobuf.Collections;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;
using Miletra.IT.Sensor.Unix.DataProviders.Common;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.ModernLinux.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.ModernLinux;

public class BasicInfoDataProvider : ModernLinuxBaseDataProvider<BasicInfo>
{
    private readonly IUnixCommandFactory _unixCommandFactory;
    private readonly IBasicInfoDataCommon _basicInfoDataCommon;

    public BasicInfoDataProvider(IUnixCommandFactory unixCommandFactory, IBasicInfoDataCommon basicInfoDataCommon)
    {
        _unixCommandFactory = unixCommandFactory;
        _basicInfoDataCommon = basicInfoDataCommon;
    }

    public override ScannableSection Section => ScannableSection.BasicInfo;

    public override async Task<BasicInfo> GetData(UnixScan scan,
        CancellationToken cancellationToken = default)
    {
        var basicInfo = await GetBasicInfo(scan, cancellationToken).ConfigureAwait(false);

        // Later providers read scan.BasicInfo directly, so this provider has to run before them or
        // their lookups have nothing to work with.
        scan.BasicInfo = basicInfo;

        return basicInfo;
    }

    private async Task<BasicInfo> GetBasicInfo(UnixScan scan, CancellationToken cancellationToken)
    {
        var basicInfo = new BasicInfo
        {
            DmiDecodePath = SystemConstants.DmiDecodeLinux
        };

        basicInfo.IsTtyRequired = await _basicInfoDataCommon
            .IsTtyRequiredOn(scan.DataSource, cancellationToken);

        // CommandInformation is a protobuf repeated field, so results are appended to the existing
        // collection with AddRange rather than assigned.
        var commandsInformation = basicInfo.CommandInformation;
        var commands = await _basicInfoDataCommon
            .GetCommandInformation(scan.DataSource, GetTestCommands(), cancellationToken);

        commandsInformation.AddRange(commands);

        return basicInfo;
    }

    /// <summary>
    /// Builds a new list on every call. Each entry pairs a command resolved from the factory with
    /// optional parameters for the helper to run.
    /// </summary>
    private List<TestCommand> GetTestCommands()
    {
        return new List<TestCommand>
        {
            new()
            {
                // Only the dmidecode probe gets a parameter: the same Linux path stored in
                // DmiDecodePath. That way the probe tests the binary the section providers will
                // actually execute.
                Command = _unixCommandFactory.GetCommand<DmiDecodeTestCommand>(),
                Parameters = new List<string>
                {
                    SystemConstants.DmiDecodeLinux
                }
            },
            new()
            {
                Command = _unixCommandFactory.GetCommand<LshwTestCommand>()
            },
            new()
            {
                Command = _unixCommandFactory.GetCommand<HwinfoTestCommand>()
            },
            new()
            {
                Command = _unixCommandFactory.GetCommand<LspciTestCommand>()
            },
            new()
            {
                Command = _unixCommandFactory.GetCommand<LvsTestCommand>()
            },
            new()
            {
                Command = _unixCommandFactory.GetCommand<PvsTestCommand>()
            },
            new()
            {
                Command = _unixCommandFactory.GetCommand<VgsTestCommand>()
            }
        };
    }
}
