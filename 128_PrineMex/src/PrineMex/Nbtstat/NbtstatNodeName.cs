/*
 * Parses one node-name entry from a node status reply: a 15-byte name, a one-byte suffix and a
 * flags field. The constructor reads at an offset the caller gives and does not report how far it
 * moved. A caller walking a list must therefore step 18 bytes per entry (15 + 1 + 2). The enums
 * list known suffix values to compare with NetbiosSuffix, and Serialize rebuilds the flag bits the
 * constructor reads.
 */
using PrineMex.Utilities.Converters;
using System;
using System.Collections.Generic;

namespace PrineMex.Nbtstat
{
    public class NbtstatNodeName
    {
        string mName;
        byte mSuffix;

        bool mActive;
        bool mConflict;
        bool mPermanent;
        bool mDeregister;
        NbtstatResourceRecord.OwnerNodeType mONT;
        bool mGroupname;

        public NbtstatNodeName(byte[] bytes, int i)
        {

            //NODE_NAME
            mName = BigEndianBitConverter.StringFromBytes(bytes, i, 15).Trim();

            // The name field is a fixed 15 bytes and the 16th byte is the suffix. Trim removes
            // only whitespace, so '\0' padding can remain in Name.
            i += 15;
            mSuffix = bytes[i];
            i++;

            //                     1 1 1 1 1 1
            // 0 1 2 3 4 5 6 7 8 9 0 1 2 3 4 5
            //+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+
            //|G| ONT |D|C|A|               |
            //+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+
            byte flags = bytes[i];
            i++;
            // G is 128, D is 16, C is 8, A is 4 and P is 2, while ONT comes from bits 6-5. E.g.
            // flags 0x84 gives Groupname true, Active true and ONT 0 (B).
            mGroupname = (flags & 128) != 0;
            mDeregister = (flags & 16) != 0;
            mConflict = (flags & 8) != 0;
            mActive = (flags & 4) != 0;
            mPermanent = (flags & 2) != 0;
            mONT = (NbtstatResourceRecord.OwnerNodeType)((byte)((flags >> 5) & 3));

            // Only the first flag byte is read and the second is skipped. Because i is a value
            // parameter, this step has no effect on the caller.
            i++;
        }

        public string Name { get { return mName; } }
        public byte NetbiosSuffix { get { return mSuffix; } }
        public bool Active { get { return mActive; } }
        public bool Conflict { get { return mConflict; } }
        public bool Permanent { get { return mPermanent; } }
        public bool Deregister { get { return mDeregister; } }
        public NbtstatResourceRecord.OwnerNodeType NodeType { get { return mONT; } }

        public bool Groupname { get { return mGroupname; } }

        #region helper enums

        /// <summary>
        /// Suffix values used on domain or workgroup names, for comparison with NetbiosSuffix.
        /// </summary>
        public enum NetbiosDomainSuffix : byte
        {
            DomainName = 0x00,
            DomainMasterBrowser = 0x1b,
            DomainControllers = 0x1c,
            MasterBrowser = 0x1d,
            BrowserServiceElections = 0x1e,
        }

        /// <summary>
        /// Suffix values for computer-name entries; NbtstatProbe takes the computer name from an
        /// entry with suffix 0x00.
        /// </summary>
        public enum NetbiosComputernameSuffix : byte
        {
            WorkstationService = 0x00,
            MessengerService1 = 0x01,
            MessengerService3 = 0x03,
            RASServerService = 0x06,
            NetDDEService = 0x1f,
            FileServerService = 0x20,
            RASClientService = 0x21,
            MicrosoftExchangeInterchangeMSMailConnector = 0x22,
            MicrosoftExchangeStore = 0x23,
            MicrosoftExchangeDirectory = 0x24,
            ModemSharingServerService = 0x30,
            ModemSharingClientService = 0x31,
            SMSClientsRemoteControl = 0x43,
            SMSAdministratorsRemoteControlTool = 0x44,
            SMSClientsRemoteChat = 0x45,
            SMSClientsRemoteTransfer = 0x46,
            DECPathworksTCPIPserviceonWindowsNT4c = 0x4C,
            mccaffeeantivirus = 0x42,
            DECPathworksTCPIPserviceonWindowsNT52 = 0x52,
            MicrosoftExchangeMTA = 0x87,
            MicrosoftExchangeIMC = 0x6A,
            NetworkMonitorAgent = 0xBE,
            NetworkMonitorApplication = 0xBF,
            LotusNotesServerService = 0x2B
        }
        #endregion

        public byte[] Serialize()
        {

            var result = new List<byte>();

            var name = Name;

            // The name is cut to 15 characters or padded with spaces to 15, matching the fixed
            // field the constructor reads.
            if (name.Length > 15)
            {
                name = name.Remove(15);
            }

            for (int c = name.Length; c < 15; c++)
            {
                name += " ";
            }

            result.AddRange(BigEndianBitConverter.BytesFromString(name));
            result.Add(NetbiosSuffix);

            byte flags = 0;
            if (Groupname)
                flags |= 128;

            if (Deregister)
                flags |= 16;

            if (Conflict)
                flags |= 8;

            if (Active)
                flags |= 4;

            if (Permanent)
                flags |= 2;

            // Sets the same bit positions the constructor reads, with the node type masked to 2
            // bits and placed at bits 6-5.
            flags |= (byte)(((int)NodeType & 3) << 5);
            result.Add(flags);

            result.Add(0);

            return new byte[] { flags, 0 };
        }
    }
}
