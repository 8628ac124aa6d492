/*
 * Holds one device's fingerprint data as a protocol buffer message and converts it to and from the
 * protobuf binary wire format. String fields are sent inside wrapper messages, so null means
 * unset. Nested message fields stay null until they are assigned or read, and repeated fields are
 * lists that exist from construction and grow by appending. Reading goes through
 * InternalMergeFrom, which dispatches on each decoded tag. Writing goes through InternalWriteTo,
 * whose bytes must agree with CalculateSize because nested lengths come from it. Cloning,
 * equality, hashing and merging each visit the fields one at a time, and unrecognized tags are
 * carried along in an unknown-field set.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Miletra.DataPlatform.Fingerprints {
  /// <summary>
  /// Implementing IBufferMessage lets the library's span-based reader and writer call
  /// InternalMergeFrom and InternalWriteTo directly. The stream-based WriteTo and
  /// MergeFrom(CodedInputStream) only hand off to those two methods, so the wire behaviour lives in
  /// one place.
  /// </summary>
  public sealed class DevRecogInputDevice : pb::IMessage<DevRecogInputDevice>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The shared parser's factory makes a fresh, empty DevRecogInputDevice for each parse, and the
    /// input is then merged into it. The merge rules in InternalMergeFrom therefore decide what a
    /// parsed message looks like, including how repeated occurrences of the same field combine.
    /// </summary>
    private static readonly pb::MessageParser<DevRecogInputDevice> _parser = new pb::MessageParser<DevRecogInputDevice>(() => new DevRecogInputDevice());
    /// <summary>
    /// Holds every tagged field that InternalMergeFrom has no case for, so data from a sender with
    /// a wider schema survives parsing, cloning, merging and writing. It stays null until the first
    /// unrecognized tag arrives, which is why every use checks for null or goes through static
    /// helpers.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    #region Properties
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<DevRecogInputDevice> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by position in the file's message list. The result is whichever
      // message sits at index 7 there, so the index must keep matching this message's place in
      // FingerprintsReflection for reflection and JSON formatting to describe these fields.
      get { return global::Miletra.DataPlatform.Fingerprints.FingerprintsReflection.Descriptor.MessageTypes[7]; } 
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; } 
    }

    /// <summary>Field number for the "ip" field.</summary>
    public const int IpFieldNumber = 1;
    /// <summary>
    /// Each tag is (field number &lt;&lt; 3) | wire type, with wire type 2 for length-delimited
    /// data: field 1 gives 8 | 2 = 10. ForClassWrapper sends the string inside a nested wrapper
    /// message. Null then means the field is absent, while an empty string is still a present value
    /// that gets written.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_ip_codec = pb::FieldCodec.ForClassWrapper<string>(10);
    private string ip_;

    /// <summary>Field number for the "mac" field.</summary>
    public const int MacFieldNumber = 2;
    private static readonly pb::FieldCodec<string> _single_mac_codec = pb::FieldCodec.ForClassWrapper<string>(18);
    private string mac_;

    /// <summary>Field number for the "nuid" field.</summary>
    public const int NuidFieldNumber = 3;
    private static readonly pb::FieldCodec<string> _single_nuid_codec = pb::FieldCodec.ForClassWrapper<string>(26);
    private string nuid_;

    /// <summary>Field number for the "hostname" field.</summary>
    public const int HostnameFieldNumber = 4;
    private static readonly pb::FieldCodec<string> _single_hostname_codec = pb::FieldCodec.ForClassWrapper<string>(34);
    private string hostname_;

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 5;
    private static readonly pb::FieldCodec<string> _single_state_codec = pb::FieldCodec.ForClassWrapper<string>(42);
    private string state_;

    /// <summary>Field number for the "tcp_ports" field.</summary>
    public const int TcpPortsFieldNumber = 6;
    /// <summary>
    /// Tag 50 is field 6 with wire type 2 (48 | 2), so the ports are written packed into one
    /// length-delimited block of varints. The reader also accepts tag 48, the same field sent as
    /// separate varints.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_tcpPorts_codec
        = pb::FieldCodec.ForInt32(50);
    /// <summary>
    /// The list is readonly and never null: an empty list means no ports, and callers edit it
    /// through TcpPorts rather than replacing it. Only the copy constructor assigns a different
    /// list.
    /// </summary>
    private readonly pbc::RepeatedField<int> tcpPorts_ = new pbc::RepeatedField<int>();
    /// <summary>Field number for the "netbios" field.</summary>
    public const int NetbiosFieldNumber = 7;
    /// <summary>
    /// Nested message fields are plain references. Null means the field is absent, and an absent
    /// field is skipped when writing, sizing, hashing and merging.
    /// </summary>
    private NetbiosInfo netbios_;

    /// <summary>Field number for the "bonjour" field.</summary>
    public const int BonjourFieldNumber = 8;
    private BonjourInfo bonjour_;

    /// <summary>Field number for the "upnp" field.</summary>
    public const int UpnpFieldNumber = 9;
    /// <summary>
    /// Tag 74 = 9 &lt;&lt; 3 | 2. Each UPnPInfo element gets its own tag and length prefix on the
    /// wire and is read back with UPnPInfo.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Miletra.DataPlatform.Fingerprints.UPnPInfo> _repeated_upnp_codec
        = pb::FieldCodec.ForMessage(74, global::Miletra.DataPlatform.Fingerprints.UPnPInfo.Parser);
    private readonly pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.UPnPInfo> upnp_ = new pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.UPnPInfo>();
    /// <summary>Field number for the "snmp" field.</summary>
    public const int SnmpFieldNumber = 10;
    private SnmpInfo snmp_;

    /// <summary>Field number for the "dhcp" field.</summary>
    public const int DhcpFieldNumber = 11;
    private DhcpInfo dhcp_;

    /// <summary>Field number for the "dhcp6" field.</summary>
    public const int Dhcp6FieldNumber = 12;
    private Dhcp6Info dhcp6_;

    /// <summary>Field number for the "httpUserAgent" field.</summary>
    public const int HttpUserAgentFieldNumber = 13;
    /// <summary>
    /// 106 = 13 &lt;&lt; 3 | 2 and, below, 114 = 14 &lt;&lt; 3 | 2. As with Upnp, each list element
    /// is written as a separate tagged, length-prefixed entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::Miletra.DataPlatform.Fingerprints.HttpUserAgentInfo> _repeated_httpUserAgent_codec
        = pb::FieldCodec.ForMessage(106, global::Miletra.DataPlatform.Fingerprints.HttpUserAgentInfo.Parser);
    private readonly pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.HttpUserAgentInfo> httpUserAgent_ = new pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.HttpUserAgentInfo>();
    /// <summary>Field number for the "httpServer" field.</summary>
    public const int HttpServerFieldNumber = 14;
    private static readonly pb::FieldCodec<global::Miletra.DataPlatform.Fingerprints.HttpServerInfo> _repeated_httpServer_codec
        = pb::FieldCodec.ForMessage(114, global::Miletra.DataPlatform.Fingerprints.HttpServerInfo.Parser);
    private readonly pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.HttpServerInfo> httpServer_ = new pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.HttpServerInfo>();
    /// <summary>Field number for the "ssh" field.</summary>
    public const int SshFieldNumber = 15;
    /// <summary>
    /// Ssh, Telnet, Ftp and Smtp share the type ServiceBannerScanInfo but are separate fields with
    /// separate tags. The copy constructor and MergeFrom handle each one on its own.
    /// </summary>
    private ServiceBannerScanInfo ssh_;

    /// <summary>Field number for the "telnet" field.</summary>
    public const int TelnetFieldNumber = 16;
    private ServiceBannerScanInfo telnet_;

    /// <summary>Field number for the "ftp" field.</summary>
    public const int FtpFieldNumber = 17;
    private ServiceBannerScanInfo ftp_;

    /// <summary>Field number for the "smtp" field.</summary>
    public const int SmtpFieldNumber = 18;
    private ServiceBannerScanInfo smtp_;

    /// <summary>Field number for the "smb" field.</summary>
    public const int SmbFieldNumber = 19;
    private SmbInfo smb_;

    /// <summary>Field number for the "sip" field.</summary>
    public const int SipFieldNumber = 20;
    private SipInfo sip_;

    /// <summary>Field number for the "csWmiInfo" field.</summary>
    public const int CsWmiInfoFieldNumber = 25;
    /// <summary>
    /// Fields 25 to 29 are declared here, before Lldp (21), but their place in the class has no
    /// effect on the wire. InternalWriteTo emits them after OtInfo (24) so the output stays in
    /// field-number order.
    /// </summary>
    private CredentialScanInfo csWmiInfo_;

    /// <summary>Field number for the "csSccmInfo" field.</summary>
    public const int CsSccmInfoFieldNumber = 26;
    private CredentialScanInfo csSccmInfo_;

    /// <summary>Field number for the "csIntuneInfo" field.</summary>
    public const int CsIntuneInfoFieldNumber = 27;
    private CredentialScanInfo csIntuneInfo_;

    /// <summary>Field number for the "csMacInfo" field.</summary>
    public const int CsMacInfoFieldNumber = 28;
    private CredentialScanInfo csMacInfo_;

    /// <summary>Field number for the "csLinuxInfo" field.</summary>
    public const int CsLinuxInfoFieldNumber = 29;
    private CredentialScanInfo csLinuxInfo_;

    /// <summary>Field number for the "lldp" field.</summary>
    public const int LldpFieldNumber = 21;
    private LldpInfo lldp_;

    /// <summary>Field number for the "jarm" field.</summary>
    public const int JarmFieldNumber = 22;
    /// <summary>
    /// Tag 178 = 22 &lt;&lt; 3 | 2 no longer fits in seven bits. It is written as the varint bytes
    /// 178, 1 (low seven bits 50 plus the continuation bit 128, then 178 &gt;&gt; 7 = 1), and
    /// ReadTag later returns it as 178 again.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_jarm_codec = pb::FieldCodec.ForClassWrapper<string>(178);
    private string jarm_;

    /// <summary>Field number for the "userCustom" field.</summary>
    public const int UserCustomFieldNumber = 23;
    private UserCustom userCustom_;

    /// <summary>Field number for the "otInfo" field.</summary>
    public const int OtInfoFieldNumber = 24;
    private OtInfo otInfo_;

    /// <summary>Field number for the "cdp" field.</summary>
    public const int CdpFieldNumber = 30;
    private CdpInfo cdp_;

    /// <summary>Field number for the "fqdn" field.</summary>
    public const int FqdnFieldNumber = 31;
    /// <summary>
    /// Tag 250 = 31 &lt;&lt; 3 | 2, encoded as the two bytes 250, 1.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_fqdn_codec = pb::FieldCodec.ForClassWrapper<string>(250);
    private string fqdn_;

    /// <summary>Field number for the "ssdp" field.</summary>
    public const int SsdpFieldNumber = 32;
    /// <summary>
    /// Tag 258 = 32 &lt;&lt; 3 | 2, encoded as 130, 2 (258 &amp; 127 = 2, plus 128, then 258
    /// &gt;&gt; 7 = 2). Every element of the list is written with that tag.
    /// </summary>
    private static readonly pb::FieldCodec<global::Miletra.DataPlatform.Fingerprints.SsdpInfo> _repeated_ssdp_codec
        = pb::FieldCodec.ForMessage(258, global::Miletra.DataPlatform.Fingerprints.SsdpInfo.Parser);
    private readonly pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.SsdpInfo> ssdp_ = new pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.SsdpInfo>();
    /// <summary>Field number for the "ja4" field.</summary>
    public const int Ja4FieldNumber = 33;
    private static readonly pb::FieldCodec<string> _single_ja4_codec = pb::FieldCodec.ForClassWrapper<string>(266);
    private string ja4_;

    /// <summary>Field number for the "dicomInfo" field.</summary>
    public const int DicomInfoFieldNumber = 34;
    private DicomInfo dicomInfo_;

    /// <summary>Field number for the "hl7Info" field.</summary>
    public const int Hl7InfoFieldNumber = 35;
    private Hl7Info hl7Info_;

    /// <summary>Field number for the "poctInfo" field.</summary>
    public const int PoctInfoFieldNumber = 36;
    private PoctInfo poctInfo_;

    /// <summary>
    /// The setter stores the value exactly as given. Assigning null makes the field unset again, so
    /// it is left out of the output; assigning "" keeps it set, and a wrapper holding an empty
    /// string is written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Ip {
      get { return ip_; }
      set {
        ip_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Mac {
      get { return mac_; }
      set {
        mac_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Nuid {
      get { return nuid_; }
      set {
        nuid_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Hostname {
      get { return hostname_; }
      set {
        hostname_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<int> TcpPorts {
      get { return tcpPorts_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NetbiosInfo Netbios {
      // Assigning null removes the nested message. Assigning an instance stores that same
      // reference without copying, so later changes made through the caller's reference also show
      // up here.
      get { return netbios_; }
      set {
        netbios_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public BonjourInfo Bonjour {
      get { return bonjour_; }
      set {
        bonjour_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.UPnPInfo> Upnp {
      get { return upnp_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public SnmpInfo Snmp {
      get { return snmp_; }
      set {
        snmp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DhcpInfo Dhcp {
      get { return dhcp_; }
      set {
        dhcp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Dhcp6Info Dhcp6 {
      get { return dhcp6_; }
      set {
        dhcp6_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.HttpUserAgentInfo> HttpUserAgent {
      get { return httpUserAgent_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.HttpServerInfo> HttpServer {
      get { return httpServer_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ServiceBannerScanInfo Ssh {
      get { return ssh_; }
      set {
        ssh_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ServiceBannerScanInfo Telnet {
      get { return telnet_; }
      set {
        telnet_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ServiceBannerScanInfo Ftp {
      get { return ftp_; }
      set {
        ftp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ServiceBannerScanInfo Smtp {
      get { return smtp_; }
      set {
        smtp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public SmbInfo Smb {
      get { return smb_; }
      set {
        smb_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public SipInfo Sip {
      get { return sip_; }
      set {
        sip_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LldpInfo Lldp {
      get { return lldp_; }
      set {
        lldp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Jarm {
      get { return jarm_; }
      set {
        jarm_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public UserCustom UserCustom {
      get { return userCustom_; }
      set {
        userCustom_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public OtInfo OtInfo {
      get { return otInfo_; }
      set {
        otInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CredentialScanInfo CsWmiInfo {
      get { return csWmiInfo_; }
      set {
        csWmiInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CredentialScanInfo CsSccmInfo {
      get { return csSccmInfo_; }
      set {
        csSccmInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CredentialScanInfo CsIntuneInfo {
      get { return csIntuneInfo_; }
      set {
        csIntuneInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CredentialScanInfo CsMacInfo {
      get { return csMacInfo_; }
      set {
        csMacInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CredentialScanInfo CsLinuxInfo {
      get { return csLinuxInfo_; }
      set {
        csLinuxInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CdpInfo Cdp {
      get { return cdp_; }
      set {
        cdp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Fqdn {
      get { return fqdn_; }
      set {
        fqdn_ = value;
      }
    }

    /// <summary>
    /// Get-only like the other lists. Entries from merges and from repeated tags are appended in
    /// arrival order, and nothing removes duplicates.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::Miletra.DataPlatform.Fingerprints.SsdpInfo> Ssdp {
      get { return ssdp_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Ja4 {
      get { return ja4_; }
      set {
        ja4_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DicomInfo DicomInfo {
      get { return dicomInfo_; }
      set {
        dicomInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Hl7Info Hl7Info {
      get { return hl7Info_; }
      set {
        hl7Info_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PoctInfo PoctInfo {
      get { return poctInfo_; }
      set {
        poctInfo_ = value;
      }
    }

    #endregion

    #region Constructors
    /// <summary>
    /// Leaves every string and nested message null and every repeated field empty. That unset state
    /// is what the parser and MergeFrom build on.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DevRecogInputDevice() {
    }

    /// <summary>
    /// Copies the source field by field. Strings are shared, since .NET strings are immutable. Each
    /// non-null nested message is copied through its own Clone, each repeated field gets a cloned
    /// list, and the unknown-field set is cloned too, so replacing or editing a nested message on
    /// the copy does not touch the source's instances.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DevRecogInputDevice(DevRecogInputDevice other) : this() {
      Ip = other.Ip;
      Mac = other.Mac;
      Nuid = other.Nuid;
      Hostname = other.Hostname;
      State = other.State;
      // Replacing a readonly list is allowed here only because this runs inside a constructor; the
      // empty list from the field initializer is dropped.
      tcpPorts_ = other.tcpPorts_.Clone();
      // Null is carried over as null, so an absent field stays absent in the copy. An empty
      // instance here would instead be written as a present, zero-length field.
      netbios_ = other.netbios_ != null ? other.netbios_.Clone() : null;
      bonjour_ = other.bonjour_ != null ? other.bonjour_.Clone() : null;
      upnp_ = other.upnp_.Clone();
      snmp_ = other.snmp_ != null ? other.snmp_.Clone() : null;
      dhcp_ = other.dhcp_ != null ? other.dhcp_.Clone() : null;
      dhcp6_ = other.dhcp6_ != null ? other.dhcp6_.Clone() : null;
      httpUserAgent_ = other.httpUserAgent_.Clone();
      httpServer_ = other.httpServer_.Clone();
      ssh_ = other.ssh_ != null ? other.ssh_.Clone() : null;
      telnet_ = other.telnet_ != null ? other.telnet_.Clone() : null;
      ftp_ = other.ftp_ != null ? other.ftp_.Clone() : null;
      smtp_ = other.smtp_ != null ? other.smtp_.Clone() : null;
      smb_ = other.smb_ != null ? other.smb_.Clone() : null;
      sip_ = other.sip_ != null ? other.sip_.Clone() : null;
      csWmiInfo_ = other.csWmiInfo_ != null ? other.csWmiInfo_.Clone() : null;
      csSccmInfo_ = other.csSccmInfo_ != null ? other.csSccmInfo_.Clone() : null;
      csIntuneInfo_ = other.csIntuneInfo_ != null ? other.csIntuneInfo_.Clone() : null;
      csMacInfo_ = other.csMacInfo_ != null ? other.csMacInfo_.Clone() : null;
      csLinuxInfo_ = other.csLinuxInfo_ != null ? other.csLinuxInfo_.Clone() : null;
      lldp_ = other.lldp_ != null ? other.lldp_.Clone() : null;
      Jarm = other.Jarm;
      userCustom_ = other.userCustom_ != null ? other.userCustom_.Clone() : null;
      otInfo_ = other.otInfo_ != null ? other.otInfo_.Clone() : null;
      cdp_ = other.cdp_ != null ? other.cdp_.Clone() : null;
      Fqdn = other.Fqdn;
      ssdp_ = other.ssdp_.Clone();
      Ja4 = other.Ja4;
      dicomInfo_ = other.dicomInfo_ != null ? other.dicomInfo_.Clone() : null;
      hl7Info_ = other.hl7Info_ != null ? other.hl7Info_.Clone() : null;
      poctInfo_ = other.poctInfo_ != null ? other.poctInfo_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DevRecogInputDevice Clone() {
      return new DevRecogInputDevice(this);
    }
    #endregion

    #region Equality
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as DevRecogInputDevice);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(DevRecogInputDevice other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Ip != other.Ip) return false;
      if (Mac != other.Mac) return false;
      if (Nuid != other.Nuid) return false;
      if (Hostname != other.Hostname) return false;
      if (State != other.State) return false;
      // RepeatedField equality checks count and elements in order, so ports [80, 443] and [443,
      // 80] are unequal.
      if(!tcpPorts_.Equals(other.tcpPorts_)) return false;
      // object.Equals returns true for two nulls and false for null against an instance. Otherwise
      // it defers to the nested message's own Equals.
      if (!object.Equals(Netbios, other.Netbios)) return false;
      if (!object.Equals(Bonjour, other.Bonjour)) return false;
      if(!upnp_.Equals(other.upnp_)) return false;
      if (!object.Equals(Snmp, other.Snmp)) return false;
      if (!object.Equals(Dhcp, other.Dhcp)) return false;
      if (!object.Equals(Dhcp6, other.Dhcp6)) return false;
      if(!httpUserAgent_.Equals(other.httpUserAgent_)) return false;
      if(!httpServer_.Equals(other.httpServer_)) return false;
      if (!object.Equals(Ssh, other.Ssh)) return false;
      if (!object.Equals(Telnet, other.Telnet)) return false;
      if (!object.Equals(Ftp, other.Ftp)) return false;
      if (!object.Equals(Smtp, other.Smtp)) return false;
      if (!object.Equals(Smb, other.Smb)) return false;
      if (!object.Equals(Sip, other.Sip)) return false;
      if (!object.Equals(CsWmiInfo, other.CsWmiInfo)) return false;
      if (!object.Equals(CsSccmInfo, other.CsSccmInfo)) return false;
      if (!object.Equals(CsIntuneInfo, other.CsIntuneInfo)) return false;
      if (!object.Equals(CsMacInfo, other.CsMacInfo)) return false;
      if (!object.Equals(CsLinuxInfo, other.CsLinuxInfo)) return false;
      if (!object.Equals(Lldp, other.Lldp)) return false;
      if (Jarm != other.Jarm) return false;
      if (!object.Equals(UserCustom, other.UserCustom)) return false;
      if (!object.Equals(OtInfo, other.OtInfo)) return false;
      if (!object.Equals(Cdp, other.Cdp)) return false;
      if (Fqdn != other.Fqdn) return false;
      if(!ssdp_.Equals(other.ssdp_)) return false;
      if (Ja4 != other.Ja4) return false;
      if (!object.Equals(DicomInfo, other.DicomInfo)) return false;
      if (!object.Equals(Hl7Info, other.Hl7Info)) return false;
      if (!object.Equals(PoctInfo, other.PoctInfo)) return false;
      // Unknown fields count as well: two messages with identical known fields but different
      // unrecognized data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (ip_ != null) hash ^= Ip.GetHashCode();
      if (mac_ != null) hash ^= Mac.GetHashCode();
      if (nuid_ != null) hash ^= Nuid.GetHashCode();
      if (hostname_ != null) hash ^= Hostname.GetHashCode();
      if (state_ != null) hash ^= State.GetHashCode();
      hash ^= tcpPorts_.GetHashCode();
      if (netbios_ != null) hash ^= Netbios.GetHashCode();
      if (bonjour_ != null) hash ^= Bonjour.GetHashCode();
      hash ^= upnp_.GetHashCode();
      if (snmp_ != null) hash ^= Snmp.GetHashCode();
      if (dhcp_ != null) hash ^= Dhcp.GetHashCode();
      if (dhcp6_ != null) hash ^= Dhcp6.GetHashCode();
      hash ^= httpUserAgent_.GetHashCode();
      hash ^= httpServer_.GetHashCode();
      if (ssh_ != null) hash ^= Ssh.GetHashCode();
      if (telnet_ != null) hash ^= Telnet.GetHashCode();
      if (ftp_ != null) hash ^= Ftp.GetHashCode();
      if (smtp_ != null) hash ^= Smtp.GetHashCode();
      if (smb_ != null) hash ^= Smb.GetHashCode();
      if (sip_ != null) hash ^= Sip.GetHashCode();
      if (csWmiInfo_ != null) hash ^= CsWmiInfo.GetHashCode();
      if (csSccmInfo_ != null) hash ^= CsSccmInfo.GetHashCode();
      if (csIntuneInfo_ != null) hash ^= CsIntuneInfo.GetHashCode();
      if (csMacInfo_ != null) hash ^= CsMacInfo.GetHashCode();
      if (csLinuxInfo_ != null) hash ^= CsLinuxInfo.GetHashCode();
      if (lldp_ != null) hash ^= Lldp.GetHashCode();
      if (jarm_ != null) hash ^= Jarm.GetHashCode();
      if (userCustom_ != null) hash ^= UserCustom.GetHashCode();
      if (otInfo_ != null) hash ^= OtInfo.GetHashCode();
      if (cdp_ != null) hash ^= Cdp.GetHashCode();
      if (fqdn_ != null) hash ^= Fqdn.GetHashCode();
      hash ^= ssdp_.GetHashCode();
      if (ja4_ != null) hash ^= Ja4.GetHashCode();
      if (dicomInfo_ != null) hash ^= DicomInfo.GetHashCode();
      if (hl7Info_ != null) hash ^= Hl7Info.GetHashCode();
      if (poctInfo_ != null) hash ^= PoctInfo.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }
    #endregion

    #region Convert to string
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter, for logs and
      // debugging rather than for parsing back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }
    #endregion

    #region Serialization
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (ip_ != null) {
        _single_ip_codec.WriteTagAndValue(ref output, Ip);
      }
      if (mac_ != null) {
        _single_mac_codec.WriteTagAndValue(ref output, Mac);
      }
      if (nuid_ != null) {
        _single_nuid_codec.WriteTagAndValue(ref output, Nuid);
      }
      if (hostname_ != null) {
        _single_hostname_codec.WriteTagAndValue(ref output, Hostname);
      }
      if (state_ != null) {
        _single_state_codec.WriteTagAndValue(ref output, State);
      }
      tcpPorts_.WriteTo(ref output, _repeated_tcpPorts_codec);
      if (netbios_ != null) {
        // 58 = 7 << 3 | 2. Fields 1 to 15 keep their tag within seven bits, so it takes a single
        // byte.
        output.WriteRawTag(58);
        output.WriteMessage(Netbios);
      }
      if (bonjour_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Bonjour);
      }
      upnp_.WriteTo(ref output, _repeated_upnp_codec);
      if (snmp_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Snmp);
      }
      if (dhcp_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(Dhcp);
      }
      if (dhcp6_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(Dhcp6);
      }
      httpUserAgent_.WriteTo(ref output, _repeated_httpUserAgent_codec);
      httpServer_.WriteTo(ref output, _repeated_httpServer_codec);
      if (ssh_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(Ssh);
      }
      if (telnet_ != null) {
        // Field 16 gives tag 130, which is too large for one varint byte. The low seven bits (2)
        // plus the continuation bit make 130, and 130 >> 7 = 1, hence the bytes 130, 1.
        output.WriteRawTag(130, 1);
        output.WriteMessage(Telnet);
      }
      if (ftp_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(Ftp);
      }
      if (smtp_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(Smtp);
      }
      if (smb_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(Smb);
      }
      if (sip_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(Sip);
      }
      if (lldp_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(Lldp);
      }
      if (jarm_ != null) {
        _single_jarm_codec.WriteTagAndValue(ref output, Jarm);
      }
      if (userCustom_ != null) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(UserCustom);
      }
      if (otInfo_ != null) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(OtInfo);
      }
      // CsWmiInfo and the other four fields numbered 25 to 29 are written here, after OtInfo (24)
      // and before Cdp (30), keeping the output sorted by number even though they are declared
      // earlier. Their tags run 202, 210, 218, 226, 234, each with a second byte of 1.
      if (csWmiInfo_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(CsWmiInfo);
      }
      if (csSccmInfo_ != null) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(CsSccmInfo);
      }
      if (csIntuneInfo_ != null) {
        output.WriteRawTag(218, 1);
        output.WriteMessage(CsIntuneInfo);
      }
      if (csMacInfo_ != null) {
        output.WriteRawTag(226, 1);
        output.WriteMessage(CsMacInfo);
      }
      if (csLinuxInfo_ != null) {
        output.WriteRawTag(234, 1);
        output.WriteMessage(CsLinuxInfo);
      }
      if (cdp_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(Cdp);
      }
      if (fqdn_ != null) {
        _single_fqdn_codec.WriteTagAndValue(ref output, Fqdn);
      }
      ssdp_.WriteTo(ref output, _repeated_ssdp_codec);
      if (ja4_ != null) {
        _single_ja4_codec.WriteTagAndValue(ref output, Ja4);
      }
      if (dicomInfo_ != null) {
        // Tag 274 for field 34: 274 & 127 = 18, plus 128 gives 146, and 274 >> 7 = 2, hence the
        // bytes 146, 2. Hl7Info and PoctInfo follow as 154, 2 and 162, 2.
        output.WriteRawTag(146, 2);
        output.WriteMessage(DicomInfo);
      }
      if (hl7Info_ != null) {
        output.WriteRawTag(154, 2);
        output.WriteMessage(Hl7Info);
      }
      if (poctInfo_ != null) {
        output.WriteRawTag(162, 2);
        output.WriteMessage(PoctInfo);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }
    #endregion

    #region Size
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (ip_ != null) {
        size += _single_ip_codec.CalculateSizeWithTag(Ip);
      }
      if (mac_ != null) {
        size += _single_mac_codec.CalculateSizeWithTag(Mac);
      }
      if (nuid_ != null) {
        size += _single_nuid_codec.CalculateSizeWithTag(Nuid);
      }
      if (hostname_ != null) {
        size += _single_hostname_codec.CalculateSizeWithTag(Hostname);
      }
      if (state_ != null) {
        size += _single_state_codec.CalculateSizeWithTag(State);
      }
      // The codec sizes the whole list. For the packed ports that is one tag, one length and all
      // the varints together; an empty list adds nothing, matching the writer, which emits nothing
      // for it.
      size += tcpPorts_.CalculateSize(_repeated_tcpPorts_codec);
      if (netbios_ != null) {
        // The 1 is the single tag byte that fields 1 to 15 need. ComputeMessageSize covers the
        // length prefix plus the body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Netbios);
      }
      if (bonjour_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Bonjour);
      }
      size += upnp_.CalculateSize(_repeated_upnp_codec);
      if (snmp_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Snmp);
      }
      if (dhcp_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Dhcp);
      }
      if (dhcp6_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Dhcp6);
      }
      size += httpUserAgent_.CalculateSize(_repeated_httpUserAgent_codec);
      size += httpServer_.CalculateSize(_repeated_httpServer_codec);
      if (ssh_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Ssh);
      }
      if (telnet_ != null) {
        // From field 16 on, the constant becomes 2 to match the two tag bytes written. If a field
        // moved across the 15/16 boundary, this constant and its WriteRawTag bytes would have to
        // change together.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Telnet);
      }
      if (ftp_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Ftp);
      }
      if (smtp_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Smtp);
      }
      if (smb_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Smb);
      }
      if (sip_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Sip);
      }
      if (csWmiInfo_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CsWmiInfo);
      }
      if (csSccmInfo_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CsSccmInfo);
      }
      if (csIntuneInfo_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CsIntuneInfo);
      }
      if (csMacInfo_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CsMacInfo);
      }
      if (csLinuxInfo_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CsLinuxInfo);
      }
      if (lldp_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Lldp);
      }
      if (jarm_ != null) {
        size += _single_jarm_codec.CalculateSizeWithTag(Jarm);
      }
      if (userCustom_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UserCustom);
      }
      if (otInfo_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(OtInfo);
      }
      if (cdp_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Cdp);
      }
      if (fqdn_ != null) {
        size += _single_fqdn_codec.CalculateSizeWithTag(Fqdn);
      }
      size += ssdp_.CalculateSize(_repeated_ssdp_codec);
      if (ja4_ != null) {
        size += _single_ja4_codec.CalculateSizeWithTag(Ja4);
      }
      if (dicomInfo_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DicomInfo);
      }
      if (hl7Info_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Hl7Info);
      }
      if (poctInfo_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PoctInfo);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }
    #endregion

    #region Merge
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(DevRecogInputDevice other) {
      if (other == null) {
        return;
      }
      if (other.ip_ != null) {
        // Takes other's value when this field is unset, or when other's value is non-empty.
        // Examples: this "a" with other "" keeps "a"; this null with other "" becomes ""; this "a"
        // with other "b" becomes "b".
        if (ip_ == null || other.Ip != "") {
          Ip = other.Ip;
        }
      }
      if (other.mac_ != null) {
        if (mac_ == null || other.Mac != "") {
          Mac = other.Mac;
        }
      }
      if (other.nuid_ != null) {
        if (nuid_ == null || other.Nuid != "") {
          Nuid = other.Nuid;
        }
      }
      if (other.hostname_ != null) {
        if (hostname_ == null || other.Hostname != "") {
          Hostname = other.Hostname;
        }
      }
      if (other.state_ != null) {
        if (state_ == null || other.State != "") {
          State = other.State;
        }
      }
      // Appends rather than replaces, and keeps duplicates: ports [80] merged with [80, 443] gives
      // [80, 80, 443].
      tcpPorts_.Add(other.tcpPorts_);
      if (other.netbios_ != null) {
        // An empty instance is created first and other's data merged into it, so other's object is
        // not assigned here. When a NetbiosInfo already exists, it keeps any of its values that
        // the nested merge does not overwrite.
        if (netbios_ == null) {
          Netbios = new global::Miletra.DataPlatform.Fingerprints.NetbiosInfo();
        }
        Netbios.MergeFrom(other.Netbios);
      }
      if (other.bonjour_ != null) {
        if (bonjour_ == null) {
          Bonjour = new global::Miletra.DataPlatform.Fingerprints.BonjourInfo();
        }
        Bonjour.MergeFrom(other.Bonjour);
      }
      upnp_.Add(other.upnp_);
      if (other.snmp_ != null) {
        if (snmp_ == null) {
          Snmp = new global::Miletra.DataPlatform.Fingerprints.SnmpInfo();
        }
        Snmp.MergeFrom(other.Snmp);
      }
      if (other.dhcp_ != null) {
        if (dhcp_ == null) {
          Dhcp = new global::Miletra.DataPlatform.Fingerprints.DhcpInfo();
        }
        Dhcp.MergeFrom(other.Dhcp);
      }
      if (other.dhcp6_ != null) {
        if (dhcp6_ == null) {
          Dhcp6 = new global::Miletra.DataPlatform.Fingerprints.Dhcp6Info();
        }
        Dhcp6.MergeFrom(other.Dhcp6);
      }
      httpUserAgent_.Add(other.httpUserAgent_);
      httpServer_.Add(other.httpServer_);
      if (other.ssh_ != null) {
        if (ssh_ == null) {
          Ssh = new global::Miletra.DataPlatform.Fingerprints.ServiceBannerScanInfo();
        }
        Ssh.MergeFrom(other.Ssh);
      }
      if (other.telnet_ != null) {
        if (telnet_ == null) {
          Telnet = new global::Miletra.DataPlatform.Fingerprints.ServiceBannerScanInfo();
        }
        Telnet.MergeFrom(other.Telnet);
      }
      if (other.ftp_ != null) {
        if (ftp_ == null) {
          Ftp = new global::Miletra.DataPlatform.Fingerprints.ServiceBannerScanInfo();
        }
        Ftp.MergeFrom(other.Ftp);
      }
      if (other.smtp_ != null) {
        if (smtp_ == null) {
          Smtp = new global::Miletra.DataPlatform.Fingerprints.ServiceBannerScanInfo();
        }
        Smtp.MergeFrom(other.Smtp);
      }
      if (other.smb_ != null) {
        if (smb_ == null) {
          Smb = new global::Miletra.DataPlatform.Fingerprints.SmbInfo();
        }
        Smb.MergeFrom(other.Smb);
      }
      if (other.sip_ != null) {
        if (sip_ == null) {
          Sip = new global::Miletra.DataPlatform.Fingerprints.SipInfo();
        }
        Sip.MergeFrom(other.Sip);
      }
      if (other.csWmiInfo_ != null) {
        if (csWmiInfo_ == null) {
          CsWmiInfo = new global::Miletra.DataPlatform.Fingerprints.CredentialScanInfo();
        }
        CsWmiInfo.MergeFrom(other.CsWmiInfo);
      }
      if (other.csSccmInfo_ != null) {
        if (csSccmInfo_ == null) {
          CsSccmInfo = new global::Miletra.DataPlatform.Fingerprints.CredentialScanInfo();
        }
        CsSccmInfo.MergeFrom(other.CsSccmInfo);
      }
      if (other.csIntuneInfo_ != null) {
        if (csIntuneInfo_ == null) {
          CsIntuneInfo = new global::Miletra.DataPlatform.Fingerprints.CredentialScanInfo();
        }
        CsIntuneInfo.MergeFrom(other.CsIntuneInfo);
      }
      if (other.csMacInfo_ != null) {
        if (csMacInfo_ == null) {
          CsMacInfo = new global::Miletra.DataPlatform.Fingerprints.CredentialScanInfo();
        }
        CsMacInfo.MergeFrom(other.CsMacInfo);
      }
      if (other.csLinuxInfo_ != null) {
        if (csLinuxInfo_ == null) {
          CsLinuxInfo = new global::Miletra.DataPlatform.Fingerprints.CredentialScanInfo();
        }
        CsLinuxInfo.MergeFrom(other.CsLinuxInfo);
      }
      if (other.lldp_ != null) {
        if (lldp_ == null) {
          Lldp = new global::Miletra.DataPlatform.Fingerprints.LldpInfo();
        }
        Lldp.MergeFrom(other.Lldp);
      }
      if (other.jarm_ != null) {
        if (jarm_ == null || other.Jarm != "") {
          Jarm = other.Jarm;
        }
      }
      if (other.userCustom_ != null) {
        if (userCustom_ == null) {
          UserCustom = new global::Miletra.DataPlatform.Fingerprints.UserCustom();
        }
        UserCustom.MergeFrom(other.UserCustom);
      }
      if (other.otInfo_ != null) {
        if (otInfo_ == null) {
          OtInfo = new global::Miletra.DataPlatform.Fingerprints.OtInfo();
        }
        OtInfo.MergeFrom(other.OtInfo);
      }
      if (other.cdp_ != null) {
        if (cdp_ == null) {
          Cdp = new global::Miletra.DataPlatform.Fingerprints.CdpInfo();
        }
        Cdp.MergeFrom(other.Cdp);
      }
      if (other.fqdn_ != null) {
        if (fqdn_ == null || other.Fqdn != "") {
          Fqdn = other.Fqdn;
        }
      }
      ssdp_.Add(other.ssdp_);
      if (other.ja4_ != null) {
        if (ja4_ == null || other.Ja4 != "") {
          Ja4 = other.Ja4;
        }
      }
      if (other.dicomInfo_ != null) {
        if (dicomInfo_ == null) {
          DicomInfo = new global::Miletra.DataPlatform.Fingerprints.DicomInfo();
        }
        DicomInfo.MergeFrom(other.DicomInfo);
      }
      if (other.hl7Info_ != null) {
        if (hl7Info_ == null) {
          Hl7Info = new global::Miletra.DataPlatform.Fingerprints.Hl7Info();
        }
        Hl7Info.MergeFrom(other.Hl7Info);
      }
      if (other.poctInfo_ != null) {
        if (poctInfo_ == null) {
          PoctInfo = new global::Miletra.DataPlatform.Fingerprints.PoctInfo();
        }
        PoctInfo.MergeFrom(other.PoctInfo);
      }
      // The static helper returns the combined set. The result is assigned back because this side
      // may still be null when the first unknown fields arrive from other.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag without a case is copied, tag and value, into the unknown set instead of
            // causing an error. The set is created lazily here, which is why _unknownFields can be
            // null.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            string value = _single_ip_codec.Read(ref input);
            // Same rule as MergeFrom: a later occurrence of field 1 replaces an earlier value
            // unless the new value is "", and "" only fills a field that is still unset.
            if (ip_ == null || value != "") {
              Ip = value;
            }
            break;
          }
          case 18: {
            string value = _single_mac_codec.Read(ref input);
            if (mac_ == null || value != "") {
              Mac = value;
            }
            break;
          }
          case 26: {
            string value = _single_nuid_codec.Read(ref input);
            if (nuid_ == null || value != "") {
              Nuid = value;
            }
            break;
          }
          case 34: {
            string value = _single_hostname_codec.Read(ref input);
            if (hostname_ == null || value != "") {
              Hostname = value;
            }
            break;
          }
          case 42: {
            string value = _single_state_codec.Read(ref input);
            if (state_ == null || value != "") {
              State = value;
            }
            break;
          }
          // 50 is the packed form and 48 the one-value-per-tag varint form of field 6.
          // AddEntriesFrom appends in either case, so both encodings of the same ports parse to
          // the same list.
          case 50:
          case 48: {
            tcpPorts_.AddEntriesFrom(ref input, _repeated_tcpPorts_codec);
            break;
          }
          case 58: {
            // If Netbios already exists, from an earlier tag 58 or from a prior merge, ReadMessage
            // merges the new bytes into that instance rather than replacing it.
            if (netbios_ == null) {
              Netbios = new global::Miletra.DataPlatform.Fingerprints.NetbiosInfo();
            }
            input.ReadMessage(Netbios);
            break;
          }
          case 66: {
            if (bonjour_ == null) {
              Bonjour = new global::Miletra.DataPlatform.Fingerprints.BonjourInfo();
            }
            input.ReadMessage(Bonjour);
            break;
          }
          case 74: {
            // Each occurrence of tag 74 appends one more UPnPInfo, so the order of the list
            // follows the order of the input.
            upnp_.AddEntriesFrom(ref input, _repeated_upnp_codec);
            break;
          }
          case 82: {
            if (snmp_ == null) {
              Snmp = new global::Miletra.DataPlatform.Fingerprints.SnmpInfo();
            }
            input.ReadMessage(Snmp);
            break;
          }
          case 90: {
            if (dhcp_ == null) {
              Dhcp = new global::Miletra.DataPlatform.Fingerprints.DhcpInfo();
            }
            input.ReadMessage(Dhcp);
            break;
          }
          case 98: {
            if (dhcp6_ == null) {
              Dhcp6 = new global::Miletra.DataPlatform.Fingerprints.Dhcp6Info();
            }
            input.ReadMessage(Dhcp6);
            break;
          }
          case 106: {
            httpUserAgent_.AddEntriesFrom(ref input, _repeated_httpUserAgent_codec);
            break;
          }
          case 114: {
            httpServer_.AddEntriesFrom(ref input, _repeated_httpServer_codec);
            break;
          }
          case 122: {
            if (ssh_ == null) {
              Ssh = new global::Miletra.DataPlatform.Fingerprints.ServiceBannerScanInfo();
            }
            input.ReadMessage(Ssh);
            break;
          }
          // 130 is the decoded tag for field 16, not its first byte; ReadTag has already combined
          // the bytes 130, 1 back into 130.
          case 130: {
            if (telnet_ == null) {
              Telnet = new global::Miletra.DataPlatform.Fingerprints.ServiceBannerScanInfo();
            }
            input.ReadMessage(Telnet);
            break;
          }
          case 138: {
            if (ftp_ == null) {
              Ftp = new global::Miletra.DataPlatform.Fingerprints.ServiceBannerScanInfo();
            }
            input.ReadMessage(Ftp);
            break;
          }
          case 146: {
            if (smtp_ == null) {
              Smtp = new global::Miletra.DataPlatform.Fingerprints.ServiceBannerScanInfo();
            }
            input.ReadMessage(Smtp);
            break;
          }
          case 154: {
            if (smb_ == null) {
              Smb = new global::Miletra.DataPlatform.Fingerprints.SmbInfo();
            }
            input.ReadMessage(Smb);
            break;
          }
          case 162: {
            if (sip_ == null) {
              Sip = new global::Miletra.DataPlatform.Fingerprints.SipInfo();
            }
            input.ReadMessage(Sip);
            break;
          }
          case 170: {
            if (lldp_ == null) {
              Lldp = new global::Miletra.DataPlatform.Fingerprints.LldpInfo();
            }
            input.ReadMessage(Lldp);
            break;
          }
          case 178: {
            string value = _single_jarm_codec.Read(ref input);
            if (jarm_ == null || value != "") {
              Jarm = value;
            }
            break;
          }
          case 186: {
            if (userCustom_ == null) {
              UserCustom = new global::Miletra.DataPlatform.Fingerprints.UserCustom();
            }
            input.ReadMessage(UserCustom);
            break;
          }
          case 194: {
            if (otInfo_ == null) {
              OtInfo = new global::Miletra.DataPlatform.Fingerprints.OtInfo();
            }
            input.ReadMessage(OtInfo);
            break;
          }
          // Cases 202 to 234 read the credential fields 25 to 29, each (n << 3) | 2: 25 gives 202
          // and 29 gives 234. The switch order does not matter, since each tag matches only its
          // own case.
          case 202: {
            if (csWmiInfo_ == null) {
              CsWmiInfo = new global::Miletra.DataPlatform.Fingerprints.CredentialScanInfo();
            }
            input.ReadMessage(CsWmiInfo);
            break;
          }
          case 210: {
            if (csSccmInfo_ == null) {
              CsSccmInfo = new global::Miletra.DataPlatform.Fingerprints.CredentialScanInfo();
            }
            input.ReadMessage(CsSccmInfo);
            break;
          }
          case 218: {
            if (csIntuneInfo_ == null) {
              CsIntuneInfo = new global::Miletra.DataPlatform.Fingerprints.CredentialScanInfo();
            }
            input.ReadMessage(CsIntuneInfo);
            break;
          }
          case 226: {
            if (csMacInfo_ == null) {
              CsMacInfo = new global::Miletra.DataPlatform.Fingerprints.CredentialScanInfo();
            }
            input.ReadMessage(CsMacInfo);
            break;
          }
          case 234: {
            if (csLinuxInfo_ == null) {
              CsLinuxInfo = new global::Miletra.DataPlatform.Fingerprints.CredentialScanInfo();
            }
            input.ReadMessage(CsLinuxInfo);
            break;
          }
          case 242: {
            if (cdp_ == null) {
              Cdp = new global::Miletra.DataPlatform.Fingerprints.CdpInfo();
            }
            input.ReadMessage(Cdp);
            break;
          }
          case 250: {
            string value = _single_fqdn_codec.Read(ref input);
            if (fqdn_ == null || value != "") {
              Fqdn = value;
            }
            break;
          }
          case 258: {
            ssdp_.AddEntriesFrom(ref input, _repeated_ssdp_codec);
            break;
          }
          case 266: {
            string value = _single_ja4_codec.Read(ref input);
            if (ja4_ == null || value != "") {
              Ja4 = value;
            }
            break;
          }
          // 274, 282 and 290 are fields 34, 35 and 36. Like every field from 16 up, their tags
          // take two bytes on the wire, written as (146, 2), (154, 2) and (162, 2).
          case 274: {
            if (dicomInfo_ == null) {
              DicomInfo = new global::Miletra.DataPlatform.Fingerprints.DicomInfo();
            }
            input.ReadMessage(DicomInfo);
            break;
          }
          case 282: {
            if (hl7Info_ == null) {
              Hl7Info = new global::Miletra.DataPlatform.Fingerprints.Hl7Info();
            }
            input.ReadMessage(Hl7Info);
            break;
          }
          // This is the last recognized case. A new field number needs its own case here and
          // matching code in InternalWriteTo, CalculateSize, MergeFrom, Equals, GetHashCode and
          // the copy constructor. Without the case, its data would be kept in _unknownFields
          // instead.
          case 290: {
            if (poctInfo_ == null) {
              PoctInfo = new global::Miletra.DataPlatform.Fingerprints.PoctInfo();
            }
            input.ReadMessage(PoctInfo);
            break;
          }
        }
      }
    }
    #endregion

  }

}

#endregion Designer generated code
