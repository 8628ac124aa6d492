using System.Threading;
using System.Threading.Tasks;
using Miletra.FluentResults;
using Miletra.Protocols.SiemensS7.Models;
using Microsoft.Extensions.Logging;

/// <summary>
/// Combines part info, raw info and hardware address into one device description.
/// </summary>
internal sealed class SiemensS7DeviceInfoReader : IDeviceInfoReader
{

    private readonly IMacAddressProvider macAddressProvider;
    private readonly IPartInfoSource partInfoSource;
    private readonly IRawInfoProvider rawInfoProvider;
    private readonly ILogger<SiemensS7DeviceInfoReader> logger;

    public SiemensS7DeviceInfoReader(IMacAddressProvider macAddressProvider, IPartInfoSource partInfoSource, IRawInfoProvider rawInfoProvider, ILogger<SiemensS7DeviceInfoReader> logger)
    {
        this.macAddressProvider = macAddressProvider;
        this.partInfoSource = partInfoSource;
        this.rawInfoProvider = rawInfoProvider;
        this.logger = logger;
    }

    public async Task<Result<SiemensS7DeviceInfo>> ReadDeviceInfoAsync(CancellationToken cancellationToken)
    {
        logger.LogDebug("{Method}", nameof(ReadDeviceInfoAsync));
        // The three reads run one after another, and a failure in any one only leaves its value
        // null.
        var partInfoRequest = await partInfoSource.GetPartInfoAsync(cancellationToken);
        var rawInfoRequest = await rawInfoProvider.GetRawInfoAsync(cancellationToken);
        var macInfoRequest = await macAddressProvider.GetMacAddressAsync(cancellationToken);
        var partInfo = partInfoRequest.ValueOrDefault;
        var rawInfo = rawInfoRequest.ValueOrDefault;
        var physicalAddress = macInfoRequest.ValueOrDefault;

        // At least a raw name or a part device name must be present; a hardware address alone is
        // not enough to identify the device.
        if (string.IsNullOrWhiteSpace(rawInfo?.GetName()) && string.IsNullOrWhiteSpace(partInfo?.GetDeviceName()))
        {
            logger.LogDebug("No identifying information found");
            return Result.Fail<SiemensS7DeviceInfo>("No identifying information found").WithWarnings(rawInfoRequest.Reasons).WithWarnings(partInfoRequest.Reasons).WithWarnings(macInfoRequest.Reasons);
        }

        var siemensDeviceInfo = SiemensS7DeviceInfo.Create().WithMacAddress(physicalAddress);
        if (partInfo != null) siemensDeviceInfo.ApplyPartInfo(partInfo);
        // Raw info is applied after part info, so wherever both set the same field the raw value
        // wins.
        if (rawInfo != null) siemensDeviceInfo.ApplyRawInfo(rawInfo);

        // Reasons from all three reads are passed on as warnings, even when the result succeeds.
        return Result.Ok(siemensDeviceInfo).WithWarnings(rawInfoRequest.Reasons).WithWarnings(partInfoRequest.Reasons).WithWarnings(macInfoRequest.Reasons);

    }
}
