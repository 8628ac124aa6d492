/*
 * Builds the physical-processor result for a Solaris scan by running a model-name command through
 * the injected command factory and wrapping its output. GetData hands off to
 * GetPhysicalProcessors, which asks GetModelName for a string and adds at most one entry to the
 * result. GetModelName first runs the command with no extra argument. If that output is null or
 * empty, it runs the same command type again with "-pv" passed as an extra argument.
 */
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Processor;
using Miletra.IT.Sensor.Unix.DataProviders.Solaris.Base;

namespace Miletra.IT.Sensor.Unix.DataProviders.Solaris;

public class PhysicalProcessorDataProvider : SolarisBaseDataProvider<PhysicalProcessors>, IUnixDataProvider, IDataProvider<UnixScan>
{
    private readonly IUnixCommandFactory unixCommandFactory;

    public PhysicalProcessorDataProvider(IUnixCommandFactory unixCommandFactory) => this.unixCommandFactory = unixCommandFactory;

    public override ScannableSection Section => ScannableSection.Host_Processors;

    public override async Task<PhysicalProcessors> GetData(UnixScan scan, CancellationToken cancellationToken = default)
    {
        PhysicalProcessors result = await GetPhysicalProcessors(scan, cancellationToken).ConfigureAwait(false);
        return result;
    }

    private async Task<string> GetModelName(UnixScan scan, CancellationToken cancellationToken)
    {
        string? modelNameString = (await unixCommandFactory.GetCommand<PhysicalProcessorModelNameWithPsrinfoPvCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken)).Item1;
        // An empty string counts as no output, just like null, so a blank first run also triggers
        // the retry. The retry's value is returned as is, even when it is empty too.
        if (string.IsNullOrEmpty(modelNameString))
        {
            // Only the first element of the command's returned tuple is used here; any other
            // element is discarded.
            string? fallbackModelName = (await unixCommandFactory.GetCommand<PhysicalProcessorModelNameWithPsrinfoPvCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, "-pv")).Item1;
            modelNameString = fallbackModelName;
        }
        return modelNameString;
    }

    private async Task<PhysicalProcessors> GetPhysicalProcessors(UnixScan scan, CancellationToken cancellationToken)
    {
        PhysicalProcessors result = new PhysicalProcessors();
        string? modelName = await GetModelName(scan, cancellationToken).ConfigureAwait(false);
        // When both runs give nothing, the result keeps zero entries instead of holding a blank
        // model name.
        if (!modelName.IsNullOrEmpty())
        {
            result.Entries.Add(new PhysicalProcessorEntry { ModelName = modelName });
        }
        return result;
    }
}
