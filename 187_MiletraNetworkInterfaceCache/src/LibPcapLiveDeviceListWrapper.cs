/*
 * Enumerates live capture devices through SharpPcap and turns failures that show the native pcap
 * library is missing or can't be loaded into a logged warning and an empty read-only list, so
 * callers can go on without capture support. Any other exception from enumeration still reaches
 * the caller.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.Extensions.Logging;
using SharpPcap.LibPcap;

namespace Miletra.NetworkInterfaceCache
{
    internal sealed class LibPcapLiveDeviceListWrapper :
        ILibPcapLiveDeviceListWrapper
    {
        private readonly ILogger<LibPcapLiveDeviceListWrapper> _logger;
        public LibPcapLiveDeviceListWrapper(
            ILogger<LibPcapLiveDeviceListWrapper> logger
        )
        {
            _logger = logger;
        }

        public ReadOnlyCollection<LibPcapLiveDevice> Empty()
        {
            return ReadOnlyCollection<LibPcapLiveDevice>.Empty;
        }

        public ReadOnlyCollection<LibPcapLiveDevice> New()
        {
            try
            {
                // Exceptions that fail the filter below propagate unchanged.
                return LibPcapLiveDeviceList.New();
            }
            catch (Exception ex) when (IsLibPcapUnavailableException(ex))
            {
                _logger.LogWarning(ex, "Could not fetch LibPcap Devices. LibPcap is not available on this system.");
                return ReadOnlyCollection<LibPcapLiveDevice>.Empty;
            }
        }

        private static bool IsLibPcapUnavailableException(Exception ex)
        {
            // Missing or wrong-architecture binaries match by type alone; other exceptions match
            // only by message, where any type naming "libpcap" or "wpcap" counts but the bare
            // "pcap" is accepted only on an InvalidOperationException.
            return ex is DllNotFoundException
                || ex is FileNotFoundException
                || ex is BadImageFormatException
                || (ex is InvalidOperationException &&
                    ex.Message.Contains("pcap", StringComparison.OrdinalIgnoreCase))
                || ex.Message.Contains("libpcap", StringComparison.OrdinalIgnoreCase)
                || ex.Message.Contains("wpcap", StringComparison.OrdinalIgnoreCase);
        }
    }
}
