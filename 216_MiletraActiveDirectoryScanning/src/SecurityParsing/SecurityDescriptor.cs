/*
 * Models a Windows security descriptor and converts it between the self-relative binary layout and
 * SDDL text. The binary constructor reads a 20-byte header of flags and offsets and builds each
 * part from its offset. The string constructor matches the whole SDDL with a regex, then parses
 * each ACL section's flag letters and ACEs. The Dacl and Sacl setters keep the matching
 * ACL_PRESENT control bit in step, so ControlSecurityFlags must exist before either is assigned.
 */
using Miletra.ActiveDirectoryScanning.SecurityParsing.Ace;
using Miletra.ActiveDirectoryScanning.SecurityParsing.Acl;
using Miletra.Discovery.Common.Converters.ByteConverters;
using System.Text;
using System.Text.RegularExpressions;

namespace Miletra.ActiveDirectoryScanning.SecurityParsing;

public partial class SecurityDescriptor
{
    /// <summary>
    /// Groups: 1 owner, 2 group, 4 and 5 the letter and body of the first ACL, 7 and 8 those of an
    /// optional second. For O:BAG:SYD:(A;;GA;;;SY) the lazy owner stops at G: giving BA, the group
    /// is SY, and group 5 is (A;;GA;;;SY).
    /// </summary>
    private const string MatchSddl = @"^O:([\d\w-]+?)G:([\d\w-]+)((D|S):(?![SD]:)(.*?))((D|S):(?![SD]:)(.*))?$";

    /// <summary>
    /// An ACE is (type;flags;rights;object GUID;inherited object GUID;trustee). Flags, rights and
    /// both GUIDs may be empty, and the trustee is an S- SID or a one- or two-letter alias.
    /// </summary>
    private const string MatchAce = @"^\(([A-Z]{1,2});([A-Z]+)?;([A-Z]+)?;([A-Z0-9-]+)?;([A-Z0-9-]+)?;(S-[\d-]+|[A-Z]{1,2})\)$";

    public byte Revision { get; set; } = 1;
    public byte ResourceManagerControlFlags { get; set; }
    public ControlSecurityFlags? ControlSecurityFlags { get; set; }
    public Sid? Owner { get; set; }
    public Sid? Group { get; set; }
    public Dacl? Dacl
    {
        get => _dacl;
        set
        {
            _dacl = value;
            ToggleAclPresent(value is not null, value?.SddlChar ?? '\0');
        }
    }

    public Sacl? Sacl
    {
        get => _sacl;
        set
        {
            _sacl = value;
            ToggleAclPresent(value is not null, value?.SddlChar ?? '\0');
        }
    }

    private Dacl? _dacl;
    private Sacl? _sacl;

    /// <summary>
    /// Maps the SDDL ACL flag letters to a key suffix; prefixed with the ACL's letter, it names a
    /// bit in ControlSecurityFlags.KnownFlags.
    /// </summary>
    protected Dictionary<string, string> AclFlagMap = new ()
    {
        { "P", "ACL_PROTECTED" },
        { "AR", "ACL_AUTO_INHERIT_REQ" },
        { "AI", "ACL_AUTO_INHERIT" }
    };

    public SecurityDescriptor(byte[] descriptor)
    {
        DecodeFromBinary(descriptor);
    }

    public SecurityDescriptor(string sddl)
    {
        // The control flags are created before ParseSddl because assigning Dacl or Sacl during
        // parsing adds the present bit to this object. SELF_RELATIVE (0x8000) is set from the
        // start.
        ControlSecurityFlags = new ControlSecurityFlags(SecurityParsing.ControlSecurityFlags.KnownFlags["SELF_RELATIVE"]);
        ParseSddl(sddl);
    }

    public override string ToString() => ToSddl();

    public byte[] ToBinary(bool canonicalize = true)
    {
        int ownerOffset = 0, groupOffset = 0, saclOffset = 0, dacleOffset = 0;

        var ownerBytes = Owner?.ToBinary() ?? [];
        var groupBytes = Group?.ToBinary() ?? [];
        var saclBytes = Sacl?.ToBinary() ?? [];
        var daclBytes = Dacl?.ToBinary(canonicalize) ?? [];

        // Parts follow the header in owner, group, SACL, DACL order, and an empty part keeps
        // offset 0. With a 28-byte owner and a 12-byte group, the owner sits at 20, the group at
        // 48 and the next part at 60.
        var offset = 20; // Header is always 20 bytes

        if (ownerBytes.Length != 0)
        {
            ownerOffset = offset;
            offset += ownerBytes.Length;
        }

        if (groupBytes.Length != 0)
        {
            groupOffset = offset;
            offset += groupBytes.Length;
        }

        if (saclBytes.Length != 0)
        {
            saclOffset = offset;
            offset += saclBytes.Length;
        }

        if (daclBytes.Length != 0)
        {
            dacleOffset = offset;
        }

        // This looks insane, but it's just concatenating all the bytes together, I know there are better ways, but this works.
        return Array.Empty<byte>()
            .Append(Revision)
            .Append(ResourceManagerControlFlags)
            .Concat(BitConverter.GetBytes((ushort)ControlSecurityFlags.GetValue()))
            .Concat(BitConverter.GetBytes(ownerOffset))
            .Concat(BitConverter.GetBytes(groupOffset))
            .Concat(BitConverter.GetBytes(saclOffset))
            .Concat(BitConverter.GetBytes(dacleOffset))
            .Concat(ownerBytes)
            .Concat(groupBytes)
            .Concat(saclBytes)
            .Concat(daclBytes)
            .ToArray();
    }

    public string ToSddl(bool canonicalize = true)
    {
        var ownerPrefix = "O:";
        var ownerName = Owner?.GetShortName() ?? Owner?.ToString();
        var groupPrefix = "G:";
        var groupName = Group?.GetShortName() ?? Group?.ToString();

        var builder = new StringBuilder($"{ownerPrefix}{ownerName}{groupPrefix}{groupName}");

        // An ACL that is null or has no ACEs is left out entirely, flags included, and the DACL
        // section always comes before the SACL.
        if (Dacl is not null && Dacl.Aces.Count > 0)
        {
            builder.Append($"{Dacl.SddlChar}:{GetAclSddlFlags(Dacl)}");
            builder.Append(Dacl.ToSddl(canonicalize));
        }

        if (Sacl is not null && Sacl.Aces.Count > 0)
        {
            builder.Append($"{Sacl.SddlChar}:{GetAclSddlFlags(Sacl)}");
            builder.Append(Sacl.ToSddl());
        }

        return builder.ToString();
    }

    protected string GetAclSddlFlags(SecurityParsing.Acl.Acl acl)
    {
        var builder = new StringBuilder();
        foreach (var flag in AclFlagMap)
        {
            // For an ACL letter D the keys are DACL_PROTECTED, DACL_AUTO_INHERIT_REQ and
            // DACL_AUTO_INHERIT. With the first and last bits set, the result is PAI.
            var flagKey = $"{acl.SddlChar}{flag.Value}";
            if (ControlSecurityFlags.Has(SecurityParsing.ControlSecurityFlags.KnownFlags[flagKey]))
            {
                builder.Append(flag.Key);
            }
        }

        return builder.ToString();
    }

    protected void DecodeFromBinary(byte[] descriptor)
    {
        Span<byte> span = descriptor.AsSpan();

        Revision = span[0];
        ResourceManagerControlFlags = span[1];
        // Header layout: byte 0 is the revision, byte 1 the resource-manager flags, bytes 2-3 the
        // control flags, then four 4-byte offsets for owner, group, SACL and DACL.
        ControlSecurityFlags = new ControlSecurityFlags(ByteConverter.GetUShort(span.Slice(2, 2)));

        var ownerStart = (int)ByteConverter.GetUInt(span.Slice(4, 4));
        var groupStart = (int)ByteConverter.GetUInt(span.Slice(8, 4));
        var saclStart = (int)ByteConverter.GetUInt(span.Slice(12, 4));
        var dacleStart = (int)ByteConverter.GetUInt(span.Slice(16, 4));

        // An offset of 0 means the part is absent. Otherwise the rest of the buffer from that
        // offset goes to the part's constructor.
        if (ownerStart != 0)
        {
            Owner = new Sid(span.Slice(ownerStart).ToArray());
        }
        if (groupStart != 0)
        {
            Group = new Sid(span.Slice(groupStart).ToArray());
        }
        if (saclStart != 0)
        {
            Sacl = new Sacl(span.Slice(saclStart).ToArray());
        }
        if (dacleStart != 0)
        {
            Dacl = new Dacl(span.Slice(dacleStart).ToArray());
        }
    }

    /// <summary>
    /// Adds or clears the DACL_PRESENT or SACL_PRESENT bit named by the ACL letter and returns this
    /// for chaining.
    /// </summary>
    protected SecurityDescriptor ToggleAclPresent(bool present, char identifier)
    {
        if (present)
        {
            ControlSecurityFlags.Add(SecurityParsing.ControlSecurityFlags.KnownFlags[$"{identifier}ACL_PRESENT"]);
        }
        else
        {
            ControlSecurityFlags.Remove(SecurityParsing.ControlSecurityFlags.KnownFlags[$"{identifier}ACL_PRESENT"]);
        }
        return this;
    }

    private void ParseSddl(string sddl)
    {
        var sddlMatch = SdllRegex().Match(sddl);

        // The whole string must match, including at least one D: or S: section, otherwise
        // ArgumentException is thrown before any part is set.
        if (!sddlMatch.Success)
        {
            throw new ArgumentException($"The SDDL string is not valid.");
        }

        Owner = new Sid(sddlMatch.Groups[1].Value.ToUpper());
        Group = new Sid(sddlMatch.Groups[2].Value.ToUpper());

        // The pattern requires the first ACL section, so groups 4 and 5 hold it here; the second
        // section is parsed only when group 7 matched.
        ParseAcl(sddlMatch.Groups[4].Value.ToUpper(), sddlMatch.Groups[5].Value);

        if(sddlMatch.Groups[7].Success)
        {
            ParseAcl(sddlMatch.Groups[7].Value.ToUpper(), sddlMatch.Groups[8].Value);
        }
    }

    protected void ParseAcl(string aclTypePrefix, string aclString)
    {
        SecurityParsing.Acl.Acl acl = aclTypePrefix switch
        {
            "D" => new Dacl(),
            _ => new Sacl()
        };

        // Flag letters are read only when they come before the first ACE's opening parenthesis, so
        // in P(A;;GA;;;SY) the flags are P.
        var flags = AclRegex().Match(aclString);
        if (flags.Success)
        {
            ParseControlFlags(flags.Groups[1].Value, aclTypePrefix);
        }

        // Each parenthesised chunk is taken as one ACE and must match the full ACE pattern, or
        // ArgumentException names it.
        var aceMatches = AclSpecialCharacterRegex().Matches(aclString).Select(ace => ace.Value);
        foreach (var aceMatch in aceMatches)
        {
            if (!AceRegex().IsMatch(aceMatch))
            {
                throw new ArgumentException($"The ACE with value \"{aceMatch}\" is not valid.");
            }
            acl.AddAce(ParseAce(aceMatch));
        }

        if (acl is Dacl && Dacl is not null || acl is Sacl && Sacl is not null)
        {
            throw new ArgumentException($"The {aclTypePrefix}ACL cannot be set more than once in the SDDL string.");
        }

        if (acl is Dacl dacl)
        {
            Dacl = dacl;
        }
        else
        {
            Sacl = (Sacl)acl;
        }
    }

    protected static Ace.Ace ParseAce(string sddl)
    {
        var aceMatch = SddlRegex().Match(sddl);

        var type = new AceType(aceMatch.Groups[1].Value);
        // An empty flags field gives AceFlags with value 0 instead of parsing empty text. Empty or
        // unreadable GUID fields become null.
        var flags = string.IsNullOrEmpty(aceMatch.Groups[2].Value) ? new AceFlags(0) : new AceFlags(aceMatch.Groups[2].Value);
        var rights = new AceRights(aceMatch.Groups[3].Value);
        var objectTypeGuid = Guid.TryParse(aceMatch.Groups[4].Value, out var guid) ? guid : (Guid?)null;
        var inheritedObjectTypeGuid = Guid.TryParse(aceMatch.Groups[5].Value, out var guid2) ? guid2 : (Guid?)null;
        var sid = new Sid(aceMatch.Groups[6].Value.ToUpper());

        return new Ace.Ace { Type = type, Flags = flags, RightsMask = rights, ObjectType = objectTypeGuid, InheritedObjectType = inheritedObjectTypeGuid, Trustee = sid };
    }

    protected void ParseControlFlags(string ctrlFlags, string aclTypePrefix)
    {
        Dictionary<string, string> flagMap = new ()
        {
            { "P", $"{aclTypePrefix}ACL_PROTECTED" },
            { "AR", $"{aclTypePrefix}ACL_AUTO_INHERIT_REQ" },
            { "AI", $"{aclTypePrefix}ACL_AUTO_INHERIT" }
        };

        // The Where filter reads ctrlFlags as it shrinks, and each matched code is removed so
        // leftovers can be detected. PAI loses P, then AI, and ends empty, while PX leaves X and
        // throws.
        foreach (var flag in flagMap.Where(x => ctrlFlags.Contains(x.Key)))
        {
            ControlSecurityFlags.Add(SecurityParsing.ControlSecurityFlags.KnownFlags[flag.Value]);
            ctrlFlags = ctrlFlags.Replace(flag.Key, string.Empty);
        }

        if (!string.IsNullOrEmpty(ctrlFlags))
        {
            throw new ArgumentException($"The control flag(s) \"{ctrlFlags}\" passed to the {aclTypePrefix}ACL are not recognized.");
        }
    }

    [GeneratedRegex(MatchSddl, RegexOptions.IgnoreCase)]
    private static partial Regex SdllRegex();

    [GeneratedRegex(@"^([A-Za-z]+)\(", RegexOptions.IgnoreCase)]
    private static partial Regex AclRegex();

    [GeneratedRegex(@"\((.*?[^\)])\)", RegexOptions.IgnoreCase)]
    private static partial Regex AclSpecialCharacterRegex();

    [GeneratedRegex(MatchAce, RegexOptions.IgnoreCase)]
    private static partial Regex AceRegex();

    [GeneratedRegex(MatchAce, RegexOptions.IgnoreCase)]
    private static partial Regex SddlRegex();
}
