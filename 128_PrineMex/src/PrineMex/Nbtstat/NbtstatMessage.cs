/*
 * Models a NetBIOS name service packet: a 12-byte header (transaction ID, two flag bytes, four
 * big-endian section counts), then the question and resource-record sections. Parsing walks one
 * index i through the buffer and passes it by ref to NbtstatQuestion and NbtstatResourceRecord, so
 * each one consumes its own variable-length bytes in turn. Serialize writes the header and then
 * each section in that same order. CreateNodeStatusRequest builds the single-question node status
 * query that NbtstatProbe sends.
 */
using PrineMex.Utilities.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrineMex.Nbtstat
{
    public class NbtstatMessage
    {

        #region private members

        /// <summary>
        /// Pairs a reply with its request; CreateNodeStatusRequest fills it from two random bytes.
        /// </summary>
        short mTransactionID;

        OperationType mOperationCode;

        bool mResponse;
        bool mBroadcast;
        bool mRecursionAvailable;
        bool mRecursionDesired;

        bool mTruncation;
        bool mAuthoritativeAnswer;

        /// <summary>
        /// Only the low 3 bits are kept, both when parsing and in Serialize, so the value is 0 to
        /// 7.
        /// </summary>
        byte mResultCodes;

        NbtstatQuestion[] mQuestionsEntries;
        NbtstatResourceRecord[] mAnswerResourceRecords;
        NbtstatResourceRecord[] mAuthorityResourceRecords;
        NbtstatResourceRecord[] mAdditonalResourceRecords;
        #endregion

        public NbtstatMessage(byte[] bytes)
        {
            int i = 0;

            // Header layout is ID at bytes 0-1, flags at 2-3, then four 16-bit counts at 4, 6, 8
            // and 10, so the first question starts at offset 12.
            mTransactionID = BigEndianBitConverter.ToShort(bytes, i);
            i += sizeof(short);

            byte flagsByte1 = bytes[i];
            i++;
            byte flagsByte2 = bytes[i];
            i++;
            mResponse = (flagsByte1 & 128) != 0;
            // The opcode sits in bits 6-3 of the first flag byte: mask 120 (0111 1000), then shift
            // by 3. E.g. 0x85 gives response true, opcode 0, AA true and RD true.
            mOperationCode = (OperationType)((byte)((flagsByte1 & 120) >> 3));
            mAuthoritativeAnswer = (flagsByte1 & 4) != 0;
            mTruncation = (flagsByte1 & 2) != 0;
            mRecursionDesired = (flagsByte1 & 1) != 0;

            mRecursionAvailable = (flagsByte2 & 128) != 0;
            // In the second flag byte, 128 is RA, 16 is B and mask 7 is the result code; bits 6, 5
            // and 3 are ignored.
            mBroadcast = (flagsByte2 & 16) != 0;
            mResultCodes = (byte)(flagsByte2 & 7);

            // Counts are assembled by hand, high byte shifted by 8 plus low byte; e.g. 0x00 0x01
            // gives 1. This first count sizes the question array.
            ushort modifiedResultsCount = (ushort)((bytes[i] << 8) + bytes[i + 1]);
            i += 2;
            ushort answerResourceRecordsCount = (ushort)((bytes[i] << 8) + bytes[i + 1]);
            i += 2;
            ushort authorityResourceRecordsCount = (ushort)((bytes[i] << 8) + bytes[i + 1]);
            i += 2;
            ushort additionalResourceRecordsCount = (ushort)((bytes[i] << 8) + bytes[i + 1]);

            i += 2;
            mQuestionsEntries = new NbtstatQuestion[modifiedResultsCount];
            for (int c = 0; c < modifiedResultsCount; c++)
            {
                // Each question moves i past its name, type and class, so the next entry starts
                // where the last one ended.
                QuestionsEntries[c] = new NbtstatQuestion(bytes, ref i);
            }

            mAnswerResourceRecords = new NbtstatResourceRecord[answerResourceRecordsCount];
            for (int c = 0; c < answerResourceRecordsCount; c++)
            {
                // Each record moves i past its name, its fixed fields and rdLength bytes of data.
                AnswerResourceRecords[c] = new NbtstatResourceRecord(bytes, ref i);
            }

            // These two sections are not read from the buffer; their arrays only take their
            // lengths from the header counts, and their entries stay null.
            mAuthorityResourceRecords = new NbtstatResourceRecord[authorityResourceRecordsCount];
            mAdditonalResourceRecords = new NbtstatResourceRecord[additionalResourceRecordsCount];
        }

        /// <summary>
        /// Stores the array references as given, without copying; Serialize reads Length on all
        /// four, so none may be null.
        /// </summary>
        public NbtstatMessage(short transactionID, bool response, OperationType operationCode, bool authoritativeAnswer, bool truncation, bool recursionDesired, bool recursionAvailable, bool broadcast, byte resultCodes, NbtstatQuestion[] questionsEntries, NbtstatResourceRecord[] answerResourceRecords, NbtstatResourceRecord[] authorityResourceRecords, NbtstatResourceRecord[] additionalResourceRecords)
        {
            mTransactionID = transactionID;
            mResponse = response;
            mOperationCode = operationCode;
            mAuthoritativeAnswer = authoritativeAnswer;
            mTruncation = truncation;
            mRecursionDesired = recursionDesired;
            mRecursionAvailable = recursionAvailable;
            mBroadcast = broadcast;
            mResultCodes = resultCodes;
            mQuestionsEntries = questionsEntries;
            mAnswerResourceRecords = answerResourceRecords;
            mAuthorityResourceRecords = authorityResourceRecords;
            mAdditonalResourceRecords = additionalResourceRecords;
        }

        public short TransactionID { get { return mTransactionID; } }
        public OperationType OperationCode { get { return mOperationCode; } }
        public bool Response { get { return mResponse; } }
        public bool Broadcast { get { return mBroadcast; } }
        public bool RecursionAvailable { get { return mRecursionAvailable; } }
        public bool RecursionDesired { get { return mRecursionDesired; } }
        public bool Truncation { get { return mTruncation; } }
        public bool AuthoritativeAnswer { get { return mAuthoritativeAnswer; } }
        /// <summary>
        /// ResultCodes is the only settable property, so a message's result code can be changed
        /// before Serialize.
        /// </summary>
        public byte ResultCodes { get { return mResultCodes; } set { mResultCodes = value; } }

        public NbtstatQuestion[] QuestionsEntries { get { return mQuestionsEntries; } }
        public NbtstatResourceRecord[] AnswerResourceRecords { get { return mAnswerResourceRecords; } }
        public NbtstatResourceRecord[] AuthorityResourceRecords { get { return mAuthorityResourceRecords; } }
        public NbtstatResourceRecord[] AdditionalResourceRecords { get { return mAdditonalResourceRecords; } }

        /// <summary>
        /// Writes in the order the parsing constructor reads: ID, two flag bytes, four counts, then
        /// questions, answers, authority and additional records.
        /// </summary>
        public byte[] Serialize()
        {
            List<byte> result = new List<byte>();
            result.AddRange(BigEndianBitConverter.GetBytes(TransactionID));

            byte flagsByte1 = 0;
            // The opcode is shifted into bits 6-3 and masked with 120, so only its low 4 bits
            // survive; e.g. Refresh (8) becomes 0x40.
            flagsByte1 |= (byte)((((byte)OperationCode) << 3) & 120);
            if (Response)
                flagsByte1 |= 128;
            if (AuthoritativeAnswer)
                flagsByte1 |= 4;
            if (Truncation)
                flagsByte1 |= 2;
            if (RecursionDesired)
                flagsByte1 |= 1;

            byte flagsByte2 = 0;
            flagsByte2 |= (byte)(ResultCodes & 7);
            if (RecursionAvailable)
                flagsByte2 |= 128;
            if (Broadcast)
                flagsByte2 |= 16;

            result.Add(flagsByte1);
            result.Add(flagsByte2);

            ushort count;
            // Each count is cast to ushort and written high byte first; an array with more than
            // 65535 entries would wrap.
            count = (ushort)QuestionsEntries.Length;
            result.Add((byte)(count >> 8));
            result.Add((byte)count);
            count = (ushort)AnswerResourceRecords.Length;
            result.Add((byte)(count >> 8));
            result.Add((byte)count);
            count = (ushort)AuthorityResourceRecords.Length;
            result.Add((byte)(count >> 8));
            result.Add((byte)count);
            count = (ushort)AdditionalResourceRecords.Length;
            result.Add((byte)(count >> 8));
            result.Add((byte)count);

            foreach (NbtstatQuestion qu in QuestionsEntries)
            {
                result.AddRange(qu.Serialize());
            }
            foreach (NbtstatResourceRecord an in AnswerResourceRecords)
            {
                result.AddRange(an.Serialize());
            }
            foreach (NbtstatResourceRecord au in AuthorityResourceRecords)
            {
                result.AddRange(au.Serialize());
            }
            foreach (NbtstatResourceRecord ad in AdditionalResourceRecords)
            {
                result.AddRange(ad.Serialize());
            }

            return result.ToArray();
        }

        /// <summary>
        /// Wraps the name in a single NBSTAT question with every flag false and result code 0. The
        /// three record sections are empty, so the header counts come out as 1, 0, 0, 0.
        /// </summary>
        public static NbtstatMessage CreateNodeStatusRequest(string name)
        {
            Random r = new Random();
            byte[] idBytes = new byte[2];
            // A new Random on each call supplies two bytes, which are read big-endian as the
            // transaction ID.
            r.NextBytes(idBytes);

            return new NbtstatMessage(
                BigEndianBitConverter.ToShort(idBytes, 0)
            ,
                false,
                OperationType.Query,
                false,
                false,
                false,
                false,
                false,
                0,
                new NbtstatQuestion[]{
                    new NbtstatQuestion(NbtstatQuestion.QuestionType.NBSTAT,name)
                },
                new NbtstatResourceRecord[0],
                new NbtstatResourceRecord[0],
                new NbtstatResourceRecord[0]
            );

        }

        /// <summary>
        /// Values are the 4-bit opcode field; parsing casts any value from 0 to 15, so codes
        /// without a name here are kept as plain numbers.
        /// </summary>
        public enum OperationType : byte
        {
            Query = 0,
            Registration = 5,
            Release = 6,
            WACK = 7,
            Refresh = 8,
        }

    }
}
