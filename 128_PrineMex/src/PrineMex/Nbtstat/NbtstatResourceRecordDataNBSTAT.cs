/*
 * Parses and rebuilds the data of an NBSTAT resource record, laid out as a one-byte count of node
 * names, then that many 18-byte name entries, then a fixed 46-byte block of adapter statistics.
 * The constructor moves one running offset through the buffer and reads the multi-byte counters
 * with BigEndianBitConverter. Serialize writes the same fields back in the same order, so any
 * field added, removed or reordered must be changed in both places to keep them symmetric.
 */
using System;
using System.Collections.Generic;
using PrineMex.Utilities.Converters;

namespace PrineMex.Nbtstat
{
    public class NbtstatResourceRecordDataNbstat : NbtstatResourceRecordData
    {
        /// <summary>
        /// Byte width of one node-name entry. The parse loop advances by a literal 18, so the two
        /// values must agree.
        /// </summary>
        const int NodeNameLength = 18;
        /// <summary>
        /// Width of the statistics block: 6 unit-ID bytes, 2 single bytes, fifteen 16-bit counters
        /// and two 32-bit counters, so 6 + 2 + 30 + 8 = 46.
        /// </summary>
        const int StatisticsLength = 46;

        NbtstatNodeName[]? nodeNames;

        public byte[] UniqueUnitID;
        public byte Jumpers;
        public byte TestResult;
        public Int16 VersionNumber;
        public Int16 PeriodOfStatistics;
        public Int16 NumberOfCrcs;
        public Int16 NumberAlignmentErrors;
        public Int16 NumberOfCollisions;
        public Int16 NumberSendAborts;
        public Int32 NumberGoodSends;
        public Int32 NumberGoodReceives;
        public Int16 NumberRetransmits;
        public Int16 NumberNoResourceConditions;
        public Int16 NumberFreeCommandBlocks;
        public Int16 TotalNumberCommandBlocks;
        public Int16 MaxTotalNumberCommandBlocks;
        public Int16 NumberPendingSessions;
        public Int16 MaxNumberPendingSessions;
        public Int16 MaxTotalSessionsPossible;
        public Int16 SessionDataPacketSize;

        /// <summary>
        /// Reads from offset i in bytes. The len argument is not consulted, so the record's extent
        /// comes only from the leading count byte.
        /// </summary>
        public NbtstatResourceRecordDataNbstat(byte[] bytes, int i, Int16 len)
        {
            if (bytes == null)
                throw new ArgumentNullException(nameof(bytes));
            if (i < 0 || i >= bytes.Length)
                throw new ArgumentOutOfRangeException(nameof(i));

            var names = new List<NbtstatNodeName>();
            var numOfNameRecords = bytes[i];

            i++;
            // Checks that the whole record fits before any read, so the indexing below cannot run
            // off the buffer. Example: a count byte of 2 at index 0 needs bytes.Length - 1 >= 2 *
            // 18 + 46 = 82, which means a buffer of at least 83 bytes.
            if (bytes.Length - i < numOfNameRecords * NodeNameLength + StatisticsLength)
                throw new ArgumentException("NBSTAT record data extends past the end of the buffer.", nameof(bytes));
            // Each NbtstatNodeName is built at the current offset, and then the offset steps past
            // one 18-byte entry. After the loop, i points at the start of the statistics block.
            for (int x=0; x < numOfNameRecords; x++, i+=18)
                names.Add(new NbtstatNodeName(bytes, i));
            NodeNames = names.ToArray();

            // The unit ID is copied into its own 6-byte array instead of keeping a reference to
            // the input buffer.
            this.UniqueUnitID = new byte[6];
            Array.Copy(bytes, i, UniqueUnitID, 0, 6);
            i+=6;
            this.Jumpers = bytes[i]; i++;
            this.TestResult = bytes[i]; i++;
            // From here on, each counter is decoded by BigEndianBitConverter and the offset moves
            // by its width: 2 for Int16 and 4 for Int32. This order must match the order in
            // Serialize.
            this.VersionNumber = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.PeriodOfStatistics = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.NumberOfCrcs = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.NumberAlignmentErrors = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.NumberOfCollisions = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.NumberSendAborts = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.NumberGoodSends = BigEndianBitConverter.ToInt(bytes, i); i+=4;
            this.NumberGoodReceives = BigEndianBitConverter.ToInt(bytes, i); i+=4;
            this.NumberRetransmits = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.NumberNoResourceConditions = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.NumberFreeCommandBlocks = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.TotalNumberCommandBlocks = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.MaxTotalNumberCommandBlocks = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.NumberPendingSessions = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.MaxNumberPendingSessions = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.MaxTotalSessionsPossible = BigEndianBitConverter.ToShort(bytes, i); i+=2;
            this.SessionDataPacketSize = BigEndianBitConverter.ToShort(bytes, i); i+=2;
        }

        public NbtstatNodeName[] NodeNames
        {
            get { return nodeNames; }

            private set
            {
                nodeNames = value;
            }
        }

        public override byte[] Serialize()
        {
            List<byte> bytes = new List<byte>();

            // The count is written as a single byte, matching the single count byte that the
            // constructor reads.
            bytes.Add((byte) NodeNames.Length);
            foreach (var t in NodeNames)
                bytes.AddRange(t.Serialize());

            // Always emits exactly 6 bytes. A shorter UniqueUnitID is padded with zeros and bytes
            // past the sixth are dropped, which keeps the statistics block at its fixed offset.
            for (var i = 0; i < 6; i++)
            {
                if (i < UniqueUnitID.Length)
                    bytes.Add(UniqueUnitID[i]);
                else
                    bytes.Add(0);
            }

            bytes.Add(Jumpers);
            bytes.Add(TestResult);

            // Counters are appended in the constructor's read order, so a parsed record serializes
            // back to the same layout.
            bytes.AddRange(BigEndianBitConverter.GetBytes(VersionNumber));

            bytes.AddRange(BigEndianBitConverter.GetBytes(PeriodOfStatistics));
            bytes.AddRange(BigEndianBitConverter.GetBytes(NumberOfCrcs));
            bytes.AddRange(BigEndianBitConverter.GetBytes(NumberAlignmentErrors));
            bytes.AddRange(BigEndianBitConverter.GetBytes(NumberOfCollisions));
            bytes.AddRange(BigEndianBitConverter.GetBytes(NumberSendAborts));
            bytes.AddRange(BigEndianBitConverter.GetBytes(NumberGoodSends));
            bytes.AddRange(BigEndianBitConverter.GetBytes(NumberGoodReceives));
            bytes.AddRange(BigEndianBitConverter.GetBytes(NumberRetransmits));
            bytes.AddRange(BigEndianBitConverter.GetBytes(NumberNoResourceConditions));
            bytes.AddRange(BigEndianBitConverter.GetBytes(NumberFreeCommandBlocks));
            bytes.AddRange(BigEndianBitConverter.GetBytes(TotalNumberCommandBlocks));
            bytes.AddRange(BigEndianBitConverter.GetBytes(MaxTotalNumberCommandBlocks));
            bytes.AddRange(BigEndianBitConverter.GetBytes(NumberPendingSessions));
            bytes.AddRange(BigEndianBitConverter.GetBytes(MaxNumberPendingSessions));
            bytes.AddRange(BigEndianBitConverter.GetBytes(MaxTotalSessionsPossible));
            bytes.AddRange(BigEndianBitConverter.GetBytes(SessionDataPacketSize));

            return bytes.ToArray();
        }
    }
}
