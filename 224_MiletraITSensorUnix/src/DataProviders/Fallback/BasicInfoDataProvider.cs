/*
 * Builds the basic-info section of a Unix scan, covering which probe commands work, a usable
 * hardware-info tool path, HAL availability and whether a TTY is required. GetData delegates to
 * GetBasicInfo, which puts a new BasicInfo on the scan before running anything, because every
 * later command reads scan.BasicInfo.CommandInformation. The command-information list is filled
 * first from the sudo test commands, and later checks pass that list along. Path discovery tries
 * dmidecode first and falls back to smbios only when no dmidecode path is found.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Common;
using Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode;
using Miletra.IT.Sensor.Unix.Commands.Common.Hal;
using Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;
using Miletra.IT.Sensor.Unix.DataProviders.Common;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.DataProviders.Flavour.Linux;
using Miletra.IT.Sensor.Unix.DataProviders.Flavour.Other;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback
{
    public class BasicInfoDataProvider : FallbackBaseDataProvider<BasicInfo>
    {
        /// <summary>
        /// Resolves each command type on every call, so no command instance is kept on this
        /// provider.
        /// </summary>
        private readonly IUnixCommandFactory _unixCommandFactory;
        private readonly IBasicInfoDataCommon _basicInfoDataCommon;

        public BasicInfoDataProvider(IUnixCommandFactory unixCommandFactory, IBasicInfoDataCommon basicInfoDataCommon)
        {
            _unixCommandFactory = unixCommandFactory;
            _basicInfoDataCommon = basicInfoDataCommon;
        }

        public override ScannableSection Section => ScannableSection.BasicInfo;

        /// <summary>
        /// Returns the same object it stores on scan.BasicInfo, so callers and the scan share one
        /// instance.
        /// </summary>
        public override async Task<BasicInfo> GetData(UnixScan scan, CancellationToken cancellationToken = default)
        {
            scan.BasicInfo = await GetBasicInfo(scan, cancellationToken).ConfigureAwait(false);

            return scan.BasicInfo;
        }

        private async Task<BasicInfo> GetBasicInfo(UnixScan scan, CancellationToken cancellationToken)
        {
            // Every property below is filled on this one object, so the result reflects all four
            // checks.
            var basicInfo = new BasicInfo();
            // We need to have the BasicInfo object before we are checking if there is an result so it can be updated.
            scan.BasicInfo = basicInfo;

            // This is a reference to the list inside basicInfo, so AddRange fills the same list
            // that later calls receive as scan.BasicInfo.CommandInformation.
            var commandInformation = basicInfo.CommandInformation;

            // Get all the paths that are working with sudo
            commandInformation.AddRange(await _basicInfoDataCommon
                .GetCommandInformation(scan.DataSource, GetSudoTestCommands(scan), cancellationToken));

            basicInfo.DmiDecodePath = await GetVerifiedHardwareInfoPath(scan, cancellationToken);
            // Only the first tuple element is kept as the availability flag, and the second
            // element is dropped.
            basicInfo.IsHalAvailable = (await _unixCommandFactory
                    .GetCommand<IsHalAvailableWithHalFindByPropertyCommand>().ExecuteCommand(scan.DataSource,
                        scan.BasicInfo.CommandInformation, cancellationToken))
                .Item1;

            basicInfo.IsTtyRequired = await _basicInfoDataCommon.IsTtyRequiredOn(scan.DataSource, cancellationToken);
            return basicInfo;
        }

        /// <summary>
        /// Returns null when the found tool fails its test. If dmidecode is found but its test
        /// fails, the result is null and smbios is never tried. Only an empty or whitespace
        /// dmidecode path leads to the smbios branch, and there the smbios test runs even when the
        /// smbios lookup also came back empty.
        /// </summary>
        private async Task<string> GetVerifiedHardwareInfoPath(UnixScan scan, CancellationToken cancellationToken)
        {
            var path = await GetDmiDecodePath(scan, cancellationToken);

            if (!string.IsNullOrWhiteSpace(path))
            {
                var (isDmiDecodeWorking, _) = await _unixCommandFactory.GetCommand<DmiDecodeTestCommand>().ExecuteCommand(scan.DataSource,
                    scan.BasicInfo.CommandInformation, cancellationToken, path);

                return isDmiDecodeWorking ? path : null;
            }

            path = await GetSmbiosPath(scan, cancellationToken);
            var (isSmbiosWorking, _) = await _unixCommandFactory.GetCommand<SmbiosTestCommand>().ExecuteCommand(scan.DataSource,
                scan.BasicInfo.CommandInformation, cancellationToken, path);

            return isSmbiosWorking ? path : null;
        }

        /// <summary>
        /// Tries three lookups in a fixed order and stops at the first non-empty output. For
        /// example, if the first lookup prints nothing and the second prints a path, the third is
        /// skipped. The return codes are assigned but never read, and when all three produce
        /// nothing the empty or null output is returned.
        /// </summary>
        private async Task<string> GetSmbiosPath(UnixScan scan, CancellationToken cancellationToken)
        {
            var (output, returnCode) = await _unixCommandFactory.GetCommand<SmbiosPathWithCommandVSmbiosCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation,
                cancellationToken);

            if (string.IsNullOrEmpty(output))
            {
                (output, returnCode) = await _unixCommandFactory.GetCommand<SmbiosPathWithUsrSbinSmbiosCommand>().ExecuteCommand(scan.DataSource,
                    scan.BasicInfo.CommandInformation, cancellationToken);
            }
            if (string.IsNullOrEmpty(output))
            {
                (output, returnCode) = await _unixCommandFactory.GetCommand<SmbiosPathWithSbinSmbiosCommand>().ExecuteCommand(scan.DataSource,
                    scan.BasicInfo.CommandInformation, cancellationToken);
            }

            return output;
        }
        
        /// <summary>
        /// Mirrors GetSmbiosPath for dmidecode, using the same three-step order and the same
        /// handling of return codes and empty output.
        /// </summary>
        private async Task<string> GetDmiDecodePath(UnixScan scan, CancellationToken cancellationToken)
        {
            var (output, returnCode) = await _unixCommandFactory.GetCommand<DmidecodePathWithCommandVDmidecodeCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation,
                cancellationToken);

            if (string.IsNullOrEmpty(output))
            {
                (output, returnCode) = await _unixCommandFactory.GetCommand<DmidecodePathWithUsrSbinDmidecodeCommand>().ExecuteCommand(scan.DataSource,
                    scan.BasicInfo.CommandInformation, cancellationToken);
            }
            if (string.IsNullOrEmpty(output))
            {
                (output, returnCode) = await _unixCommandFactory.GetCommand<DmidecodePathWithSbinDmidecodeCommand>().ExecuteCommand(scan.DataSource,
                    scan.BasicInfo.CommandInformation, cancellationToken);
            }

            return output;
        }

        /// <summary>
        /// Returns eight test commands in a fixed order, and GetBasicInfo passes all of them to
        /// GetCommandInformation. Only the first two carry a parameter, which is read from
        /// scan.BasicInfo when this method runs, so scan.BasicInfo must already be set or the
        /// property access fails.
        /// </summary>
        public IEnumerable<TestCommand> GetSudoTestCommands(UnixScan scan)
        {
            return new List<TestCommand>
            {
                new()
                {
                    Command = _unixCommandFactory.GetCommand<DmiDecodeTestCommand>(),
                    Parameters = new List<string> { scan.BasicInfo.DmiDecodePath }
                },
                new()
                {
                    Command = _unixCommandFactory.GetCommand<SmbiosTestCommand>(),
                    Parameters = new List<string> { scan.BasicInfo.DmiDecodePath }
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
                },
            };
        }
    }
}
