/*
 * Base for decoded record data; each subclass supplies Serialize.
 */
using PrineMex.Utilities.Converters;

namespace PrineMex.Nbtstat
{
    public abstract class NbtstatResourceRecordData
    {

        public abstract byte[] Serialize();

    }
}
