/*
 * Holds a NetBIOS name as dot-separated labels and converts it to and from its wire form. The
 * first label uses half-ASCII encoding: each byte is split into two nibbles, each written as 'A'
 * plus the nibble, after padding to 16 characters. Later labels are written as plain
 * length-prefixed strings, and a zero byte ends the name. The byte constructor advances the
 * caller's index past the name and follows 0xC0 pointer bytes to read a label stored elsewhere in
 * the buffer.
 */
using PrineMex.Utilities.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Nbtstat
{
    public class NbtstatName
    {
        string[] mLabels;
        public NbtstatName(string name)
        {
            // A null name throws here; an empty string gives one empty label, which Serialize
            // still pads and encodes.
            mLabels = name.Split('.');
        }

        public NbtstatName(string[] labels)
        {
            mLabels = labels;
        }

        public NbtstatName(byte[] bytes, ref int i)
        {
            bool first = true;
            List<string> labels = new List<string>();

            while (true)
            {
                // Each length byte either ends the name (0), marks a pointer (top two bits set),
                // or gives the size of a label that follows inline.
                byte len = bytes[i];
                i++;
                if (len == 0)
                {
                    break;
                }
                if ((len & 0xc0) == 0xc0)
                {
                    //compressed or offset
                    int offset = (len & 0x3f) << 8;
                    // A pointer is 14 bits: the low six bits of the length byte are the high part
                    // and the next byte is the low part. E.g. 0xC0 0x0C points to offset 12, just
                    // past the header.
                    offset += bytes[i];
                    i++;
                    // A pointer consumes only its two bytes at i; the label text is read at the
                    // target offset instead.
                    string compressedLabel = ParseLabel(bytes, offset, len , first);
                    labels.Add(compressedLabel);
                }
                else
                {
                    string normalLabel = ParseLabel(bytes, i, len, first);
                    labels.Add(normalLabel);
                    // An inline label moves i past its raw bytes; e.g. an encoded 32-character
                    // first label advances i by 32.
                    i += len;
                }
                // Only the first label of a name is half-ASCII decoded; later labels are read as
                // plain strings.
                first = false;
            }

            mLabels = labels.ToArray();
        }

        public string Name
        {
            get
            {
                // Padding decoded from the first label stays in the string, which is why
                // NbtstatProbe replaces '\0' before trimming.
                return string.Join(".", mLabels);
            }
        }

        static string ParseLabel(byte[] bytes, int i, int len, bool first)
        {

            if (!first)
                return BigEndianBitConverter.StringFromBytes(bytes, i, len);

            // Two encoded characters make one byte, so len 32 gives 16 bytes; an odd len drops its
            // last character.
            var nameBytes = new byte[len / 2];

            for (int j = 0; j < nameBytes.Length; j++)
            {
                var n = 2 * j + i;
                // Each pair maps back as (first - 'A') * 16 + (second - 'A'); e.g. 'C','K' gives
                // 2*16 + 10 = 0x2A, the '*' character.
                nameBytes[j] = (byte)(((bytes[n] - 65) << 4) + ((bytes[n + 1] - 65)));
            }

            return BigEndianBitConverter.StringFromBytes(nameBytes);

        }


        public byte[] Serialize()
        {
            // With no labels, the name is only the terminating zero byte.
            if (mLabels.Length == 0)
            {
                return new byte[] { 0 };
            }

            var result = new List<byte>();

            SerializeLabel(mLabels[0], result);

            for (int i = 1; i < mLabels.Length; i++)
            {
                // Later labels get a one-byte length prefix, so a label over 255 bytes would wrap
                // in the cast.
                var bytes = BigEndianBitConverter.BytesFromString(mLabels[i]);

                result.Add((byte)(bytes.Length));
                result.AddRange(bytes);
            }

            result.Add(0);

            return result.ToArray();
        }

        static void SerializeLabel(string l, List<byte> result)
        {
            byte buf1;
            byte buf2;

            var label = l;

            // Labels shorter than 16 characters are padded with '\0'; longer labels are left as
            // they are.
            for (int j = label.Length; j < 16; j++)
            {
                label += '\0';
            }

            var bytes = BigEndianBitConverter.BytesFromString(label);

            // The prefix is twice the byte count because each byte becomes two characters; 16
            // bytes give 32.
            result.Add((byte)(bytes.Length * 2));

            foreach (byte b in bytes)
            {
                // Splits the byte into high and low nibbles and adds 65 to each; e.g. '*' (0x2A)
                // becomes 'C' (2+65) and 'K' (10+65).
                buf1 = (byte)(b & 0xf0);
                buf2 = (byte)(b & 0x0f);
                buf1 = (byte)(buf1 >> 4);
                buf1 = (byte)(buf1 + 65);
                buf2 = (byte)(buf2 + 65);
                result.Add(buf1);
                result.Add(buf2);
            }
        }
    }
}
