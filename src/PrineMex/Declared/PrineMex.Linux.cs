// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Linux;

public partial class SMBiosField
{
    public dynamic MaxLength { get; set; }
    public string Value { get; set; }
}

public partial class SMBiosItem
{
    public global::System.Collections.Generic.List<dynamic> Values { get; set; }
}

public enum WMISoftwaretype { LinuxUnix }
