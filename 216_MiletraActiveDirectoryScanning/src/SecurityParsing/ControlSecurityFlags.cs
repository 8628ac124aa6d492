/*
 * Holds the control bits of a security descriptor in the shared SecurityFlags bitmask, starting at
 * zero unless a value is given. It offers two name tables for the same bit values: two-letter SDDL
 * codes through ShortNames and descriptive names in KnownFlags. SecurityDescriptor looks bits up
 * in KnownFlags with keys it builds, such as DACL_PRESENT.
 */
namespace Miletra.ActiveDirectoryScanning.SecurityParsing;

public class ControlSecurityFlags : SecurityFlags
{
    public ControlSecurityFlags(uint flags = 0) : base(flags) { }

    /// <summary>
    /// Every read of this property builds a new dictionary.
    /// </summary>
    public override IReadOnlyDictionary<string, uint> ShortNames => new Dictionary<string, uint>
    {
        { "SR", 0x8000 }, // SE_SELF_RELATIVE
        { "RM", 0x4002 }, // RM_CONTROL_VALID
        { "PS", 0x2000 }, // SE_SACL_PROTECTED
        { "PD", 0x1000 }, // SE_DACL_PROTECTED
        { "SI", 0x0800 }, // SE_SACL_AUTO_INHERITED
        { "DI", 0x0400 }, // SE_DACL_AUTO_INHERITED
        { "SC", 0x0200 }, // SE_SACL_AUTO_INHERIT_REQ
        { "DC", 0x0100 }, // SE_DACL_AUTO_INHERIT_REQ
        { "DT", 0x0080 }, // SE_DACL_TRUSTED
        { "SS", 0x0040 }, // SE_SERVER_SECURITY
        { "SD", 0x0020 }, // SE_SACL_DEFAULTED
        { "SP", 0x0010 }, // SE_SACL_PRESENT
        { "DD", 0x0008 }, // SE_DACL_DEFAULTED
        { "DP", 0x0004 }, // SE_DACL_PRESENT
        { "GD", 0x0002 }, // SE_GROUP_DEFAULTED
        { "OD", 0x0001 }  // SE_OWNER_DEFAULTED
    };

    /// <summary>
    /// Keys are the SE_ names without their prefix. SecurityDescriptor forms several of them by
    /// joining the ACL letter D or S with a suffix such as ACL_PRESENT, so renaming an entry breaks
    /// those lookups.
    /// </summary>
    public static readonly IReadOnlyDictionary<string, uint> KnownFlags = new Dictionary<string, uint>
    {
        { "SELF_RELATIVE", 0x8000 },
        { "RM_CONTROL_VALID", 0x4002 },
        { "SACL_PROTECTED", 0x2000 },
        { "DACL_PROTECTED", 0x1000 },
        { "SACL_AUTO_INHERIT", 0x0800 },
        { "DACL_AUTO_INHERIT", 0x0400 },
        { "SACL_AUTO_INHERIT_REQ", 0x0200 },
        { "DACL_AUTO_INHERIT_REQ", 0x0100 },
        { "DACL_TRUSTED", 0x0080 },
        { "SERVER_SECURITY", 0x0040 },
        { "SACL_DEFAULTED", 0x0020 },
        { "SACL_PRESENT", 0x0010 },
        { "DACL_DEFAULTED", 0x0008 },
        { "DACL_PRESENT", 0x0004 },
        { "GROUP_DEFAULTED", 0x0002 },
        { "OWNER_DEFAULTED", 0x0001 }
    };
}
