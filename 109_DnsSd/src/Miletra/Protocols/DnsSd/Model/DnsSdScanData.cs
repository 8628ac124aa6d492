using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Miletra.Protocols.DnsSd.Model
{
    /// <summary>
    /// Collected data for one device, built up by merging partial results from separate resource
    /// records or responses.
    /// </summary>
    public class DnsSdScanData
    {
        /// <summary>
        /// The capabilities advertised by the device.
        /// </summary>
        private readonly List<DeviceCapability> capabilities = [];
        /// <summary>
        /// Adding straight to this list skips the deduplication set; later calls to
        /// TryAddCapability will not see those entries.
        /// </summary>
        public List<DeviceCapability> Capabilities { get => capabilities; }

        /// <summary>
        /// Capabilities are deduplicated by service type and port only, so a second capability with
        /// the same pair but other details is dropped.
        /// </summary>
        private readonly HashSet<(string ServiceType, int? Port)> _seenCapabilities = [];

        /// <summary>
        /// Try and add a capability to the device.
        /// </summary>
        /// <param name="capability">The capability to add.</param>
        /// <returns>True, if the capability is new; False, otherwise.</returns>
        public bool TryAddCapability(DeviceCapability capability)
        {
            // The set is checked before the list is touched, so the list never holds two
            // capabilities with the same service type and port.
            if (_seenCapabilities.Add((capability.ServiceType, capability.Port)))
            {
                Capabilities.Add(capability);
                return true;
            }

            return false;
        }

        /// <summary>
        /// For storing regular IPv6 address records.
        /// </summary>
        private HashSet<IPAddress> _ipv6Addresses = [];
        public HashSet<IPAddress> IPv6Addresses
        {
            get => _ipv6Addresses;
            set => _ipv6Addresses = value;
        }

        private HashSet<IPAddress> _ipv4Addresses = [];
        public HashSet<IPAddress> IPv4Addresses
        {
            get => _ipv4Addresses;
            set => _ipv4Addresses = value;
        }

        private string? _physicalAddress;
        /// <summary>
        /// For storing matching resource records, for example: AAAA, A, TXT.
        /// </summary>
        public string? PhysicalAddress
        {
            get => _physicalAddress;
            set => _physicalAddress = value;
        }

        private string? _assetName;
        /// <summary>
        /// For storing matching resource records, for example; SRV.
        /// </summary>
        public string? AssetName
        {
            get => _assetName;
            set => _assetName = value;
        }

        private string? _model;
        /// <summary>
        /// For storing matching resource records, like TXT.
        /// </summary>
        public string? Model
        {
            get => _model;
            set => _model = value;
        }

        private string? _manufacturer;
        /// <summary>
        /// For storing matching resource records, like TXT.
        /// </summary>
        public string? Manufacturer
        {
            get => _manufacturer;
            set => _manufacturer = value;
        }

        private string? _serialNumber;
        /// <summary>
        /// For storing matching resource records, like TXT.
        /// </summary>
        public string? SerialNumber
        {
            get => _serialNumber;
            set => _serialNumber = value;
        }

        private bool _success;
        public bool Success
        {
            get => _success;
            set => _success = value;
        }

        private readonly List<BonjourService> _services = [];
        /// <summary>
        /// Bonjour Services running on the host.
        /// </summary>
        public List<BonjourService> Services => _services;

        private string? _osVersion;
        /// <summary>
        /// Operating System version.
        /// </summary>
        public string? OsVersion
        {
            get => _osVersion;
            set => _osVersion = value;
        }

        private string? _firmwareVersion;
        /// <summary>
        /// Firmware Version.
        /// </summary>
        public string? FirmwareVersion
        {
            get => _firmwareVersion;
                set => _firmwareVersion = value;
        }

        private string? _deviceColor;
        /// <summary>
        /// Device Color.
        /// </summary>
        public string? DeviceColor
        {
            get => _deviceColor;
            set => _deviceColor = value;
        }

        private string? _assetTag;
        /// <summary>
        /// Asset Tag.
        /// </summary>
        public string? AssetTag
        {
            get => _assetTag;
            set => _assetTag = value;
        }

        /// <summary>
        /// Merge DNS-SD data from multiple resource records.
        /// </summary>
        /// <param name="other">The data object to merge with.</param>
        public void Merge(DnsSdScanData other)
        {
            // Merge rules: a non-empty string from the other side replaces the current value, so
            // the most recently merged record wins.
            ArgumentNullException.ThrowIfNull(other);

            // Null or empty values from the other side never erase a value already held here.
            if (!string.IsNullOrEmpty(other.AssetName))
            {
                AssetName = other.AssetName;
            }

            if (!string.IsNullOrEmpty(other.Model))
            {
                Model = other.Model;
            }

            if (!string.IsNullOrEmpty(other.Manufacturer))
            {
                Manufacturer = other.Manufacturer;
            }

            if (!string.IsNullOrEmpty(other.SerialNumber))
            {
                SerialNumber = other.SerialNumber;
            }

            if (!string.IsNullOrEmpty(other.PhysicalAddress))
            {
                PhysicalAddress = other.PhysicalAddress;
            }

            if (!string.IsNullOrEmpty(other.OsVersion))
            {
                OsVersion = other.OsVersion;
            }

            if (!string.IsNullOrEmpty(other.FirmwareVersion))
            {
                FirmwareVersion = other.FirmwareVersion;
            }

            if (!string.IsNullOrEmpty(other.DeviceColor))
            {
                DeviceColor = other.DeviceColor;
            }

            if (!string.IsNullOrEmpty(other.AssetTag))
            {
                AssetTag = other.AssetTag;
            }

            // Success is sticky: once any merged part succeeded, the whole result stays
            // successful.
            Success |= other.Success;

            // Addresses accumulate as sets, so duplicates from repeated records collapse.
            IPv4Addresses.UnionWith(other.IPv4Addresses);
            IPv6Addresses.UnionWith(other.IPv6Addresses);

            foreach (var cap in other.Capabilities)
            {
                TryAddCapability(cap);
            }
            // Services are matched by exact, case-sensitive name; an unmatched service is added as
            // the same instance, not a copy.
            foreach (BonjourService service in other.Services)
            {
                BonjourService? existingService = Services.FirstOrDefault(s =>
                    string.Equals(s.Name, service.Name, StringComparison.Ordinal));
                if (existingService is null)
                {
                    Services.Add(service);
                }
                else
                {
                    // For a known service, TXT entries and addresses are unioned, while PTR name,
                    // SRV target and port keep the first non-null value seen.
                    existingService.Txt.UnionWith(service.Txt);
                    existingService.PtrInstanceName ??= service.PtrInstanceName;
                    existingService.SrvTarget ??= service.SrvTarget;
                    existingService.Port ??= service.Port;
                    existingService.IPv4Addresses.UnionWith(service.IPv4Addresses);
                    existingService.IPv6Addresses.UnionWith(service.IPv6Addresses);
                }
            }
        }
    }
}
