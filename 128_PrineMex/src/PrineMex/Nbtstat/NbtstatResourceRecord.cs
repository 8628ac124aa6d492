/*
 * Parses and writes one resource record: name, type, class, 32-bit TTL, a 16-bit data length, then
 * that many data bytes. The type selects which data class decodes the data. Each data class gets
 * the start offset and length by value, and the constructor then moves i past the data itself.
 * OwnerNodeType is defined here and is also used by the address and node-name parsers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrineMex.Utilities.Converters;

namespace PrineMex.Nbtstat
{
    public class NbtstatResourceRecord
    {
        NbtstatName mName;
        ResourceRecordType mType;
        ResourceRecordClass mClass;
        int mTTL;
        NbtstatResourceRecordData mData;

        public NbtstatResourceRecord(byte[] bytes, ref int i)
        {

            mName = new NbtstatName(bytes, ref i);
            mType = (ResourceRecordType)BigEndianBitConverter.ToShort(bytes, i);
            i += sizeof(short);
            mClass = (ResourceRecordClass)BigEndianBitConverter.ToShort(bytes, i);
            i += sizeof(short);
            mTTL = BigEndianBitConverter.ToInt(bytes, i);
            i += sizeof(int);
            // rdLength is a signed 16-bit value and marks how many bytes follow as record data.
            short rdLength = BigEndianBitConverter.ToShort(bytes, i);
            i += sizeof(short);

            // Type A and any type without a case leave mData null.
            switch (Type)
            {
                case ResourceRecordType.NS:
                    mData = new NbtstatResourceRecordDataNS(bytes, i, rdLength);
                    break;
                case ResourceRecordType.Null:
                    mData = new NbtstatResourceRecordDataNull(bytes, i, rdLength);
                    break;
                case ResourceRecordType.NB:
                    mData = new NbtstatResourceRecordDataNB(bytes, i, rdLength);
                    break;
                case ResourceRecordType.NBSTAT:
                    // NBSTAT is the node status data that NbtstatProbe reads.
                    mData = new NbtstatResourceRecordDataNbstat(bytes, i, rdLength);
                    break;
                case ResourceRecordType.A:
                    break;
            }

            // Skipping by the declared length keeps the next record aligned, whatever the data
            // class read or left unread.
            i += rdLength;
        }

        public NbtstatName Name { get { return mName; } }
        public ResourceRecordType Type { get { return mType; } }
        public ResourceRecordClass Class { get { return mClass; } }
        public int TTL { get { return mTTL; } }
        public NbtstatResourceRecordData Data { get { return mData; } }

        public byte[] Serialize()
        {
            var result = new List<byte>();
            result.AddRange(Name.Serialize());
            result.AddRange(BigEndianBitConverter.GetBytes((short)Type));
            result.AddRange(BigEndianBitConverter.GetBytes((short)Class));
            result.AddRange(BigEndianBitConverter.GetBytes(TTL));
            // The length written is taken from the newly serialized data, not from the parsed
            // rdLength.
            var data = Data.Serialize();
            result.AddRange(BigEndianBitConverter.GetBytes((short)data.Length));
            result.AddRange(data);

            return result.ToArray();
        }

        #region helper enums

        public enum ResourceRecordClass : short
        {
            IN = 0x01
        }

        public enum ResourceRecordType : short
        {
            //A RECORD - A host record 'A' is used when you wish to map a domain name or subdomain to the IP
            A = 1,
            //NS RECORD - name servers used for hostname lookups
            NS = 2,
            Null = 10,
            NB = 0x20,
            NBSTAT = 0x21
        }

        /// <summary>
        /// Two-bit owner node type taken from bits 6-5; value 3 has no name here.
        /// </summary>
        public enum OwnerNodeType : byte
        {
            B = 0x00,
            P = 0x01,
            M = 0x02
        }

        #endregion
    }
}
