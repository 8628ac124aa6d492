// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Linux;

public partial class SMBiosField
{
    public int MaxLength { get; set; }
    public string Value { get; set; }
}

public partial class SMBiosItem : global::System.Collections.Generic.Dictionary<string, SMBiosField>
{
    // a field the section does not give is null (the BIOS save reads item["ReleaseDate"]?.Value)
    public new SMBiosField this[string key] { get => TryGetValue(key, out var field) ? field : null; set => base[key] = value; }
}

public enum WMISoftwaretype { LinuxUnix }
