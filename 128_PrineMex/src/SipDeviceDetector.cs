/*
 * Classifies a scanned network asset as a VoIP phone or a PBX, first from HTTP header values
 * passed in and, if none match, from a live SIP probe. IdentifyPhoneAsset checks Server values,
 * then WWW-Authenticate realms, and only then calls SendSipPacket, which sends a SIP OPTIONS
 * request over UDP and parses the reply into a SipResponse. The first test that matches writes
 * AssetType, and often Model or Manufacturer, onto the asset and returns true. False means nothing
 * identified it.
 */
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Strings;
using PrineMex.BaseClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

internal static class SipDeviceDetector
{
    /// <summary>
    /// The header lists must not be null, but an empty list just skips that stage. The asset is
    /// changed in place. The cheap header checks run before the probe, which can wait up to five
    /// seconds on the send and again on the receive.
    /// </summary>
    public static bool IdentifyPhoneAsset(
        IScanningAsset asset,
        IScanConfig scCfg,
        IDateTimeService dtS,
        List<string> serverHeaders,
        List<string> wwwAuthHeaders)
    {
        foreach (var srv in serverHeaders)
        {
            // Any one of three vendor phrases in a Server value marks a phone. Model is only
            // filled when empty, while Manufacturer is always replaced.
            if (srv.CaseInsensitiveContains("snom phone") ||
                srv.CaseInsensitiveContains("snom technology") ||
                srv.CaseInsensitiveContains("snom voip"))
            {
                asset.AssetType = PrineMex.Utilities.BaseClasses.AssetTypes.VoIP;
                if (string.IsNullOrEmpty(asset.Model))
                    asset.Model = "Snom";
                asset.Manufacturer = "Snom Technology AG";
                return true;
            }
        }

        foreach (var reth in wwwAuthHeaders)
        {
            // The realm is lower-cased only for the prefix test, so the model text taken from
            // position 33 by MyStrings.Mid keeps its original casing. With quotes removed, it
            // overwrites any existing Model.
            if (reth.ToLowerInvariant().StartsWith("basic realm=\"enterprise ip phone "))
            {
                asset.AssetType = PrineMex.Utilities.BaseClasses.AssetTypes.VoIP;
                if (string.IsNullOrEmpty(asset.Manufacturer))
                    asset.Manufacturer = "Yealink";
                asset.Model = MyStrings.Mid(reth, 33).Trim();
                asset.Model = asset.Model?.Replace("\"", "");
                return true;
            }
            else if (reth.ToLowerInvariant().StartsWith("basic realm=\"aastra "))
            {
                try
                {
                    asset.AssetType = PrineMex.Utilities.BaseClasses.AssetTypes.VoIP;
                    if (string.IsNullOrEmpty(asset.Manufacturer))
                        asset.Manufacturer = "Aastra";
                    asset.Model = MyStrings.Mid(reth, 20).Trim();
                    asset.Model = asset.Model?.Replace("\"", "");
                    // The vendor word from the realm is put back in front, so the stored model
                    // reads as vendor plus model text.
                    asset.Model = "Aastra " + asset.Model;
                    return true;
                }
                catch { }
            }

            // Fallback for any other realm that mentions an IP phone. Only the type is set, and
            // Model and Manufacturer are left as they were.
            if (reth.CaseInsensitiveContains("ip phone"))
            {
                asset.AssetType = PrineMex.Utilities.BaseClasses.AssetTypes.VoIP;
                return true;
            }
        }

        // A failed probe returns a SipResponse whose strings are all null, so every branch below
        // is skipped and the method returns false.
        SipResponse sipResult = SendSipPacket(dtS, asset.IpAddress, 5000, asset.SipPort);
        // The raw reply, which is null on failure, is kept in the asset's debug info through
        // SetDebugField, which also receives the scan config.
        asset.DebugInfo.CustSIPResponse = ExtraDebugInfoEx.SetDebugField(
            asset.DebugInfo.CustSIPResponse, sipResult.GetRawResponse(), scCfg);

        // Priority is Server, then User-Agent, then status line. A Server header alone is enough
        // to call the device a PBX.
        if (!string.IsNullOrWhiteSpace(sipResult.GetServer()))
        {
            asset.AssetType = PrineMex.Utilities.BaseClasses.AssetTypes.Pbx;
            if (string.IsNullOrWhiteSpace(asset.Model))
                asset.Model = sipResult.GetServer();
            return true;
        }
        else if (!string.IsNullOrWhiteSpace(sipResult.GetUserAgent()))
        {
            if (string.IsNullOrWhiteSpace(asset.Model))
                asset.Model = sipResult.GetUserAgent();
            // A User-Agent containing "server" or "pbx", in any case, yields Pbx, and anything
            // else yields VoIP.
            if (sipResult.GetUserAgent().CaseInsensitiveContains("server") ||
                sipResult.GetUserAgent().CaseInsensitiveContains("pbx"))
                asset.AssetType = PrineMex.Utilities.BaseClasses.AssetTypes.Pbx;
            else
                asset.AssetType = PrineMex.Utilities.BaseClasses.AssetTypes.VoIP;
            return true;
        }
        else if (!string.IsNullOrWhiteSpace(sipResult.GetStatusLine()))
        {
            if (string.IsNullOrWhiteSpace(asset.Model))
                asset.Model = sipResult.GetStatusLine();
            asset.AssetType = PrineMex.Utilities.BaseClasses.AssetTypes.VoIP;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns a SipResponse instead of throwing. Socket errors, including a receive timeout, map
    /// to NoResponse, other exceptions map to Error, and a reply not starting with "sip" maps to
    /// InvalidResponse. timeout is in milliseconds and is applied to send and receive separately.
    /// </summary>
    private static SipResponse SendSipPacket(IDateTimeService d, string ipAddress, int timeout,
        int sipPort)
    {
        Logger.LogSection(LogSection.Server, LogLevel.Info, "Scanning SIP on " + ipAddress + ":" + sipPort,
            LoggingType.Debug);
        // Zero or a negative port falls back to 5060, the standard SIP port.
        if (sipPort <= 0)
            sipPort = 5060;
        try
        {
            byte[] data;
            using (Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // IPAddress.Parse throws FormatException on text that is not an address literal,
                // which ends in the general catch as Error.
                EndPoint remoteEP = new IPEndPoint(IPAddress.Parse(ipAddress), sipPort);
                data = new byte[0];
                // Sending an empty datagram binds the socket to an ephemeral local port. That lets
                // LocalEndPoint be read next, and the port goes into the Via, From and Contact
                // headers where the reply is addressed.
                s.SendTo(data, remoteEP);
                int port = ((IPEndPoint)s.LocalEndPoint).Port;

                // Branch suffix is the clock ticks XOR the address hash, written in decimal. A
                // negative result such as -42 prints "-42", and the minus is stripped when the Via
                // line is built, giving "42".
                string rndStr = (d.GetServiceDateTime().Ticks ^ ipAddress.GetHashCode()).ToString();
                var random = new Random();
                // Each value joins two non-negative Random.Next results into 64 bits. tag1 and
                // tag2 are concatenated as decimal text in the From tag.
                long tag1 = ((long)random.Next() << 32) + random.Next();
                long tag2 = ((long)random.Next() << 32) + random.Next();
                long callId = ((long)random.Next() << 32) + random.Next();

                string localIP = null;
                // Picks the first local address to advertise. Only interfaces that are up and not
                // described as loopback count. IPv6 link-local, multicast, site-local and Teredo
                // addresses are skipped, as are IPv4 127.x addresses, while other IPv6 addresses
                // are accepted.
                foreach (System.Net.NetworkInformation.NetworkInterface ni in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    // ignore inctive interfaces & loopback interface
                    if (ni.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up &&
                        ni.Description.IndexOf("loopback", StringComparison.InvariantCultureIgnoreCase) < 0)
                    {
                        foreach (IPAddress ip in ni.GetIPProperties().UnicastAddresses.Select(u => u.Address))
                        {
                            if (!ip.IsIPv6LinkLocal && !ip.IsIPv6Multicast && !ip.IsIPv6SiteLocal && !ip.IsIPv6Teredo)
                            {
                                if (ip.AddressFamily != AddressFamily.InterNetwork || ip.GetAddressBytes()[0] != 127)
                                {
                                    localIP = ip.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    // The inner break leaves only the address loop, so this stops the interface
                    // loop once an address is chosen.
                    if (localIP != null)
                        break;
                }

                if (string.IsNullOrWhiteSpace(localIP))
                    localIP = "host.invalid";

                // CRLF line ends and the final empty line mark the end of the SIP header block.
                string sip_content =
                    $"OPTIONS sip:user@{ipAddress} SIP/2.0\r\n" +
                    $"Via: SIP/2.0/UDP {localIP}:{port};rport;branch=z9hG4bK{rndStr.Replace("-", "")}\r\n" +
                    $"From: \"Scan service\" <sip:user@{localIP}:{port}>; tag={tag1}{tag2}\r\n" +
                    "Accept: application/sdp\r\n" +
                    "User-Agent: AssetScanner\r\n" +
                    "To: \"Scan service\" <sip:user@host>\r\n" +
                    $"Contact: \"Scan service\" <sip:user@{localIP}:{port}>\r\n" +
                    "CSeq: 1234 OPTIONS\r\n" +
                    "Expires: 300\r\n" +
                    "Allow: PRACK, INVITE, ACK, BYE, CANCEL, UPDATE, SUBSCRIBE, NOTIFY,REFER, MESSAGE, OPTIONS\r\n" +
                    $"Call-ID: {callId}\r\n" +
                    "Max-Forwards: 70\r\n" +
                    "\r\n";

                Logger.LogSection(LogSection.Server, LogLevel.Info,
                    $"Sending SIP packet to {ipAddress}:{sipPort}\r\n{sip_content}", LoggingType.Debug);
                data = Encoding.ASCII.GetBytes(sip_content);
                s.SendTimeout = timeout;
                s.SendTo(data, remoteEP);
                // Replies longer than 1024 bytes are cut off. ReceiveFrom throws SocketException
                // on timeout, which the handler below turns into NoResponse.
                data = new byte[1024];
                s.ReceiveTimeout = timeout;
                s.ReceiveFrom(data, ref remoteEP);
            }

            string content = Encoding.ASCII.GetString(data);
            Logger.LogSection(LogSection.Server, LogLevel.Info,
                $"Received SIP packet from {ipAddress}:{sipPort}\r\n{content}", LoggingType.Debug);

            // Any reply not starting with "sip", in any case, is rejected before parsing.
            if (!content.ToLowerInvariant().StartsWith("sip"))
            {
                var invalid = new SipResponse();
                invalid.SetFailureKind(SipResponse.SipFailureKind.InvalidResponse);
                return invalid;
            }

            var result = new SipResponse();
            result.SetRawResponse(content);
            // Only the first space-separated token is stored. For example, "SIP/2.0 200 OK" gives
            // "SIP/2.0", not the status code.
            result.SetStatusLine(content.Split(' ')[0]);
            // Lines split on LF still end in CR, which Trim removes. 11 and 7 are the lengths of
            // "user-agent:" and "server:". A repeated header overwrites the earlier value.
            foreach (string s in content.Split('\n'))
            {
                if (s.ToLowerInvariant().StartsWith("user-agent:"))
                    result.SetUserAgent(s.Substring(11).Trim());

                if (s.ToLowerInvariant().StartsWith("server:"))
                    result.SetServer(s.Substring(7).Trim());
            }

            Logger.LogSection(LogSection.Server, LogLevel.Info,
                $"SIP scanning on {ipAddress}:{sipPort} done, user agent: {result.GetUserAgent()}, server: {result.GetServer()}",
                LoggingType.Debug);
            return result;
        }
        catch (SocketException ex)
        {
            Logger.LogSection(LogSection.Server, LogLevel.Info, ex,
                $"No reply when scanning SIP on {ipAddress}:{sipPort}", LoggingType.Debug);
            SipResponse result = new SipResponse();
            result.SetFailureKind(SipResponse.SipFailureKind.NoResponse);
            return result;
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.Server, LogLevel.Info, ex, $"Error when scanning SIP on {ipAddress}:{sipPort}",
                LoggingType.Debug);
            SipResponse result = new SipResponse();
            result.SetFailureKind(SipResponse.SipFailureKind.Error);
            return result;
        }
    }

    /// <summary>
    /// Holds one probe result. A successful parse never sets failureKind, so it stays at its
    /// default NoResponse, and IdentifyPhoneAsset judges a result only by its non-empty strings.
    /// </summary>
    private sealed class SipResponse
    {
        private string server;
        private string userAgent;
        private string statusLine;
        private SipFailureKind failureKind;
        private string rawResponse;

        public string GetServer()
        {
            return server;
        }

        public void SetServer(string value)
        {
            server = value;
        }

        public string GetUserAgent()
        {
            return userAgent;
        }

        public void SetUserAgent(string value)
        {
            userAgent = value;
        }

        public string GetStatusLine()
        {
            return statusLine;
        }

        public void SetStatusLine(string value)
        {
            statusLine = value;
        }

        public SipFailureKind GetFailureKind()
        {
            return failureKind;
        }

        public void SetFailureKind(SipFailureKind value)
        {
            failureKind = value;
        }

        public string GetRawResponse()
        {
            return rawResponse;
        }

        public void SetRawResponse(string value)
        {
            rawResponse = value;
        }

        public enum SipFailureKind
        {
            NoResponse = 0,
            InvalidResponse = 1,
            Error = 2
        }
    }
}
