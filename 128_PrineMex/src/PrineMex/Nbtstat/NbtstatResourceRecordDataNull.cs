/*
 * Keeps a resource record's data as an opaque byte array: the constructor copies len bytes from
 * offset i, and Serialize returns that same array unchanged.
 */
using System;

namespace PrineMex.Nbtstat
{
    public class NbtstatResourceRecordDataNull : NbtstatResourceRecordData
    {
        readonly byte[] data;

        public NbtstatResourceRecordDataNull(byte[] bytes, int i, Int16 len)
        {
            if (len < 0)
                throw new ArgumentOutOfRangeException(nameof(len));
            // A len of zero skips the buffer checks, so a null buffer gives an empty Data array
            // instead of an exception.
            if (len > 0)
            {
                if (bytes == null)
                    throw new ArgumentNullException(nameof(bytes));
                if (i < 0 || i > bytes.Length - len)
                    throw new ArgumentOutOfRangeException(nameof(len));
            }

            this.data = new byte[len];
            for (var x = 0; x < len; x++)
                Data[x] = bytes[i + x];
        }

        public byte[] Data
        {
            get
            {
                return data;
            }
        }

        public override byte[] Serialize()
        {
            return Data;
        }
    }
}
