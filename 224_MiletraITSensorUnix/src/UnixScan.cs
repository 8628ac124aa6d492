/*
 * Holds the results of a shell-based Unix device scan. Each inventory section is exposed as a
 * typed property that reads and writes the section store in DeviceScan through GetSectionData,
 * GetSingle and SetSectionData, always keyed by ScannerType.UnixShell. List-valued properties copy
 * the assigned entries into a fresh container message and store that, so an assignment replaces
 * the whole section rather than adding to it. The data source, network credentials, SSH shell,
 * distribution info and basic info are kept as ordinary members beside the sections. IsScanSuccess
 * judges the scan by a fixed set of mandatory sections.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.Json.Serialization;
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.Discovery.Sensor.SSH;
using Miletra.IT.Model.Scan;

namespace Miletra.IT.Sensor.Unix;

public class UnixScan : DeviceScan
{
    /// <summary>
    /// Set only by the constructor and read back through DataSource.
    /// </summary>
    private readonly IDataSource _dataSource;
    /// <summary>
    /// Defaults to CredentialCache.DefaultCredentials, the credentials of the process's security
    /// context, until NetworkCredential is assigned.
    /// </summary>
    private ICredentials _networkCredential = CredentialCache.DefaultCredentials;

    public UnixScan(IDataSource dataSource)
    {
        _dataSource = dataSource;
    }

    /// <summary>
    /// This is an expression-bodied property, so every access builds a new set of these five
    /// sections and no caller can change a shared instance.
    /// </summary>
    private static HashSet<ScannableSection> MandatorySections => new()
    {
        ScannableSection.AssetBasicInfo,
        ScannableSection.OperatingSystem,
        ScannableSection.HardDisks,
        ScannableSection.Network,
        ScannableSection.Software,
    };

    [JsonIgnore]
    public ICredentials NetworkCredential
    {
        get => _networkCredential;
        set => _networkCredential = value;
    }

    [JsonIgnore]
    public IDataSource? DataSource => _dataSource;

    /// <summary>
    /// This is the only property in the class without JsonIgnore, so System.Text.Json serialization
    /// of a scan includes it.
    /// </summary>
    public SshShell? SshShell { get; set; }

    [JsonIgnore]
    public UnixDistributionInfo DistributionInfo { get; set; }

    /// <summary>
    /// Initialised at construction so it is never null by default; unlike the properties below, it
    /// is a plain auto-property and is not kept in the section store.
    /// </summary>
    [JsonIgnore]
    public BasicInfo BasicInfo { get; set; } = new();

    [JsonIgnore]
    public ComputerSystem? System
    {
        // The getter returns whatever ComputerSystem object is stored for the UnixShell scanner.
        // The setter's null-forgiving operator only silences the compiler, so a null assignment is
        // passed on to SetSectionData as it is.
        get => GetSectionData<ComputerSystem>(ScannerType.UnixShell, ScannableSection.ComputerSystem);
        set => SetSectionData(value!, ScannerType.UnixShell, ScannableSection.ComputerSystem);
    }

    [JsonIgnore]
    public IList<PciCardEntry>? GraphicsCards
    {
        // The getter unwraps the stored container's Entries, and the null-conditional yields null
        // when no GraphicCards section has been stored.
        get => GetSectionData<GraphicsCards>(ScannerType.UnixShell, ScannableSection.GraphicCards)?.Entries;
        set
        {
            // A new container is built on each assignment, so assigning a list of two cards after
            // an earlier list of three leaves two entries stored, not five.
            var grCards = new GraphicsCards();
            // AddRange copies the elements into the container, so later changes to the caller's
            // list do not reach the stored section.
            grCards.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.GraphicCards, grCards);
        }
    }

    [JsonIgnore]
    public IList<PciCardEntry>? PciCards
    {
        get => GetSectionData<PciCards>(ScannerType.UnixShell, ScannableSection.PCICards)?.Entries;

        set
        {
            var pci = new PciCards();
            pci.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.PCICards, pci);
        }
    }

    [JsonIgnore]
    public IList<PciCardEntry>? SoundCards
    {
        get => GetSectionData<SoundCards>(ScannerType.UnixShell, ScannableSection.SoundCards)?.Entries;
        set
        {
            var sndCards = new SoundCards();
            sndCards.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.SoundCards, sndCards);
        }
    }

    [JsonIgnore]
    public Network? NetworkDetection
    {
        // Network is one of the mandatory sections, so what this setter stores is among the
        // sections IsScanSuccess checks.
        get => GetSectionData<Network>(ScannerType.UnixShell, ScannableSection.Network);
        set => SetSectionData(value!, ScannerType.UnixShell, ScannableSection.Network);
    }

    [JsonIgnore]
    public IList<HardDiskEntry>? HardDisks
    {
        // HardDisks is a mandatory section, and an assignment here replaces the whole section that
        // IsScanSuccess checks.
        get => GetSectionData<HardDisks>(ScannerType.UnixShell, ScannableSection.HardDisks)?.Entries;
        set
        {
            var disks = new HardDisks();
            disks.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.HardDisks, disks);
        }
    }

    [JsonIgnore]
    public IList<PhysicalHardDiskEntry>? PhysicalHardDisks
    {
        // Kept as a separate PhysicalHardDisks section, apart from the HardDisks section above,
        // and it is not among the mandatory sections.
        get => GetSectionData<PhysicalHardDisks>(ScannerType.UnixShell, ScannableSection.PhysicalHardDisks)?.Entries;
        set
        {
            var disks = new PhysicalHardDisks();
            disks.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.PhysicalHardDisks, disks);
        }
    }

    [JsonIgnore]
    public IList<OpticalDriveEntry>? OpticalDrives
    {
        get => GetSectionData<OpticalDrives>(ScannerType.UnixShell, ScannableSection.OpticalDrives)?.Entries;

        set
        {
            var opt = new OpticalDrives();
            opt.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.OpticalDrives, opt);
        }
    }

    [JsonIgnore]
    public IList<VolumeEntry>? Volumes
    {
        get => GetSectionData<Volumes>(ScannerType.UnixShell, ScannableSection.Volumes)?.Entries;

        set
        {
            var vols = new Volumes();
            vols.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.Volumes, vols);
        }
    }

    [JsonIgnore]
    public IList<VolumeGroupEntry>? VolumeGroups
    {
        get => GetSectionData<VolumeGroups>(ScannerType.UnixShell, ScannableSection.VolumeGroups)?.Entries;

        set
        {
            var grps = new VolumeGroups();
            grps.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.VolumeGroups, grps);
        }
    }

    [JsonIgnore]
    public IList<SoftwareEntry>? Software
    {
        // Software is a mandatory section, and an assignment replaces the whole package list with
        // the new entries.
        get => GetSectionData<Software>(ScannerType.UnixShell, ScannableSection.Software)?.Entries;

        set
        {
            var soft = new Software();
            soft.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.Software, soft);
        }
    }

    [JsonIgnore]
    public Bios? Bios
    {
        // Unlike System and NetworkDetection, this single-object section is read through
        // GetSingle. The setter passes value without the null-forgiving operator.
        get => GetSingle<Bios>(ScannerType.UnixShell, ScannableSection.Bios);
        set => SetSectionData(value, ScannerType.UnixShell, ScannableSection.Bios);
    }

    [JsonIgnore]
    public Baseboard? Baseboard
    {
        // Like Bios, this section is read with GetSingle and written with the value-first
        // SetSectionData overload.
        get => GetSingle<Baseboard>(ScannerType.UnixShell, ScannableSection.BaseBoard);
        set => SetSectionData(value, ScannerType.UnixShell, ScannableSection.BaseBoard);
    }

    [JsonIgnore]
    public SystemEnclosure? Enclosure
    {
        get => GetSingle<SystemEnclosure>(ScannerType.UnixShell, ScannableSection.SystemEnclosure);
        set => SetSectionData(value, ScannerType.UnixShell, ScannableSection.SystemEnclosure);
    }

    [JsonIgnore]
    public MemoryController? MemoryController
    {
        // The same GetSingle and SetSectionData pairing as Bios, keyed by the MemoryController
        // section.
        get => GetSingle<MemoryController>(ScannerType.UnixShell, ScannableSection.MemoryController);
        set => SetSectionData(value, ScannerType.UnixShell, ScannableSection.MemoryController);
    }

    [JsonIgnore]
    public IList<MemoryDeviceEntry>? MemoryDevices
    {
        get => GetSectionData<MemoryDevices>(ScannerType.UnixShell, ScannableSection.MemoryDevices)?.Entries;

        set
        {
            var dev = new MemoryDevices();
            dev.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.MemoryDevices, dev);
        }
    }

    [JsonIgnore]
    public IList<MemoryModuleEntry>? MemoryModules
    {
        // The container type is written fully qualified, and the setter below builds the same Unix
        // proto type, so reads and writes use one section type.
        get => GetSectionData<Miletra.Discovery.Model.Proto.Sensor.Unix.MemoryModules>(ScannerType.UnixShell, ScannableSection.MemoryModules)?.Entries;

        set
        {
            var mod = new Miletra.Discovery.Model.Proto.Sensor.Unix.MemoryModules();
            mod.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.MemoryModules, mod);
        }
    }

    [JsonIgnore]
    public IList<PhysicalProcessorEntry>? PhysicalProcessors
    {
        // Physical processors and Processors are stored as two separate sections, each replaced
        // only by its own setter.
        get => GetSectionData<PhysicalProcessors>(ScannerType.UnixShell, ScannableSection.PhysicalProcessors)?.Entries;

        set
        {
            var proc = new PhysicalProcessors();
            proc.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.PhysicalProcessors, proc);
        }
    }

    [JsonIgnore]
    public IList<ProcessorEntry>? Processors
    {
        get => GetSectionData<Processors>(ScannerType.UnixShell, ScannableSection.Processors)?.Entries;

        set
        {
            var proc = new Processors();
            proc.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.Processors, proc);
        }
    }

    [JsonIgnore]
    public IList<FileInfoEntry>? FileInfos
    {
        get => GetSectionData<FileInfos>(ScannerType.UnixShell, ScannableSection.FileInfos)?.Entries;

        set
        {
            var fInfo = new FileInfos();
            fInfo.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.FileInfos, fInfo);
        }
    }

    [JsonIgnore]
    public IList<UserEntry>? Users
    {
        get => GetSectionData<Users>(ScannerType.UnixShell, ScannableSection.Users)?.Entries;
        set
        {
            var users = new Users();
            users.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.Users, users);
        }
    }

    [JsonIgnore]
    public IList<GroupEntry>? Groups
    {
        get => GetSectionData<Groups>(ScannerType.UnixShell, ScannableSection.Groups)?.Entries;
        set
        {
            var grps = new Groups();
            grps.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.Groups, grps);
        }
    }

    [JsonIgnore]
    public IList<UserLogonEntry>? UserLogons
    {
        get => GetSectionData<UserLogons>(ScannerType.UnixShell, ScannableSection.UserLogons)?.Entries;

        set
        {
            var logons = new UserLogons();
            logons.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.UserLogons, logons);
        }
    }

    [JsonIgnore]
    public IList<Miletra.Discovery.Model.Proto.Sensor.Common.OpenPort>? OpenPorts
    {
        get => GetSectionData<OpenPorts>(ScannerType.UnixShell, ScannableSection.OpenPorts)?.Entries;

        set
        {
            var opnPorts = new OpenPorts();
            opnPorts.Entries.AddRange(value!);
            SetSectionData(ScannerType.UnixShell, ScannableSection.OpenPorts, opnPorts);
        }
    }

    /// <summary>
    /// Success is decided by the base IsScanSuccessful over the five mandatory sections, and each
    /// call receives its own new set.
    /// </summary>
    public override bool IsScanSuccess() => IsScanSuccessful(MandatorySections);
}
