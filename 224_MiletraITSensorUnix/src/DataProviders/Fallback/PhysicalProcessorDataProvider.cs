/*
 * Collects physical processor entries for a Unix scan by trying a chain of commands until one
 * yields data: the lscpu command, then the /proc/cpuinfo command, then the sysctl command, then
 * prtconf (plain, then verbose, with psrinfo filling a missing model name), and finally machinfo.
 * Each step runs only when every earlier step produced a null or empty list, so the first
 * non-empty result wins and later commands are not executed. All commands come from the injected
 * factory and run against the scan's data source and command information. GetData wraps the
 * winning list in a PhysicalProcessors object, which is empty rather than null when every command
 * fails.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Common.Machinfo;
using Miletra.IT.Sensor.Unix.Commands.Common.Prtconf;
using Miletra.IT.Sensor.Unix.Commands.Processor;
using Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base;
using Miletra.IT.Sensor.Unix.Dto;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.Extensions;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback
{
    public class PhysicalProcessorDataProvider : FallbackBaseDataProvider<PhysicalProcessors>
    {
        /// <summary>
        /// Tags this provider's output as the processor-info section of a scan.
        /// </summary>
        public override ScannableSection Section => ScannableSection.ProcessorInfo;

        private readonly IUnixCommandFactory commandFactory;

        public PhysicalProcessorDataProvider(IUnixCommandFactory unixCommandFactory)
        {
            commandFactory = unixCommandFactory;
        }

        public override async Task<PhysicalProcessors> GetData(UnixScan scan, CancellationToken cancellationToken = default)
        {
            PhysicalProcessors physicalProcessors = new PhysicalProcessors();
            var unixPhysicalProcessors = physicalProcessors.Entries;
            // The helper returns an empty list instead of null, so AddRange here is always given a
            // list.
            var list = await GetPhysicalProcessors(scan, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            unixPhysicalProcessors.AddRange(list);
            return physicalProcessors;
        }

        private async Task<List<PhysicalProcessorEntry>> GetPhysicalProcessors(UnixScan scan, CancellationToken cancellationToken)
        {
            // https://linux.die.net/man/1/lscpu
            var lscpuResult = await commandFactory.GetCommand<PhysicalProcessorsWithLscpuCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
            // Only Item1 of the command result, the parsed entries, is used by this chain.
            var res = lscpuResult.Item1;

            // verify if lscpu returned data
            if (res.IsNullOrEmpty())
            {
                var catProcCpuInfoResult = await commandFactory.GetCommand<PhysicalProcessorsWithCatProcCpuinfoCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
                res = catProcCpuInfoResult.Item1;
            }

            // verify if cat /proc/cpuinfo returned data
            if (res.IsNullOrEmpty())
            {
                var sysctlResult = await commandFactory.GetCommand<PhysicalProcessorsWithSystctlHwNcpuHwModelCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
                var r = sysctlResult.Item1;
                // The sysctl command yields a single entry rather than a list, so it is wrapped in
                // a one-element list, or an empty list when null, to keep the later emptiness
                // checks uniform.
                res = r is not null ? [r] : [];
            }

            if (res.IsNullOrEmpty())
            {
                // Yields an empty list when the prtconf output is unusable, so the machinfo step
                // below still runs.
                res = await GetPhysicalProcessorsWithPrtconf(scan, cancellationToken);
            }

            if (res.IsNullOrEmpty())
            {
                var machinfoDto = await ExtractDataUsingMachinfo(scan, string.Empty, cancellationToken);
                // A null DTO leaves res null, which the final return turns into an empty list.
                res = machinfoDto?.UnixPhysicalProcessors;
            }

            return res ?? new List<PhysicalProcessorEntry>();
        }

        private async Task<List<PhysicalProcessorEntry>> GetPhysicalProcessorsWithPrtconf(UnixScan scan, CancellationToken cancellationToken)
        {
            var prtconfDto = await ExtractDataUsingPrtconf(scan, string.Empty, cancellationToken);
            var res = prtconfDto?.UnixPhysicalProcessors;

            if (res.IsNullOrEmpty())
            {
                // Retries prtconf with the -v argument when the plain run gives no entries.
                var verbosePrtconfDto = await ExtractDataUsingPrtconf(scan, "-v", cancellationToken);
                res = verbosePrtconfDto?.UnixPhysicalProcessors;
            }

            // If ModelName is empty
            // We try to extract it with the psrinfo command
            if (!res.IsNullOrEmpty() && string.IsNullOrEmpty(res[0].ModelName))
            {
                // Only the first entry's model name is filled in; other entries keep whatever
                // prtconf produced.
                res[0].ModelName = await GetModelName(scan, cancellationToken);
            }

            // make sure
            if (!res.IsNullOrEmpty() && (res[0].Sockets == 0 || string.IsNullOrEmpty(res[0].ModelName)))
            {
                // Only the first entry is checked: with zero sockets or still no model name the
                // whole list is dropped, e.g. Sockets 0 with model "X" gives null here, an empty
                // list is returned, and the caller falls through to machinfo.
                res = null;
            }

            return res ?? new List<PhysicalProcessorEntry>();
        }

        private async Task<string> GetModelName(UnixScan scan, CancellationToken cancellationToken)
        {
            var modelNameResult = await commandFactory.GetCommand<PhysicalProcessorModelNameWithPsrinfoPvCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);
            var m = modelNameResult.Item1;
            if (string.IsNullOrEmpty(m))
            {
                // When the plain psrinfo call returns null or empty, the same command runs again
                // with "-v"; that result is returned even if it is also empty.
                modelNameResult = await commandFactory.GetCommand<PhysicalProcessorModelNameWithPsrinfoPvCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, "-v");
                m = modelNameResult.Item1;
            }

            return m;
        }

        private async Task<SystemInfoDto> ExtractDataUsingPrtconf(UnixScan scan, string arguments, CancellationToken cancellationToken)
        {
            // Arguments are passed straight to the command, so string.Empty runs prtconf plain and
            // "-v" runs the verbose form.
            var parseResult = await commandFactory.GetCommand<PrtconfCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, arguments);
            return parseResult.Item1;
        }

        private async Task<SystemInfoDto> ExtractDataUsingMachinfo(UnixScan scan, string arguments, CancellationToken cancellationToken)
        {
            var parseResult = await commandFactory.GetCommand<MachinfoCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, arguments);
            return parseResult.Item1;
        }

    }
}
