/*
 * Reads SNMP v1 or v2c values through SnmpSharpNet's SimpleSnmp, authenticating with the community
 * string held in `_password`. `Get` sends the whole PDU at once; for v1 only, a null reply
 * triggers a retry of each variable on its own. `GetBulk` walks a subtree with repeated v2 bulk
 * requests, each one starting after the last OID returned. `Valid` asks a fresh SimpleSnmp whether
 * it is usable. Each call builds its own SimpleSnmp from the fields fixed at construction, so
 * calls share no connection state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Logging;
using PrineMex.Utilities.ELinq;
using LogSection = PrineMex.Logging.LogSection;
using SnmpSharpNet;

namespace PrineMex.SnmpScanning;

public class SnmpV1V2Provider(SnmpVersion version, string ip, string password, int timeout = 4000, int port = 161) :
    SnmpProvider(timeout)
{
    private readonly SnmpVersion _version = version;
    private readonly string _password = password;
    private readonly string _ip = ip;
    private readonly int _port = port;

    public override SnmpVersion Version
    {
        get { return _version; }
    }


    public override Dictionary<Oid, AsnType> Get(Pdu pdu, string context = "")
    {
        // A non-blank context is appended to the community after "@", so community "public" with
        // context "10" is sent as "public@10".
        var sw = new SimpleSnmp(_ip, _port, string.IsNullOrWhiteSpace(context) ? _password : _password + "@" + context)
            { Timeout = Timeout };

        Logger.LogSection(LogSection.None,
            LogLevel.Debug,
            $"Performing an SNMP request. SNMP Version: {Version}, OID's: {string.Join(", ", pdu.VbList.Select(e => e.Oid.ToString()))}");

        var response = sw.Get(Version, pdu);

        // The first reply is returned as-is when it is non-null, or for any version other than v1,
        // so a failed v2c request returns null.
        if ((response != null) || (_version != SnmpVersion.Ver1))
        {
            return response;
        }

        // Only fallback for SNMPv1: not for SNMP V2
        var oneOfItemsSucceeded = false;
        response = new Dictionary<Oid, AsnType>();
        // The clone is reused for every single-variable request, so the original `pdu` being
        // enumerated is never altered.
        var singelReqPdu = (Pdu)pdu.Clone();
        foreach (var vb in pdu)
        {
            singelReqPdu.VbList.Clear();
            singelReqPdu.VbList.Add(vb);

            Logger.LogSection(LogSection.None,
                LogLevel.Debug,
                $"Performing an SNMP fallback request. SNMP Version: {Version}, OID's: {string.Join(", ", pdu.VbList.Select(e => e.Oid.ToString()))}");

            var innerResponse = sw.Get(Version, singelReqPdu);
            if ((innerResponse != null) && innerResponse.ContainsKey(vb.Oid))
            {
                response.Add(vb.Oid, innerResponse[vb.Oid]);
                oneOfItemsSucceeded = true;
                continue;
            }

            // An OID that failed still gets a key with a null value, so the caller sees every
            // requested OID.
            response.Add(vb.Oid, null);
        }

        // If every single-variable retry failed, the result is null, the same as a failed first
        // request.
        if (oneOfItemsSucceeded == false)
        {
            return null;
        }

        return response;
    }

    public override bool Valid
    {
        get { return (new SimpleSnmp(_ip, _port, _password) { Timeout = Timeout }).Valid; }
    } 
    
    public override Dictionary<Oid, AsnType> GetBulk(string root, int expectedSize = 20)
    {
        var rootOid = root;

        var lastKnownCount = 0;

        var builder = new Dictionary<Oid, AsnType>();

        var sw = new SimpleSnmp(_ip, _port, _password);
        var taskId = Guid.NewGuid();

        Logger.LogSection(LogSection.None,
            LogLevel.Debug,
            $"Starting Bulk retrieval for $root {root} with expected size of {expectedSize}. TaskId:{taskId}");

        // The loop ends once `expectedSize` entries are collected or a round adds nothing new. For
        // example, with size 20, rounds adding 12 and then 8 stop at 20.
        do
        {
            lastKnownCount = builder.Count;
            // Bulk requests always use v2, whatever version this provider was built with.
            var result = sw.GetBulk(new[] { rootOid }, SnmpVersion.Ver2);

            if (result is { Count: > 0 })
            {
                // The next round starts after the last OID returned, even if that OID lies outside
                // the root subtree.
                rootOid =  result.Last().Key.ToString();
                // Only entries whose OID text contains the root string are kept; entries past the
                // subtree are dropped.
                builder.AddRange(result.Where(e => e.Key.ToString().Contains(root)).ToDictionary(e => e.Key, e => e.Value), true);
            }
        } while (builder.Count < expectedSize && (lastKnownCount < builder.Count));

        Logger.LogSection(LogSection.None,
            LogLevel.Debug,
            $"Finished Bulk retrieval with {builder.Count} elements found. TaskId:{taskId}");
        return builder;
    }
}
