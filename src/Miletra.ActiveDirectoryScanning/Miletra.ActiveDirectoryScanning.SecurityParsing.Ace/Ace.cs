// Missing product code (216's SecurityParsing.Ace), written from its callers in Acl, Dacl, SecurityDescriptor and
// ActiveDirectoryUserScanning: one access control entry (MS-DTYP 2.4.4) in binary and SDDL form.
using System.Buffers.Binary;

namespace Miletra.ActiveDirectoryScanning.SecurityParsing.Ace
{
    public class AceType
    {
        // MS-DTYP 2.4.4.1; names start with the kind of ACL that may hold them (Dacl: ACCESS, Sacl: SYSTEM).
        public static readonly IReadOnlyDictionary<string, byte> AceTypes = new Dictionary<string, byte>
        {
            { "ACCESS_ALLOWED", 0x00 }, { "ACCESS_DENIED", 0x01 }, { "SYSTEM_AUDIT", 0x02 }, { "SYSTEM_ALARM", 0x03 },
            { "ACCESS_ALLOWED_COMPOUND", 0x04 }, { "ACCESS_ALLOWED_OBJECT", 0x05 }, { "ACCESS_DENIED_OBJECT", 0x06 },
            { "SYSTEM_AUDIT_OBJECT", 0x07 }, { "SYSTEM_ALARM_OBJECT", 0x08 }, { "ACCESS_ALLOWED_CALLBACK", 0x09 },
            { "ACCESS_DENIED_CALLBACK", 0x0A }, { "ACCESS_ALLOWED_CALLBACK_OBJECT", 0x0B }, { "ACCESS_DENIED_CALLBACK_OBJECT", 0x0C },
            { "SYSTEM_AUDIT_CALLBACK", 0x0D }, { "SYSTEM_ALARM_CALLBACK", 0x0E }, { "SYSTEM_AUDIT_CALLBACK_OBJECT", 0x0F },
            { "SYSTEM_ALARM_CALLBACK_OBJECT", 0x10 }, { "SYSTEM_MANDATORY_LABEL", 0x11 }, { "SYSTEM_RESOURCE_ATTRIBUTE", 0x12 },
            { "SYSTEM_SCOPED_POLICY_ID", 0x13 },
        };

        public static readonly IReadOnlyDictionary<string, byte> ShortNames = new Dictionary<string, byte>
        {
            { "A", 0x00 }, { "D", 0x01 }, { "AU", 0x02 }, { "AL", 0x03 }, { "OA", 0x05 }, { "OD", 0x06 }, { "OU", 0x07 },
            { "OL", 0x08 }, { "XA", 0x09 }, { "XD", 0x0A }, { "ZA", 0x0B }, { "XU", 0x0D }, { "ML", 0x11 }, { "RA", 0x12 }, { "SP", 0x13 },
        };

        public AceType(byte value) => Value = value;

        public AceType(string shortName)
        {
            if (!ShortNames.TryGetValue(shortName.ToUpper(), out var value))
                throw new ArgumentException($"The ACE type \"{shortName}\" is not valid. Valid types are: {string.Join(", ", ShortNames.Keys)}");
            Value = value;
        }

        public byte Value { get; }

        public string? ShortName => ShortNames.FirstOrDefault(x => x.Value == Value).Key;

        public override string ToString() => ShortName ?? $"0x{Value:X2}";
    }

    public class AceFlags : SddlFlags
    {
        public static readonly IReadOnlyDictionary<string, uint> KnownFlags = new Dictionary<string, uint>
        {
            { "OBJECT_INHERIT", 0x01 }, { "CONTAINER_INHERIT", 0x02 }, { "NO_PROPAGATE_INHERIT", 0x04 },
            { "INHERIT_ONLY", 0x08 }, { "INHERITED", 0x10 }, { "SUCCESSFUL_ACCESS", 0x40 }, { "FAILED_ACCESS", 0x80 },
        };

        public AceFlags(uint flags) : base(flags) { }

        public AceFlags(string sddl) : base(sddl) { }

        public override IReadOnlyDictionary<string, uint> ShortNames => new Dictionary<string, uint>
        {
            { "OI", 0x01 }, { "CI", 0x02 }, { "NP", 0x04 }, { "IO", 0x08 }, { "ID", 0x10 }, { "SA", 0x40 }, { "FA", 0x80 },
        };
    }

    public class AceRights : SddlFlags
    {
        public AceRights(uint flags) : base(flags) { }

        public AceRights(string sddl) : base(sddl ?? string.Empty) { }

        // MS-DTYP 2.4.4.1 / SDDL ace_rights: generic, standard and directory-service rights.
        public override IReadOnlyDictionary<string, uint> ShortNames => new Dictionary<string, uint>
        {
            { "GA", 0x10000000 }, { "GX", 0x20000000 }, { "GW", 0x40000000 }, { "GR", 0x80000000 },
            { "SD", 0x00010000 }, { "RC", 0x00020000 }, { "WD", 0x00040000 }, { "WO", 0x00080000 },
            { "CC", 0x00000001 }, { "DC", 0x00000002 }, { "LC", 0x00000004 }, { "SW", 0x00000008 },
            { "RP", 0x00000010 }, { "WP", 0x00000020 }, { "DT", 0x00000040 }, { "LO", 0x00000080 }, { "CR", 0x00000100 },
        };
    }

    public class Ace
    {
        // Control access rights (rightsGuid of the extended-rights objects).
        public static readonly IReadOnlyDictionary<string, string> ExtendedRights = new Dictionary<string, string>
        {
            { "CHANGE_PASSWORD", "ab721a53-1e2f-11d0-9819-00aa0040529b" },
            { "RESET_PASSWORD", "00299570-246d-11d0-a768-00aa006e0529" },
        };

        private const uint ObjectTypePresent = 0x1;
        private const uint InheritedObjectTypePresent = 0x2;

        public Ace() { }

        /// <summary>Decodes one binary ACE: header, access mask, the object GUIDs of an object ACE, then the trustee SID.</summary>
        public Ace(byte[] ace)
        {
            if (ace.Length < 8)
                throw new ArgumentException("The ACE is shorter than its header and access mask.");
            Type = new AceType(ace[0]);
            Flags = new AceFlags(ace[1]);
            RightsMask = new AceRights(BinaryPrimitives.ReadUInt32LittleEndian(ace.AsSpan(4, 4)));
            var index = 8;
            if (IsObjectAce())
            {
                var objectFlags = BinaryPrimitives.ReadUInt32LittleEndian(ace.AsSpan(index, 4));
                index += 4;
                if ((objectFlags & ObjectTypePresent) != 0)
                {
                    ObjectType = new Guid(ace.AsSpan(index, 16));
                    index += 16;
                }
                if ((objectFlags & InheritedObjectTypePresent) != 0)
                {
                    InheritedObjectType = new Guid(ace.AsSpan(index, 16));
                    index += 16;
                }
            }
            var sidLength = 8 + 4 * ace[index + 1];
            Trustee = new Sid(ace[index..(index + sidLength)]);
        }

        public AceType? Type { get; set; }
        public AceFlags Flags { get; set; } = new(0);
        public AceRights RightsMask { get; set; } = new(0);
        public Guid? ObjectType { get; set; }
        public Guid? InheritedObjectType { get; set; }
        public Sid Trustee { get; set; }

        public bool IsObjectAce() => Type is not null && AceType.AceTypes.Any(x => x.Value == Type.Value && x.Key.EndsWith("_OBJECT"));

        public bool IsDenyAce() => Type is not null && AceType.AceTypes.Any(x => x.Value == Type.Value && x.Key.StartsWith("ACCESS_DENIED"));

        public byte[] ToBinary()
        {
            List<byte> body = [.. BitConverter.GetBytes(RightsMask.GetValue())];
            if (IsObjectAce())
            {
                var objectFlags = (ObjectType.HasValue ? ObjectTypePresent : 0) | (InheritedObjectType.HasValue ? InheritedObjectTypePresent : 0);
                body.AddRange(BitConverter.GetBytes(objectFlags));
                if (ObjectType.HasValue) body.AddRange(ObjectType.Value.ToByteArray());
                if (InheritedObjectType.HasValue) body.AddRange(InheritedObjectType.Value.ToByteArray());
            }
            body.AddRange(Trustee.ToBinary());
            return [Type!.Value, (byte)Flags.GetValue(), .. BitConverter.GetBytes((ushort)(4 + body.Count)), .. body];
        }

        /// <summary>The SDDL form: "(type;flags;rights;object guid;inherited object guid;trustee)".</summary>
        public override string ToString() =>
            $"({Type};{Flags};{RightsMask};{ObjectType};{InheritedObjectType};{Trustee?.GetShortName() ?? Trustee?.ToString()})";

        public override bool Equals(object? obj) => obj is Ace other && ToBinary().AsSpan().SequenceEqual(other.ToBinary());

        public override int GetHashCode() => ToString().GetHashCode();
    }
}

namespace Miletra.ActiveDirectoryScanning.SecurityParsing.Ace.Objects { internal static class NamespaceAnchor; }
namespace Miletra.ActiveDirectoryScanning.SecurityParsing.Ace.Permissions { internal static class NamespaceAnchor; }
