/*
 * Device info for a Siemens S7 controller, built by Create and then filled in through chained
 * Apply and With methods that each return the same instance. ApplyPartInfo and ApplyRawInfo merge
 * values from part and identity sources, keeping the existing value wherever the source returns
 * null. Both copy every extended-info entry over, so a later call overwrites keys an earlier one
 * set. Both also recompute the component type from the model, falling back to the prior value and
 * then to "Unknown".
 */
using System.Net.NetworkInformation;
using Miletra.Lookups.Siemens;
using Miletra.Protocols.OT.Common.Model;

namespace Miletra.Protocols.SiemensS7.Models;

public class SiemensS7DeviceInfo : SiemensS7DeviceInfoBase
{
    private SiemensS7DeviceInfo()
    {
    }

    internal static SiemensS7DeviceInfo Create() => new SiemensS7DeviceInfo();
    
    public NetworkProtocol NetworkProtocol { get; init; }
        
    public List<RackConfig>? RackConfigs { get; private set; }

    internal SiemensS7DeviceInfo ApplyPartInfo(DeviceNameInfo orderNumber)
    {
        PartNumber = orderNumber.GetDeviceName() ?? PartNumber;
        Firmware = orderNumber.GetAlias() ?? Firmware;

        if (PartNumber is not null)
        {
            // Model and DeviceName are derived only while still null, so identity data applied
            // earlier takes precedence over the part-number lookup.
            if (Model is null)
            {
                Model = Miletra.Lookups.Siemens.Models.GetModelFromPartNumber(PartNumber);
            }

            if (DeviceName is null)
            {
                DeviceName = Model;
            }

            // Example: if the lookup returns null and ComponentType was never set, the result is
            // "Unknown".
            ComponentType = ComponentTypes.GetComponentTypeFromModel(Model) ?? ComponentType ?? "Unknown";
        }

        foreach (var kvp in orderNumber.Properties)
        {
            ExtendedInfo[kvp.Key] = kvp.Value;
        }

        return this;
    }

    internal SiemensS7DeviceInfo ApplyRawInfo(DeviceIdentity componentIdentification)
    {
        Manufacturer = componentIdentification.GetManufacturer() ?? Manufacturer;
        DeviceName = componentIdentification.GetComponentName() ?? DeviceName;
        SerialNumber = componentIdentification.GetSerialNumber() ?? SerialNumber;
        Model = componentIdentification.GetPlcModel() ?? Model;
        ComponentType = ComponentTypes.GetComponentTypeFromModel(Model) ?? ComponentType ?? "Unknown";
        
        foreach (var kvp in componentIdentification.ExtendedInfo)
        {
            ExtendedInfo[kvp.Key] = kvp.Value;
        }

        return this;
    }

    internal SiemensS7DeviceInfo WithMacAddress(PhysicalAddress macAddress)
    {
        MacAddress = macAddress;

        return this;
    }

    internal SiemensS7DeviceInfo WithRackConfigs(List<RackConfig> rackConfigs)
    {
        RackConfigs = rackConfigs;

        return this;
    }
}
