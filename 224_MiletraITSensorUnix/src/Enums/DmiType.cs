/*
 * DMI structure kinds with implicit values that run from 0 for BIOS upward, one per member. This
 * order follows the SMBIOS structure type numbers, so (int)DmiType.Chassis is 3 and
 * (int)DmiType.ManagementControllerHostInterface is 42. Inserting or reordering members would
 * shift every later number.
 */
namespace Miletra.IT.Sensor.Unix.Enums;

public enum DmiType
{
    BIOS,
    System,
    Baseboard,
    Chassis,
    Processor,
    MemoryController,
    MemoryModule,
    Cache,
    PortConnector,
    SystemSlots,
    OnBoardDevices,
    OEMStrings,
    SystemConfigurationOptions,
    BIOSLanguage,
    GroupAssociations,
    SystemEventLog,
    PhysicalMemoryArray,
    MemoryDevice,
    X86bitMemoryError,
    MemoryArrayMappedAddress,
    MemoryDeviceMappedAddress,
    BuiltinPointingDevice,
    PortableBattery,
    SystemReset,
    HardwareSecurity,
    SystemPowerControls,
    VoltageProbe,
    CoolingDevice,
    TemperatureProbe,
    ElectricalCurrentProbe,
    OutofbandRemoteAccess,
    BootIntegrityServices,
    SystemBoot,
    X64bitMemoryError,
    ManagementDevice,
    ManagementDeviceComponent,
    ManagementDeviceThresholdData,
    MemoryChannel,
    IPMIDevice,
    PowerSupply,
    AdditionalInformation,
    OnboardDevicesExtendedInformation,
    ManagementControllerHostInterface
}
