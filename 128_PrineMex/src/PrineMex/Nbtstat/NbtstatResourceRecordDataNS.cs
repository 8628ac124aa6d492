/*
 * Decodes NS record data as two consecutive names, the second read where the first ended, and
 * writes both back in that order.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities.Converters;

namespace PrineMex.Nbtstat
{
    public class NbtstatResourceRecordDataNS : NbtstatResourceRecordData
    {
        NbtstatName mNsdName;
        NbtstatName mRrName;

        public NbtstatResourceRecordDataNS(byte[] bytes, int i, short len)
        {
            // The ref i here is this constructor's own parameter, so the caller's position does
            // not move; NbtstatResourceRecord skips the data by its length instead.
            NSDName(new NbtstatName(bytes, ref i));
            RRName(new NbtstatName(bytes, ref i));
        }

        public NbtstatName NsdName { get { return mNsdName; } }
        private void NSDName(NbtstatName name) { mNsdName = name; }

        public NbtstatName RrName { get { return mRrName; } }
        private void RRName(NbtstatName name) { mRrName = name; }

        public override byte[] Serialize()
        {
            var result = new List<byte>();

            result.AddRange(NsdName.Serialize());
            result.AddRange(RrName.Serialize());

            return result.ToArray();
        }
    }
}
