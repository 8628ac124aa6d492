/*
 * The scan areas, one per kind of collected inventory data. Their values are implicit and
 * alphabetical, so adding a member can renumber the later ones.
 */
namespace Miletra.IT.Sensor.Unix.Enums;

public enum UnixSection
{
    Baseboard,
    Bios,
    Enclosure,
    FileInfo,
    GraphicsCard,
    Group,
    HardDisk,
    MemoryController,
    MemoryDevice,
    MemoryModule,
    NetworkDetection,
    OpticalDrive,
    PciCard,
    Processor,
    ProcessorCore,
    Software,
    SoundCard,
    System,
    User,
    UserLogon,
    Volume
}
