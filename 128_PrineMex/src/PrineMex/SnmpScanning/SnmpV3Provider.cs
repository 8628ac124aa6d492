/*
 * Reads SNMPv3 values through one reused UdpTarget and SecureAgentParameters pair, which
 * `DiscoverEngine` keeps until discovery fails or engine time stops validating. `Get` calls
 * `SendRequest`, which runs discovery and then `GetSnmpV3Response`; that method repeats the
 * request when the reply carries engine identity or time OIDs, or when a setting asks for it. When
 * AES-128 or AES-256 privacy throws, yields no reply, or yields an unknown-security-level report,
 * `TryCfbFallback` switches to the matching CFB variant and keeps it if a reply comes back. `Get`
 * turns reports, errors and exceptions into empty maps, splits oversized Get requests per
 * variable, and converts bindings to a dictionary. `Dispose` releases the shared target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using PrineMex.Domain;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.SNMP;
using LogSection = PrineMex.Logging.LogSection;
using SnmpSharpNet;

namespace PrineMex.SnmpScanning;

public class SnmpV3Provider : SnmpProvider, IDisposable
{
    /// <summary>
    /// A reply that contains this OID, or the boots or time OIDs below, makes `GetSnmpV3Response`
    /// send the same request a second time.
    /// </summary>
    private static readonly Oid SnmpEngineIdOid = new("1.3.6.1.6.3.15.1.1.4.0");
    private static readonly Oid SnmpEngineBootsOid = new("1.3.6.1.6.3.15.1.1.2.0");
    private static readonly Oid SnmpEngineTimeOid = new("1.3.6.1.6.3.15.1.1.3.0");
    /// <summary>
    /// `IsDecryptionError` looks for this OID in a report to decide whether the CFB fallback is
    /// worth trying.
    /// </summary>
    private static readonly Oid SnmpUnknownSecurityLevelOid = new("1.3.6.1.6.3.15.1.1.6.0");
    /// <summary>
    /// `GetContextHint` looks for this OID in a report to detect an agent that rejects the
    /// configured context.
    /// </summary>
    private static readonly Oid SnmpUnknownContextsOid = new("1.3.6.1.6.3.12.1.5.0");

    /// <summary>
    /// The setting is read once per process. A value of 1 makes every request be sent twice; any
    /// other value, including the default 0, leaves this off.
    /// </summary>
    private static readonly bool AlwaysDoubleRequest =
        ConfigurationReader.GetIntSetting("SnmpV3AlwaysDoubleRequest", 0) == 1;

    private readonly IPAddress _ip;
    private readonly int _port;
    private readonly string _login;
    private readonly string _authPassword;
    private readonly string _privacyPassword;
    private readonly AuthenticationDigests _authDigest;
    /// <summary>
    /// This field is not readonly because `TryCfbFallback` swaps it to a CFB variant and restores
    /// it on failure.
    /// </summary>
    private PrivacyProtocols _privacyProtocol;
    private readonly string _context;
    /// <summary>
    /// This target is shared by all requests; `DiscoverEngine` disposes it and replaces it whenever
    /// discovery has to run again.
    /// </summary>
    private UdpTarget _udpTarget;
    private SecureAgentParameters _secureAgentParameters;
    private bool _discoverySucceeded;
    private bool _isDisposed;
    /// <summary>
    /// This flag is set only when a CFB fallback succeeds. A failed fallback leaves it false, so
    /// later requests may try the fallback again.
    /// </summary>
    private bool _cfbFallbackAttempted;
    /// <summary>
    /// This flag makes the context hint be returned at most once per instance.
    /// </summary>
    private bool _unknownContextLogged;

    public SnmpV3Provider(
        string ip,
        string login,
        string authPassword,
        string privacyPassword,
        string context,
        int timeout = 4000,
        AuthenticationDigests authDigest = AuthenticationDigests.None,
        PrivacyProtocols privacyProtocol = PrivacyProtocols.None,
        int port = 161) : base(timeout)
    {
        _login = login;
        _authPassword = authPassword;
        _privacyPassword = privacyPassword;
        // `IPAddress.Parse` throws for anything that is not a literal IP address, so a host name
        // fails here.
        _ip = IPAddress.Parse(ip);
        _port = port;
        _privacyProtocol = privacyProtocol;
        _authDigest = authDigest;
        _context = context;
        // The secrets are logged masked, keeping only their length.
        Logger.LogSection(LogSection.Snmp, LogLevel.Trace,
            $"Scanning SNMPv3 for {ip} creating V3 provider with user={login}, " +
            $"privacypassword={Mask(privacyPassword)}, authpass={Mask(authPassword)}, " +
            $"privacyprotocol={_privacyProtocol}, authdigest={_authDigest}, context={_context}");
    }

    public override SnmpVersion Version
    {
        get { return SnmpVersion.Ver3; }
    }

    private static string Mask(string value)
    {
        // A value such as "abc" becomes "***", while null or whitespace becomes empty.
        return string.IsNullOrWhiteSpace(value) ? string.Empty : new string('*', value.Length);
    }

    private void ConfigureAgentParameters(SecureAgentParameters agentParameters, string vlan)
    {
        if (!string.IsNullOrWhiteSpace(vlan))
        {
            // A non-blank VLAN such as "10" becomes context "vlan-10" and takes precedence over
            // the configured `_context`.
            vlan = "vlan-" + vlan;
        }

        agentParameters.SecurityName.Set(_login); // Username
        agentParameters.Authentication = _authDigest; // Authentication algorithm
        agentParameters.AuthenticationSecret.Set(_authPassword); // Authentication password
        agentParameters.Privacy = _privacyProtocol; // Privacy algorithm
        agentParameters.PrivacySecret.Set(_privacyPassword); // Privacy password
        var effectiveContext = string.IsNullOrWhiteSpace(vlan) ? _context : vlan;
        agentParameters.ContextName.Set(string.IsNullOrWhiteSpace(effectiveContext) ? string.Empty : effectiveContext);
    }

    private bool DiscoverEngine(string vlan)
    {
        // On this fast path the cached target and parameters are reused; callers reapply the
        // context themselves.
        if (_discoverySucceeded && _secureAgentParameters != null && _secureAgentParameters.ValidateEngineTime())
        {
            return true;
        }

        _udpTarget?.Dispose();
        // The last argument is the retry count passed to the UdpTarget.
        _udpTarget = new UdpTarget(_ip, _port, Timeout, 1);
        _secureAgentParameters = new SecureAgentParameters();
        ConfigureAgentParameters(_secureAgentParameters, vlan);
        Logger.LogSection(LogSection.None, LogLevel.Trace,
            $"SNMPv3 engine discovery starting for {_ip} with Auth={_authDigest}, Privacy={_privacyProtocol}, Context='{_secureAgentParameters.ContextName}'");
        _discoverySucceeded = _udpTarget.Discovery(_secureAgentParameters);
        Logger.LogSection(LogSection.None, LogLevel.Trace,
            $"SNMPv3 engine discovery {(_discoverySucceeded ? "succeeded" : "failed")} for {_ip}. EngineBoots: {_secureAgentParameters.EngineBoots}, EngineTime: {_secureAgentParameters.EngineTime}");
        // Credentials and context are applied again after discovery has populated the engine
        // fields, so that `BuildCachedSecurityKeys` works from the final settings.
        ConfigureAgentParameters(_secureAgentParameters, vlan);
        if (_discoverySucceeded)
        {
            _secureAgentParameters.BuildCachedSecurityKeys();
        }

        return _discoverySucceeded;
    }

    /// <summary>
    /// Any failure path in this method returns an empty map rather than null.
    /// </summary>
    public override Dictionary<Oid, AsnType> Get(Pdu pdu, string context = "")
    {
        SnmpV3Packet response;
        try
        {
            response = SendRequest(pdu, context);
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.None, LogLevel.Trace, ex,
                $"Error getting {pdu.VbList.FirstOrDefault()} from SNMPv3 on {_ip}");
            // Exceptions that escape `SendRequest`, including rethrows from the CFB fallback, end
            // here as an empty result.
            return [];
        }

        if (response == null)
        {
            return [];
        }
        
        // A report PDU carries no requested data; it is logged, possibly with a context hint, and
        // yields an empty map.
        if (response.Pdu.Type == PduType.Report)
        {
            var reportError = SNMPV3ReportError.TranslateError(response);
            var humanReadable = SnmpV3ErrorTranslator.MakeErrorHumanReadable(reportError);
            Logger.LogSection(LogSection.None, LogLevel.Trace,
                $"Received report while getting {pdu.VbList.FirstOrDefault()} from SNMPv3 on {_ip}: {reportError}. {Environment.NewLine} {humanReadable}");

            var contextAdvice = GetContextHint(response, context);
            if (contextAdvice != null)
            {
                Logger.AlwaysLogSection(PrineMex.Logging.LogSection.None, LogLevel.Warning, contextAdvice);
            }

            return [];
        }

        var errorStatus = response.Pdu.ErrorStatus;
        // Any status above tooBig, such as noSuchName or genErr, is logged and yields an empty
        // map.
        if (errorStatus > SnmpConstants.ErrTooBig)
        {
            // The error index is bounds-checked against the bindings before it is used to name the
            // offending OID.
            var errorString = $"SNMP target {_ip} has returned error code {SnmpError.ErrorMessage(response.Pdu.ErrorStatus)} on index {response.Pdu.ErrorIndex}: oid {(response.Pdu.VbList.Count > response.Pdu.ErrorIndex && (response.Pdu.VbList[response.Pdu.ErrorIndex] != null) ? response.Pdu.VbList[response.Pdu.ErrorIndex].ToString() : string.Empty)}";
            Logger.LogSection(LogSection.None, LogLevel.Trace,
                errorString);
            return [];
        }

        // On tooBig, a Get request is split per variable and a GetBulk is resent as GetNext. Any
        // other request type falls through and its bindings are converted as they are.
        if (errorStatus == SnmpConstants.ErrTooBig)
        {
            switch (pdu.Type)
            {
                case PduType.Get:
                    return SplitTooBigPdu(pdu, context);
                case PduType.GetBulk:
                    // The caller's PDU object is retyped in place before the recursive call.
                    pdu.Type = PduType.GetNext;
                    return Get(pdu, context);
            }
        }

        return ConvertToDictionary(response.Pdu.VbList);
    }

    /// <summary>
    /// Splits a Get pdu whose result was too big into one request per variable.
    /// </summary>
    private Dictionary<Oid, AsnType> SplitTooBigPdu(Pdu pdu, string context)
    {
        switch (pdu.VbList.Count)
        {
            // Only multi-variable Get PDUs are split. Each variable is requested on its own, and a
            // single variable that is still too big reaches `case 1` in the nested call and comes
            // back empty.
            case > 1 when pdu.Type == PduType.Get:
            {
                Logger.LogSection(LogSection.None, LogLevel.Trace,
                    $"SNMP result on target {_ip} too big, splitting the query.");

                var builder = new Dictionary<Oid, AsnType>();
                foreach (var vb in pdu.VbList)
                {
                    var result = Get(new FixedPdu(new VbCollection { vb }), context);
                    // Empty sub-results are skipped; a repeated OID keeps the value from the later
                    // sub-request.
                    if ((result == null) || (result.Count == 0)) continue;
                    foreach (var (key, value) in result) builder[key] = value;
                }

                return builder;
            }

            case 1:
                Logger.LogSection(LogSection.None, LogLevel.Trace,
                    $"SNMP result on target {_ip} too big for {pdu.VbList.FirstOrDefault()}.");
                break;
            default:
                Logger.LogSection(LogSection.None, LogLevel.Trace,
                    $"SNMP result on target {_ip} too big for empty PDU.");
                break;
        }

        return [];
    }

    private SnmpV3Packet SendRequest(Pdu pdu, string context)
    {
        // Failed discovery returns null, which `Get` turns into an empty map.
        if (!DiscoverEngine(context))
        {
            return null;
        }

        // The context is reapplied because the cached parameters may still hold the context from
        // an earlier call.
        ConfigureAgentParameters(_secureAgentParameters, context);
        SnmpV3Packet packet;
        try
        {
            packet = GetSnmpV3Response(pdu, context);
        }
        catch (SnmpException se) when (ShouldTryCfbFallback())
        {
            Logger.LogSection(LogSection.None, LogLevel.Trace, se,
                $"SNMPv3 request threw for {_ip} with {_privacyProtocol}. Attempting CFB key expansion fallback.");
            return TryCfbFallback(pdu, context);
        }

        // `IsDecryptionError` treats a null reply as an error, so with AES privacy a timeout also
        // triggers the CFB attempt.
        return IsDecryptionError(packet) && ShouldTryCfbFallback() ? TryCfbFallback(pdu, context) : packet;
    }

    private SnmpV3Packet GetSnmpV3Response(Pdu pdu, string context)
    {
        // The target's timeout is kept in line with the provider's `Timeout` before each request.
        _udpTarget.Timeout = Timeout;

        Logger.LogSection(LogSection.None, LogLevel.Debug,
            $"Performing an SNMP request for {_ip}. SNMP Version: {Version}, OID's: {string.Join(", ", pdu.VbList.Select(e => e.Oid.ToString()))}");

        var response = (SnmpV3Packet)_udpTarget.Request(pdu, _secureAgentParameters);
        var discoveryNeeded = AlwaysDoubleRequest;
        if (response != null)
        {
            discoveryNeeded = discoveryNeeded ||
                              response.Pdu.VbList.ContainsOid(SnmpEngineIdOid) ||
                              response.Pdu.VbList.ContainsOid(SnmpEngineBootsOid) ||
                              response.Pdu.VbList.ContainsOid(SnmpEngineTimeOid);
        }

        if (discoveryNeeded)
        {
            if ((response != null) && (response.Pdu.Type == PduType.Report))
            {
                var reportError = SNMPV3ReportError.TranslateError(response);

                Logger.LogSection(LogSection.None, LogLevel.Trace,
                    $"SNMPv3 request returned Report for {_ip}: {reportError}. Retrying with synchronized engine time.");
            }

            ConfigureAgentParameters(_secureAgentParameters, context);
            // The second reply replaces the first, even when it is null.
            response = (SnmpV3Packet)_udpTarget.Request(pdu, _secureAgentParameters);
        }

        return response;
    }

    private bool ShouldTryCfbFallback()
    {
        if (_cfbFallbackAttempted)
        {
            return false;
        }

        // Only AES-128 and AES-256 qualify. After a successful fallback the flag blocks further
        // attempts, and the protocol is already a CFB variant anyway.
        return _privacyProtocol is PrivacyProtocols.Aes128 or PrivacyProtocols.Aes256;
    }

    private PrivacyProtocols CfbFallbackProtocol()
    {
        return _privacyProtocol switch
        {
            PrivacyProtocols.Aes128 => PrivacyProtocols.Aes128Cfb128,
            PrivacyProtocols.Aes256 => PrivacyProtocols.Aes256Cfb128,
            _ => throw new InvalidOperationException($"Unexpected privacy protocol in CFB fallback: {_privacyProtocol}")
        };
    }

    private SnmpV3Packet TryCfbFallback(Pdu pdu, string context)
    {
        var cfbProtocol = CfbFallbackProtocol();
        Logger.LogSection(LogSection.None, LogLevel.Trace,
            $"SNMPv3 request failed for {_ip} with {_privacyProtocol} key expansion. " +
            $"Retrying with CFB key expansion ({cfbProtocol}).");

        var originalProtocol = _privacyProtocol;
        _privacyProtocol = cfbProtocol;
        // Clearing the flag defeats the fast path in `DiscoverEngine`, so a new target is created
        // and keys are rebuilt for the CFB protocol.
        _discoverySucceeded = false;
        try
        {
            if (!DiscoverEngine(context))
            {
                _privacyProtocol = originalProtocol;
                return null;
            }

            ConfigureAgentParameters(_secureAgentParameters, context);
            var cfbPacket = GetSnmpV3Response(pdu, context);
            // A null reply or a report counts as failure: the original protocol is restored and
            // discovery is forced to run again on the next request.
            if ((cfbPacket == null) || (cfbPacket.Pdu.Type == PduType.Report))
            {
                Logger.LogSection(LogSection.None, LogLevel.Trace,
                    $"SNMPv3 CFB fallback also failed for {_ip}. Restoring original protocol.");
                _privacyProtocol = originalProtocol;
                _discoverySucceeded = false;
            }
            else
            {
                _cfbFallbackAttempted = true;
                Logger.LogSection(LogSection.None, LogLevel.Trace,
                    $"SNMPv3 CFB fallback succeeded for {_ip}. Using {cfbProtocol} for subsequent requests.");
            }

            return cfbPacket;
        }
        catch
        {
            _privacyProtocol = originalProtocol;
            _discoverySucceeded = false;
            throw;
        }
    }

    internal string GetContextHint(SnmpV3Packet response, string context)
    {
        // A hint is produced only when no per-call context was given, a context is configured, and
        // no hint has been issued yet. For example, `_context` "ctx" with call context ""
        // qualifies once.
        if (!string.IsNullOrWhiteSpace(context) || string.IsNullOrWhiteSpace(_context) || _unknownContextLogged)
        {
            return null;
        }

        if ((response == null) || (response.Pdu.Type != PduType.Report) ||
            !response.Pdu.VbList.ContainsOid(SnmpUnknownContextsOid))
        {
            return null;
        }

        _unknownContextLogged = true;
        return $"SNMPv3 agent {_ip} does not know context '{_context}' and returns no data for it. " +
               "Check the SNMPv3 credential's Context field; leave it empty unless the device requires a specific context.";
    }

    internal static bool IsDecryptionError(SnmpV3Packet packet)
    {
        // A missing reply counts as a decryption error.
        if (packet == null)
        {
            return true;
        }

        if (packet.Pdu.Type != PduType.Report)
        {
            return false;
        }

        var vb = packet.Pdu.VbList;
        // Only the unknown-security-level OID marks a report as a decryption error; other reports
        // do not.
        var containsAnyOid = vb.ContainsOid(SnmpUnknownSecurityLevelOid);

        return containsAnyOid;
    }

    private static Dictionary<Oid, AsnType> ConvertToDictionary(VbCollection vblist)
    {
        var retVal = new Dictionary<Oid, AsnType>(vblist.Count);
        foreach (var vb in vblist)
        {
            // For a repeated OID, the first binding wins.
            if (retVal.ContainsKey(vb.Oid))
                continue;

            // NoSuchObject and NoSuchInstance map to null, so the OID appears as a key with no
            // value.
            if ((vb.Value is NoSuchObject) || (vb.Value is NoSuchInstance))
            {
                retVal.Add(vb.Oid, null);
                continue;
            }

            retVal.Add(vb.Oid, vb.Value);
        }

        return retVal;
    }

    public override bool Valid
    {
        get
        {
            // In FIPS-only mode an MD5 digest is rejected before any network traffic is sent.
            if (CryptoConfig.AllowOnlyFipsAlgorithms && _authDigest == AuthenticationDigests.HMACMD5_96)
            {
                Logger.LogSection(LogSection.None, LogLevel.Error,
                    $"SNMPv3 authentication configuration: {_authDigest} is invalid due to AllowOnlyFipsAlgorithms: {CryptoConfig.AllowOnlyFipsAlgorithms}. FIPS enabled on this server.");
                return false;
            }

            try
            {
                // Validation uses fresh parameters and a temporary target, leaving the cached
                // discovery state untouched. With no VLAN, the configured `_context` applies.
                var agentparams = new SecureAgentParameters();
                ConfigureAgentParameters(agentparams, string.Empty);
                using var udpTarget = new UdpTarget(_ip, _port, Timeout, 1);
                return udpTarget.Discovery(agentparams);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.None, LogLevel.Trace, ex, $"Could not validate SNMPv3 on {_ip}");
                return false;
            }
        }
    }

    public override Dictionary<Oid, AsnType> GetBulk(string root, int expectedSize = 20)
    {
        // SNMPv3 bulk retrieval is not performed; the result is always empty.
        return [];
    }

    public void Dispose()
    {
        // Repeated calls do nothing.
        if (_isDisposed)
        {
            return;
        }

        _udpTarget?.Dispose();
        // Clearing the reference means a later `DiscoverEngine` call would build a new target
        // instead of disposing this one again.
        _udpTarget = null;
        _isDisposed = true;
    }
}
