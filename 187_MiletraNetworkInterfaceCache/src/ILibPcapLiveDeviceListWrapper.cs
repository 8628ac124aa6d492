using System.Collections.ObjectModel;
using Microsoft.Extensions.DependencyInjection;
using SharpPcap.LibPcap;

namespace Miletra.NetworkInterfaceCache;

/// <summary>
///     Interface used for injecting the
///     LibPcapLiveDeviceList.Instance.
/// </summary>
internal interface ILibPcapLiveDeviceListWrapper
{
    ReadOnlyCollection<LibPcapLiveDevice> Empty();

    /// <summary>
    /// Setup registers the implementation as a singleton, so one wrapper instance serves every
    /// caller.
    /// </summary>
    ReadOnlyCollection<LibPcapLiveDevice> New();
}
