// Missing product code (sensor side of Miletra.Discovery.Model.Scan), written from its callers in 224 and 216:
// the sections a scan fills, the scanner types, what to scan, per-section data and the credentials of a remote scan.
using System.Text;
using Google.Protobuf;

namespace Miletra.Discovery.Model.Scan;

/// <summary>
/// One section of a device scan. Other versions of the providers name the same section differently;
/// those names are aliases with the same value.
/// </summary>
public enum ScannableSection
{
    Unknown = 0,
    AssetBasicInfo = 1, BasicInfo = AssetBasicInfo,
    OperatingSystem = 2, OS = OperatingSystem,
    ComputerSystem = 3, System = ComputerSystem, Asset = ComputerSystem,
    HardDisks = 4, HardDisk = HardDisks, Harddisks = HardDisks, SectionHardDiskStatus = HardDisks,
    PhysicalHardDisks = 5, PhysicalDisks = PhysicalHardDisks, HardDiskParition = PhysicalHardDisks,
    Network = 6, NetworkDetection = Network,
    Software = 7,
    Bios = 8, ssBiosList = Bios,
    BaseBoard = 9, Baseboard = BaseBoard,
    SystemEnclosure = 10, Enclosure = SystemEnclosure, Enclosures = SystemEnclosure, ssSystemEnclosures = SystemEnclosure,
    MemoryController = 11, SectionMemoryControllerInfo = MemoryController,
    MemoryDevices = 12, SectionMemoryDevicesInfo = MemoryDevices, MEMDEVICES = MemoryDevices,
    MemoryModules = 13, Memory = MemoryModules, MEMORYMODULES = MemoryModules,
    Processors = 14, OtherDevices = Processors, Unix_Processor = Processors,
    PhysicalProcessors = 15, Processor = PhysicalProcessors, ProcessorInfo = PhysicalProcessors, Host_Processors = PhysicalProcessors,
    PCICards = 16, PciCards = PCICards,
    GraphicCards = 17, GraphicsCards = GraphicCards,
    SoundCards = 18, SOUNDCARD = SoundCards, AUDIOOUTPUTCARD = SoundCards,
    OpticalDrives = 19, OpticalDriveEntries = OpticalDrives,
    Volumes = 20, VOLUMES = Volumes,
    VolumeGroups = 21,
    FileInfos = 22, Files = FileInfos, ssFiles = FileInfos,
    Users = 23,
    Groups = 24, Group = Groups,
    UserLogons = 25, UserLogon = UserLogons,
    OpenPorts = 26,
    ActiveDirectory = 27
}

public enum ScannerType
{
    Unknown = 0,
    Unix = 1,
    UnixShell = 2,
    ActiveDirectory = 3,
    ICMPPing = 4
}

public enum ScannableProtocols
{
    Unknown = 0,
    Unix = 1,
    Ldap = 2
}

/// <summary>The sections a scan should fill; none listed means all.</summary>
public class SectionsToScan
{
    public SectionsToScan(IEnumerable<ScannableSection> sections = null) => Sections = sections?.ToHashSet() ?? [];

    public static SectionsToScan All => new();

    public HashSet<ScannableSection> Sections { get; }

    public int Count => Sections.Count;
}

/// <summary>Bytes of a section's protobuf message.</summary>
public class ScanSectionData
{
    public byte[] Bytes { get; private set; }

    public void SetBytes(IMessage message) => Bytes = message?.ToByteArray();

    public T GetMessage<T>() where T : IMessage<T>, new() =>
        Bytes is null ? default : new MessageParser<T>(() => new T()).ParseFrom(Bytes);
}

public class ScanSectionMetadata
{
    public bool IsSuccess { get; set; }
    public List<string> Errors { get; } = [];
    public TimeSpan Duration { get; set; }

    public void AddError(string error) => Errors.Add(error);
}

/// <summary>One section of a device scan: its data and how it went.</summary>
public class ScanSectionInfo
{
    public ScanSectionInfo(ScannerType scannerType, ScannableSection section)
    {
        ScannerType = scannerType;
        Section = section;
    }

    public ScannerType ScannerType { get; }
    public ScannableSection Section { get; }
    public ScanSectionData Data { get; } = new();
    public ScanSectionMetadata Metadata { get; } = new();
}

public enum ProtocolName
{
    Unknown = 0,
    SSH = 1,
    LDAP = 2
}

public class ITConnectionInfo
{
    public ProtocolName Protocol { get; set; }
    public int? Port { get; set; }
}

public class OptionsToScanRemote
{
    public List<ScanCredential> ScanCredentials { get; set; } = [];
    public List<ITConnectionInfo> ITConnectionInfos { get; set; } = [];
}

public enum ScanCredentialType
{
    Unknown = 0,
    Unix = 1,
    Windows = 2,
    ActiveDirectory = 3
}

[Flags]
public enum ScanCredentialTypes
{
    None = 0,
    Password = 1,
    Rsakey = 2,
    LapsAdministrator = 4,
    BasicAuthentication = 8
}

public enum ScanCredentialPropertyTypes
{
    Username,
    Password,
    SshKey,
    CertificatePassphrase,
    Domain,
    LocalAdministratorUsername,
    DomainDns
}

/// <summary>Which credential a scan tried and whether it was the one used.</summary>
public record ScanCredentialSource(Guid CredentialId, string Name, bool Used);

/// <summary>
/// A stored scan credential: its properties are kept encrypted with the sensor's RSA key (see
/// <see cref="Miletra.Discovery.Common.Security.ICredentialSecurityOptions"/>).
/// </summary>
public class ScanCredential
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Name { get; set; }
    public ScanCredentialType Type { get; set; }
    public ScanCredentialTypes CredentialTypes { get; set; }
    public Miletra.Discovery.Model.CredentialVault.CredentialVaultServiceType SourceType { get; set; }

    /// <summary>Values a sensor made itself (e.g. a LAPS password it read), not sealed for a key.</summary>
    public Dictionary<ScanCredentialPropertyTypes, string> PlainProperties { get; set; } = [];

    /// <summary>Property values, each sealed for the sensor's RSA key (see Encrypt) and base64 encoded.</summary>
    public Dictionary<ScanCredentialPropertyTypes, string> Properties { get; set; } = [];

    public ScanCredentialSource GetScanCredentialSource(bool used) => new(Id, Name, used);

    /// <summary>Decrypts the asked properties present; a property that can't be decrypted is left out.</summary>
    public List<Miletra.Discovery.Model.CredentialVault.CredentialProperty> TryGetDecryptedPropertyValues(System.Security.Cryptography.RSA rsaKey, params ScanCredentialPropertyTypes[] types)
    {
        var values = new List<Miletra.Discovery.Model.CredentialVault.CredentialProperty>();
        foreach (var type in types)
        {
            if (PlainProperties.TryGetValue(type, out var plain))
                values.Add(new(type, plain));
            if (!Properties.TryGetValue(type, out var encrypted) || string.IsNullOrEmpty(encrypted))
                continue;
            try
            {
                values.Add(new(type, Decrypt(rsaKey, Convert.FromBase64String(encrypted))));
            }
            catch (Exception e) when (e is FormatException or ArgumentException or System.Security.Cryptography.CryptographicException)
            {
            }
        }
        return values;
    }

    /// <summary>Encrypts <paramref name="value"/> with the public half of <paramref name="rsaKey"/> and stores it.</summary>
    public ScanCredential SetProperty(System.Security.Cryptography.RSA rsaKey, ScanCredentialPropertyTypes type, string value)
    {
        Properties[type] = Convert.ToBase64String(Encrypt(rsaKey, value));
        return this;
    }

    // A value (an SSH key can be longer than RSA can encrypt) is sealed with a fresh AES-256-GCM key, and that key with
    // RSA-OAEP: [RSA-encrypted key][12-byte nonce][16-byte tag][cipher text].
    private static byte[] Encrypt(System.Security.Cryptography.RSA rsaKey, string value)
    {
        var key = System.Security.Cryptography.RandomNumberGenerator.GetBytes(32);
        var nonce = System.Security.Cryptography.RandomNumberGenerator.GetBytes(12);
        var plain = Encoding.UTF8.GetBytes(value);
        var cipher = new byte[plain.Length];
        var tag = new byte[16];
        using (var aes = new System.Security.Cryptography.AesGcm(key, 16))
            aes.Encrypt(nonce, plain, cipher, tag);
        return [.. rsaKey.Encrypt(key, System.Security.Cryptography.RSAEncryptionPadding.OaepSHA256), .. nonce, .. tag, .. cipher];
    }

    private static string Decrypt(System.Security.Cryptography.RSA rsaKey, byte[] sealedValue)
    {
        var keyLength = rsaKey.KeySize / 8;
        var key = rsaKey.Decrypt(sealedValue[..keyLength], System.Security.Cryptography.RSAEncryptionPadding.OaepSHA256);
        var nonce = sealedValue[keyLength..(keyLength + 12)];
        var tag = sealedValue[(keyLength + 12)..(keyLength + 28)];
        var cipher = sealedValue[(keyLength + 28)..];
        var plain = new byte[cipher.Length];
        using (var aes = new System.Security.Cryptography.AesGcm(key, 16))
            aes.Decrypt(nonce, cipher, tag, plain);
        return Encoding.UTF8.GetString(plain);
    }

    public static string GetProperty(IEnumerable<Miletra.Discovery.Model.CredentialVault.CredentialProperty> values, ScanCredentialPropertyTypes type) =>
        values.FirstOrDefault(p => p.Type == type)?.Value;
}

public class ScanCredentialBuilder
{
    private readonly ScanCredential _credential = new();

    public ScanCredentialBuilder SetType(ScanCredentialTypes types) { _credential.CredentialTypes = types; return this; }
    public ScanCredentialBuilder SetName(string name) { _credential.Name = name; return this; }
    public ScanCredentialBuilder AddProperty(ScanCredentialPropertyTypes type, string value) { _credential.PlainProperties[type] = value; return this; }
    public ScanCredentialBuilder SetSourceType(Miletra.Discovery.Model.CredentialVault.CredentialVaultServiceType sourceType) { _credential.SourceType = sourceType; return this; }
    public ScanCredential Build() => _credential;
}
