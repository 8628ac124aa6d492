/*
 * Decodes NB record data as a packed list of 6-byte NbtstatAddress entries.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities.Converters;

namespace PrineMex.Nbtstat
{
    public class NbtstatResourceRecordDataNB : NbtstatResourceRecordData
    {
        NbtstatAddress[] mAddressList;

        public NbtstatResourceRecordDataNB(byte[] bytes, int i, short len)
        {
            // Integer division by 6: e.g. len 12 gives two entries, and any trailing partial entry
            // is ignored.
            mAddressList = new NbtstatAddress[len / NbtstatAddress.Length];
            for (int j = 0; j < AddressList.Length; j++)
            {
                // Entry j starts at i + 6*j because NbtstatAddress does not advance a shared
                // index.
                AddressList[j] = new NbtstatAddress(bytes, i + j * NbtstatAddress.Length);
            }

        }

        public NbtstatAddress[] AddressList { get { return mAddressList; } }

        public override byte[] Serialize()
        {
            var result = new List<byte>();

            result.Add((byte)(AddressList.Length * NbtstatAddress.Length));

            foreach (var addr in AddressList)
            {
                result.AddRange(addr.Serialize());
            }

            return result.ToArray();
        }
    }
}
