/*
 * Sends one NetBIOS node status query for the wildcard name to UDP port 137 of an IPv4 host and
 * reads a single reply. The reply is parsed with NbtstatMessage. Each answer whose data is the
 * node-status type is scanned for a MAC address and for active names with suffix 0x00: a unique
 * name becomes the computer name and a group name becomes the domain name. Any exception,
 * including a timeout or a parse error, makes NetbiosProbe return null, while empty strings mean
 * nothing matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using PrineMex.Utilities;

namespace PrineMex.Nbtstat
{
    public class NbtstatProbe
    {
        public NbtstatProbe()
        {
        }

        public static NbtstatProbeResult NetbiosProbe(IPAddress ipAddress)
        {
            try
            {


                // Receive buffer; only the recvSize bytes actually received are copied out below.
                var recv = new byte[1024];
                int recvSize;
                using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 10000);
                    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 10000);
                    EndPoint remoteEp = new IPEndPoint(ipAddress, 137);
                    IPEndPoint localEp = new IPEndPoint(IPAddress.Any, 0);
                    // '*' is the wildcard name, so the query asks the host for its whole name
                    // table rather than for one name.
                    var req = NbtstatMessage.CreateNodeStatusRequest("*");
                    // Port 0 lets the operating system pick the local port; the reply is then read
                    // on this same socket.
                    socket.Bind(localEp);
                    socket.SendTo(req.Serialize(), remoteEp);
                    // These replace the 10-second values before the receive, so a host that never
                    // replies makes ReceiveFrom throw after about 3 seconds.
                    socket.ReceiveTimeout = 3000;
                    socket.SendTimeout = 3000;
                    recvSize = socket.ReceiveFrom(recv, ref remoteEp);
                }

                // Trims the buffer to the datagram length so the parser never reads leftover
                // zeros.
                var l = new byte[recvSize];
                Array.Copy(recv, l, recvSize);

                var resp = new NbtstatMessage(l);

                string computerName = "";
                string networkName = "";
                string mac = "";

                foreach (var rec in resp.AnswerResourceRecords)
                {
                    //Define recordData as NbtstatResourceRecordDataNbstat  to get List of NodeNames
                    var recordData = rec.Data as NbtstatResourceRecordDataNbstat;
                    // Records whose data is not the node-status type are skipped.
                    if (recordData != null)
                    {
                        //Extract mac-address
                        byte[] data = recordData.UniqueUnitID;
                        // The first six bytes of the unit ID become lowercase, zero-padded,
                        // colon-separated hex; e.g. bytes 0, 12, 41 start "00:0c:29". Each
                        // matching record overwrites mac, so the last one wins.
                        if (data != null && data.Length >= 6)
                        {
                            mac = "";
                            for (int i = 0; i < 6; i++)
                            {
                                byte b = data[i];
                                if (b < 16) mac += "0";
                                mac += b.ToString("x");
                                mac += ":";
                            }
                            mac = mac.TrimEnd(':');
                        }

                        // Fallback name for this record only; it is used when no other unique name
                        // was accepted.
                        string candidate = "";
                        foreach (var node in recordData.NodeNames)
                        {
                            if (node.Active)
                            {
                                string name = node.Name;
                                if (!string.IsNullOrWhiteSpace(name))
                                {
                                    // Node names still carry '\0' padding from the fixed 15-byte
                                    // field, so nulls become spaces before trimming.
                                    name = name.Replace('\0', ' ').Trim();

                                    // Only the first active unique (non-group) name with suffix
                                    // 0x00 is taken; once computerName is set, later ones are
                                    // ignored across all records.
                                    if (string.IsNullOrWhiteSpace(computerName) && !node.Groupname && node.NetbiosSuffix == 0x00)
                                    {
                                        // Names starting with "is~" are dropped, and names
                                        // starting with "rnp" only become the fallback; the
                                        // comparison ignores case.
                                        if (name.ToLowerInvariant().StartsWith("is~"))
                                        {
                                            //some Linux's
                                        }
                                        else if (name.ToLowerInvariant().StartsWith("rnp"))
                                        {
                                            //Solaris
                                            candidate = name;
                                        }
                                        else
                                        {
                                            computerName = name;
                                        }
                                    }
                                    // The first active group name with suffix 0x00 that does not
                                    // start with "inet~" becomes the domain name.
                                    if (string.IsNullOrWhiteSpace(networkName) && node.Groupname && node.NetbiosSuffix == 0x00 && !name.ToLowerInvariant().StartsWith("inet~"))
                                    {
                                        networkName = name;
                                    }
                                }

                            }
                        }
                        // Fallbacks run in order: first the "rnp" candidate, then the record's own
                        // name unless that name is the wildcard "*".
                        if (string.IsNullOrWhiteSpace(computerName))
                        {
                            computerName = candidate;
                        }

                        if (string.IsNullOrWhiteSpace(computerName))
                        {
                            // The record name is cleaned of padding the same way as the node
                            // names.
                            string candidate2 = rec.Name.Name.Replace('\0', ' ').Trim();
                            if (candidate2 != "*") computerName = candidate2;
                        }

                    }
                }



                // Fields with no match come back as empty strings, not null.
                return new NbtstatProbeResult() { ComputerName = computerName, DomainName = networkName, MacAddress = mac };
            }
            catch
            {
                // Socket errors, timeouts and parse failures all end here, so callers see only
                // null.
                return null;
            }
        }

    }

    /// <summary>
    /// Holder for the three strings NetbiosProbe extracts, filled through its settable properties
    /// in an object initializer.
    /// </summary>
    public class NbtstatProbeResult
    {

        string mComputerName;
        string mDomainName;
        string mMacAddress;
        public NbtstatProbeResult()
        {

        }

        public string ComputerName { get { return mComputerName; } set { mComputerName = value; } }
        public string DomainName { get { return mDomainName; } set { mDomainName = value; } }
        public string MacAddress { get { return mMacAddress; } set { mMacAddress = value; } }
    }
}
