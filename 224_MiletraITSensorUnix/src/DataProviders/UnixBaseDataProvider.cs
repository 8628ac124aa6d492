/*
 * Base class for Unix data providers. Subclasses supply GetData, a Section and their distribution
 * configurations, and ProvideData runs GetData and writes the outcome into a ScanSectionInfo. A
 * protobuf message result is stored as bytes and marked successful. A null result is marked
 * successful with no data. Any other result type records an error and failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Miletra.IT.Model.Scan;
using Miletra.Discovery.Model.Scan;
using Google.Protobuf;
using System.Collections.Generic;
using Miletra.IT.Sensor.Unix.Dto;

namespace Miletra.IT.Sensor.Unix.DataProviders;

public abstract class UnixBaseDataProvider<T> : IUnixDataProvider
{
    public abstract List<UnixDistributionConfiguration> DistributionConfigurations { get; }
    public abstract ScannableSection Section { get; }
    /// <summary>
    /// Every subclass reports the Unix protocol, and none can override it.
    /// </summary>
    public ScannableProtocols Protocol => ScannableProtocols.Unix;
    public abstract Task<T> GetData(UnixScan scan, CancellationToken cancellationToken = default);

    public virtual async Task ProvideData(UnixScan scan, ScanSectionInfo scanSectionInfo, CancellationToken cancellationToken = default)
    {
        try
        {
            var result = await GetData(scan, cancellationToken);
            switch (result)
            {
                case IMessage protoMessage:
                    scanSectionInfo.Data.SetBytes(protoMessage);
                    scanSectionInfo.Metadata.IsSuccess = true;
                    break;
                // An empty result counts as success and leaves the section's data unset.
                case null:
                    scanSectionInfo.Metadata.IsSuccess = true;
                    break;
                default:
                    // The error names the declared type T, not the runtime type of the result.
                    scanSectionInfo.Metadata.AddError("Unsupported data type: " + typeof(T).FullName);
                    scanSectionInfo.Metadata.IsSuccess = false;
                    break;
            }
        }
        catch (Exception ex)
        {
            // A thrown exception only adds its message as an error and leaves IsSuccess as it was.
            scanSectionInfo.Metadata.AddError(ex.Message);
        }
    }
}
