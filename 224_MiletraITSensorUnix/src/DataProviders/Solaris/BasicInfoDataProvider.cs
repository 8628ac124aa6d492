/*
 * Builds the Solaris BasicInfo record that the other Solaris providers rely on. It fixes the
 * smbios path and asks the shared helper whether a TTY is required on the data source. It also
 * records the result of running sudo test commands, then stores the record on the scan.
 * GetSudoTestCommands supplies the smbios test command, with the path as its one parameter, to
 * that sudo check.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;
using Miletra.IT.Sensor.Unix.DataProviders.Common;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class BasicInfoDataProvider(IUnixCommandFactory unixCommandFactory, IBasicInfoDataCommon basicInfoDataCommon) : SolarisBaseDataProvider<BasicInfo>
{
    private readonly IUnixCommandFactory _unixCommandFactory = unixCommandFactory;
    private readonly IBasicInfoDataCommon _basicInfoDataCommon = basicInfoDataCommon;

    public override ScannableSection Section => ScannableSection.BasicInfo;

    /// <summary>
    /// Assigns the result to scan.BasicInfo so the Bios and Enclosure providers can read its path
    /// and command information afterwards.
    /// </summary>
    public override async Task<BasicInfo> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        var basicInfo = await GetBasicInfo(scan, cancellationToken).ConfigureAwait(false);
        scan.BasicInfo = basicInfo;
        
        return basicInfo;
    }
    
    private async Task<BasicInfo> GetBasicInfo(UnixScan scan, CancellationToken cancellationToken = default)
    {
        // The smbios path goes into DmiDecodePath, the field that other providers pass as the
        // command argument.
        var basicInfo = new BasicInfo
        {
            DmiDecodePath = "/usr/sbin/smbios"
        };
        basicInfo.IsTtyRequired = await _basicInfoDataCommon.IsTtyRequiredOn(scan.DataSource, cancellationToken);

        var tmpBasicInfo = basicInfo;
        tmpBasicInfo.CommandInformation.AddRange(
            await _basicInfoDataCommon.GetCommandInformation(scan.DataSource, GetSudoTestCommands(scan), cancellationToken).ConfigureAwait(false)
        );

        return tmpBasicInfo;
    }
    
    public IEnumerable<TestCommand> GetSudoTestCommands(UnixScan scan)
    {
        return new List<TestCommand>()
        {
            new()
            {
                Command = _unixCommandFactory.GetCommand<SmbiosTestCommand>(),
                Parameters = new List<string> { scan.BasicInfo!.DmiDecodePath }
            },
        };
    }
}
