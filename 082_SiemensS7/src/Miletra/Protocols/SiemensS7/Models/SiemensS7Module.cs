/*
 * Module entry in a rack, created from a ModuleDraft with its index, width, route, part number and
 * model. The model also serves as the device name and drives the component type lookup.
 * InheritDeviceInfo later overlays the controller's info onto the module.
 */
using Miletra.Lookups.Siemens;
using Miletra.Protocols.OT.Common.Model;

namespace Miletra.Protocols.SiemensS7.Models;

public class SiemensS7Module : SiemensS7DeviceInfoBase
{
    private SiemensS7Module()
    {
    }
    
    internal static SiemensS7Module CreateFromSource(ModuleDraft component)
    {
        var module = new SiemensS7Module();
        module.SetModuleIndex(component.GetModuleIndex());
        module.SetWidth(component.GetWidth());
        module.SetRoute(component.GetRoute());
        module.DeviceName = component.GetModel();
        module.PartNumber = component.GetPartNumber();
        module.Model = component.GetModel();
        module.ComponentType = ComponentTypes.GetComponentTypeFromModel(component.GetModel());
        
        return module;
    }

    public ushort ModuleIndex { get; private set; } = 0;

    private void SetModuleIndex(ushort value) => ModuleIndex = value;
    
    public ushort Width { get; private set; } = 0;

    private void SetWidth(ushort value) => Width = value;
    
    public string Route { get; private set; } = string.Empty;

    private void SetRoute(string value) => Route = value;

    internal void InheritDeviceInfo(SiemensS7DeviceInfo info, string manufacturer)
    {
        DeviceName = info.Model ?? DeviceName;
        Model = info.Model ?? Model;
        PartNumber = info.PartNumber ?? PartNumber;
        // Firmware, serial number and MAC are copied unconditionally, so a null on the controller
        // clears the module's value.
        Firmware = info.Firmware;
        SerialNumber = info.SerialNumber;
        MacAddress = info.MacAddress;
        // Example: if info.Manufacturer is still the base default "Siemens AG", the passed
        // manufacturer is used; any other value is kept.
        Manufacturer = info.Manufacturer == "Siemens AG" ? manufacturer : info.Manufacturer;
        ComponentType = ComponentTypes.GetComponentTypeFromModel(info.Model) ?? ComponentType ?? "Unknown";

        foreach (var kvp in info.ExtendedInfo)
        {
            ExtendedInfo[kvp.Key] = kvp.Value;
        }
    }
}
