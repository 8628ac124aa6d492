/*
 * Represents one question entry: an encoded name followed by a 16-bit type and a 16-bit class. The
 * parsing constructor advances the shared index past all three parts so NbtstatMessage can read
 * the next entry. Serialize writes the parts back in the same order.
 */
using PrineMex.Utilities.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrineMex.Nbtstat
{
    public class NbtstatQuestion
    {
        NbtstatName mName;
        QuestionType mType;
        QuestionClass mClass;
        public NbtstatQuestion(byte[] bytes, ref int i)
        {
            mName = new NbtstatName(bytes, ref i);
            // Type and class are two bytes each, big-endian, read right after the name; e.g. 0x00
            // 0x21 gives NBSTAT (33).
            mType = (QuestionType)BigEndianBitConverter.ToShort(bytes, i);
            i += sizeof(short);

            mClass = (QuestionClass)BigEndianBitConverter.ToShort(bytes, i);
            i += sizeof(short);
        }

        public NbtstatQuestion(QuestionType type, string name)
        {
            mType = type;
            mName = new NbtstatName(name);
            // Questions built from a name string are always class IN (1).
            mClass = QuestionClass.IN;
        }

        public NbtstatName Name { get { return mName; } }
        public QuestionType Type { get { return mType; } }
        public QuestionClass Class { get { return mClass; } }

        public byte[] Serialize()
        {
            var result = new List<byte>();

            result.AddRange(Name.Serialize());

            result.AddRange(BigEndianBitConverter.GetBytes((short)Type));

            result.AddRange(BigEndianBitConverter.GetBytes((short)Class));

            return result.ToArray();
        }



        #region helper enums

        /// <summary>
        /// The parser casts any 16-bit value into these enums, whether or not it has a name here.
        /// </summary>
        public enum QuestionClass : short
        {
            IN = 1
        }

        public enum QuestionType : short
        {
            NB = 32,
            NBSTAT = 33
        }
        #endregion
    }
}
