// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Linux;

public partial class SMBiosField
{
    public int MaxLength { get; set; }
    public string Value { get; set; }
}

public partial class SMBiosItem : global::System.Collections.Generic.Dictionary<string, SMBiosField>
{
}

public enum WMISoftwaretype { LinuxUnix }
