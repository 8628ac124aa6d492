/*
 * Holds an access control list as header fields plus an ordered list of ACEs, and converts it to
 * and from the binary layout of an 8-byte header followed by the ACEs. Subclasses supply the SDDL
 * letter and the ACE type prefix they accept. Every ACE added through AddAce, by a caller or while
 * decoding, first goes through ValidateAce against that prefix. An ACE equal to one already listed
 * is skipped. Decoding runs inside the constructor, so an instance is populated once it is built.
 * ToBinary rebuilds the header from the current list and does not reuse any decoded size.
 */
using Miletra.ActiveDirectoryScanning.SecurityParsing.Ace;
using Miletra.Discovery.Common.Converters.ByteConverters;
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;

namespace Miletra.ActiveDirectoryScanning.SecurityParsing.Acl
{
    public abstract class Acl
    {
        // https://learn.microsoft.com/en-us/windows/win32/secauthz/security-descriptor-definition-language
        public static readonly IReadOnlyDictionary<string, byte> Revisions = new Dictionary<string, byte>()
        {
            { "GENERIC", 0x02 },
            { "DS", 0x04 },
        };

        private byte _revision;

        // ACL Header
        public abstract char SddlChar { get; }
        /// <summary>
        /// Rejects any byte not among the Revisions values, so decoding bytes with an unlisted
        /// revision byte throws ArgumentException out of DecodeBinary.
        /// </summary>
        public byte Revision { 
            get { return _revision; }
            set {
                if (!Revisions.Values.Contains(value))
                {
                    throw new ArgumentException($@"The value ""{value}"" is not a recognized revision number. Allowed revisions are: {string.Join(", ", Revisions.Values)}");
                }
                _revision = value;
            } 
        }
        /// <summary>
        /// Sbz1 and Sbz2 only carry header bytes 1 and 6-7 through a decode and re-encode; nothing
        /// here checks their values.
        /// </summary>
        public byte Sbz1 { get; set; }
        public ushort Sbz2 { get; set; }

        // ACL Body
        /// <summary>
        /// The access control entries ordered in a list in the same order as they were decoded from the ACL.
        /// Note: If you have added Aces not decoded from an existing ACL, Aces will not be in canonical order as specified by the MS-DTYP and RFC4511 specifications. Use Canonicalize() to restore the ACL to a canonical state.
        /// </summary>
        public List<Ace.Ace> Aces { get; set; } = [];


        /// <summary>
        /// The DS revision is set first so an instance built from null or empty bytes still has a
        /// valid revision; decoded bytes then overwrite it.
        /// </summary>
        protected Acl(byte[] acl = null)
        {
            Revision = Revisions["DS"];

            if (acl != null && acl.Length > 0)
            {
                DecodeBinary(acl);
            }
        }

        // ACL
        public void AddAce(params Ace.Ace[] aces)
        {
            // Validation happens per ACE inside the loop, so if a later ACE throws, the earlier
            // ACEs from the same call stay added.
            foreach (var ace in aces)
            {
                ValidateAce(ace);

                if (!HasAce(ace))
                {
                    Aces.Add(ace);
                }
            }
        }

        public void RemoveAce(params Ace.Ace[] aces)
        {
            foreach (var ace in aces)
            {
                if (HasAce(ace))
                {
                    Aces.Remove(ace);
                }
            }
        }

        public bool HasAce(params Ace.Ace[] aces)
        {
            var hasAce = false;

            foreach (var ace in aces)
            {
                hasAce = Aces.Contains(ace);
            }

            return hasAce;
        }

        public byte[] ToBinary()
        {
            var binaryAces = Aces.Select(x => x.ToBinary()).ToList();

            var aceSize = binaryAces.Sum(x => x.Length);

            // Header layout: revision, Sbz1, total size as ushort (8 header bytes plus all ACE
            // bytes), ACE count as ushort, then Sbz2. For example, ACEs of 20 and 36 bytes give
            // size 64 and count 2.
            byte[] aclBinary = [Revision, Sbz1];

            aclBinary = [.. aclBinary.Concat(BitConverter.GetBytes((ushort)(8 + aceSize)))];
            aclBinary = [.. aclBinary.Concat(BitConverter.GetBytes((ushort)Aces.Count))];
            aclBinary = [.. aclBinary.Concat(BitConverter.GetBytes(Sbz2))];

            foreach (var ace in binaryAces)
            {
                aclBinary = [.. aclBinary.Concat(ace)];
            }

            return aclBinary;
        }

        public string ToSddl()
        {
            // Concatenates each ACE's ToString with no separator; neither the SddlChar prefix nor
            // any ACL-level flags are included.
            return string.Join("", Aces);
        }

        public override string ToString()
        {
            return ToSddl();
        }


        protected void ValidateAce(Ace.Ace ace)
        {
            // Finds the AceTypes key whose value matches the ACE's type and requires it to start
            // with the subclass prefix, for example ACCESS for a Dacl and SYSTEM for a Sacl.
            if (AceType.AceTypes.FirstOrDefault(x => x.Value == ace.Type?.Value).Key.StartsWith(GetAllowedAceType()) == false)
            {
                throw new ArgumentException($@"The Ace type with short name ""{ace.Type?.ShortName}"" is not allowed in a {SddlChar}acl.");
            }
        }


        protected void DecodeBinary(byte[] acl)
        {
            var aclBytes = (new Span<byte>(acl));

            if (aclBytes.Length < 8)
            {
                throw new ArgumentException("The ACL header was not found when decoding the ACL.");
            }

            // The size field at offsets 2-3 is never read; every bounds check below is made
            // against the whole array.
            Revision = aclBytes[0];
            Sbz1 = aclBytes[1];
            Sbz2 = ByteConverter.GetUShort(aclBytes.Slice(6, 2), Endianness.Little);
            int aceIndex = 8;
            var aceCount = ByteConverter.GetUShort(aclBytes.Slice(4, 2), Endianness.Little);

            for (int i = 0; i < aceCount; i++)
            {
                // Each ACE begins with a 4-byte header whose total ACE size sits at offset 2,
                // little-endian.
                if (aceIndex + 4 > aclBytes.Length)
                {
                    throw new ArgumentException("The ACE header was not found when decoding the ACL.");
                }

                var aceSize = ByteConverter.GetUShort(aclBytes.Slice(aceIndex + 2, 2), Endianness.Little);

                // A size under 4 is rejected because a size of 0 would leave aceIndex in place on
                // the next pass. Example: a first ACE at offset 8 with size 20 moves the next read
                // to offset 28.
                if (aceSize < 4 || aceIndex + aceSize > aclBytes.Length)
                {
                    throw new ArgumentException($@"The ACE size ""{aceSize}"" does not fit within the ACL when decoding the ACL.");
                }
                var ace = new Ace.Ace(aclBytes.Slice(aceIndex, aceSize).ToArray());
                // Going through AddAce applies type validation and drops duplicates, so Aces can
                // end up shorter than the count in the header.
                AddAce(ace);

                aceIndex += aceSize;
            }
        }


        /// <summary>
        /// Supplies the prefix that ValidateAce compares AceTypes keys against.
        /// </summary>
        protected abstract string GetAllowedAceType();
    }
}
