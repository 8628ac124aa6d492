/*
 * Reads and writes one 6-byte NetBIOS address entry. The entry is a flags byte holding the group
 * bit and the owner node type, then a second byte that is skipped, then a 4-byte IPv4 address. The
 * constructor reads at an offset the caller gives and does not advance a shared index, so callers
 * step through lists by Length. Serialize rebuilds the six bytes from the parsed properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace PrineMex.Nbtstat
{
    public class NbtstatAddress
    {
        /// <summary>
        /// Two flag bytes plus four IPv4 bytes makes 6, the stride used to walk packed address
        /// lists.
        /// </summary>
        public const int Length = sizeof(ushort) + 4; //sizeof(flags) + 4 (ip)

        bool mGroup;
        NbtstatResourceRecord.OwnerNodeType mONT;
        IPAddress mAddress;
        public NbtstatAddress(byte[] bytes, int i)
        {
            //                     1 1 1 1 1 1
            // 0 1 2 3 4 5 6 7 8 9 0 1 2 3 4 5
            //+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+
            //|G| ONT |             |         |
            //+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+

            byte bOWN = bytes[i];
            i++;
            //ignore second byte
            i++;

            // G is bit 7 (mask 128) and ONT sits in bits 6-5, so shifting right by 5 and masking
            // with 3 gives 0 to 3; e.g. 0xC0 yields group true and ONT 2 (M).
            mGroup = (bOWN & 128) != 0;
            mONT = (NbtstatResourceRecord.OwnerNodeType)((byte)((bOWN >> 5) & 3));

            byte[] addressBytes = new byte[4];
            for (int c = 0; c < 4; c++)
            {
                addressBytes[c] = bytes[i + c];
            }
            // Uses bytes i+2 to i+5 of the buffer; a buffer shorter than that throws
            // IndexOutOfRangeException.
            mAddress = new IPAddress(addressBytes);
        }

        public bool Group { get { return mGroup; } }
        public NbtstatResourceRecord.OwnerNodeType NodeType { get { return mONT; } }
        public IPAddress Address { get { return mAddress; } }

        public byte[] Serialize()
        {
            var result = new List<byte>();

            byte bOWN = 0;
            if (Group)
                bOWN |= 128;
            // Mirrors the constructor by putting the node type back into bits 6-5; the second byte
            // is always written as zero.
            bOWN |= (byte)(((byte)NodeType & 3) << 5);
            result.Add(bOWN);
            result.Add(0);
            result.AddRange(Address.GetAddressBytes());

            return result.ToArray();
        }
    }
}
