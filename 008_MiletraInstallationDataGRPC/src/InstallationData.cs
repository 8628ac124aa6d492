/*
 * Defines two protocol buffer message types. ScanServerData holds one scan server's name, version,
 * status, asset counts, last-scan details, primary flag, id, type and a list of error strings.
 * SendInstallationDataRequest wraps a single InstallationDataMessage. Each type writes itself
 * through InternalWriteTo, predicts that byte count in CalculateSize, and parses through
 * InternalMergeFrom, which reads tags until the input ends and sends each one to a field or to the
 * unknown-field set. Fields left at their default value are not written, hashed or merged, so a
 * default field and an absent field are indistinguishable.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Miletra.InstallationData.GRPC {
#region Messages
/// <summary>
/// Message with eleven single-valued fields and one repeated string field. All string fields start
/// as "" and their setters reject null, so the Length checks in the methods below never see null.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
public sealed class ScanServerData : pb::IMessage<ScanServerData>
    , pb::IBufferMessage
{
  /// <summary>
  /// The factory lambda gives the parser a fresh, empty instance for every parse, so parsed
  /// messages never share state.
  /// </summary>
  private static readonly pb::MessageParser<ScanServerData> _parser = new pb::MessageParser<ScanServerData>(() => new ScanServerData());
  /// <summary>
  /// Stays null until parsing or merging meets a tag this type does not know. Keeping those fields
  /// lets a message be re-serialized without losing data it could not interpret.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<ScanServerData> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 2 is this message's position in the file descriptor's message list.
    // SendInstallationDataRequest uses index 3, so reordering messages in the schema changes both.
    get { return global::Miletra.InstallationData.GRPC.InstallationDataReflection.Descriptor.MessageTypes[2]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public ScanServerData() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public ScanServerData(ScanServerData other) : this() {
    // Strings are immutable, so copying the references is enough. The repeated list and unknown
    // fields are cloned below so the copy can be changed without touching the source.
    scanServerName_ = other.scanServerName_;
    scanServerVersion_ = other.scanServerVersion_;
    scanServerStatus_ = other.scanServerStatus_;
    scanServerStatusDescription_ = other.scanServerStatusDescription_;
    totalScannedAssets_ = other.totalScannedAssets_;
    newAssetsLast30Days_ = other.newAssetsLast30Days_;
    lastScannedAt_ = other.lastScannedAt_;
    lastScannedMessage_ = other.lastScannedMessage_;
    isPrimary_ = other.isPrimary_;
    scanServerId_ = other.scanServerId_;
    scanServerType_ = other.scanServerType_;
    // Cloning gives the copy its own list, so adding to or removing from Errors on one instance
    // does not show in the other.
    errors_ = other.errors_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public ScanServerData Clone() {
    // Same deep copy as the copy constructor. Only the repeated list and unknown fields need new
    // storage; every other field is a value or an immutable string.
    return new ScanServerData(this);
  }

  /// <summary>Field number for the "scan_server_name" field.</summary>
  public const int ScanServerNameFieldNumber = 1;
  /// <summary>
  /// Starts as "" rather than null. Equals, GetHashCode, CalculateSize and InternalWriteTo all read
  /// Length without a null check, so this default must be kept.
  /// </summary>
  private string scanServerName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string ScanServerName {
    get { return scanServerName_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, which keeps the non-null rule for every
      // path that assigns this property, parsing included. To clear the field, assign "".
      scanServerName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "scan_server_version" field.</summary>
  public const int ScanServerVersionFieldNumber = 2;
  private string scanServerVersion_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string ScanServerVersion {
    get { return scanServerVersion_; }
    set {
      scanServerVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "scan_server_status" field.</summary>
  public const int ScanServerStatusFieldNumber = 3;
  /// <summary>
  /// 0 is the enum's default. A value of 0 is treated as unset: it is skipped on write and never
  /// overwrites a value during MergeFrom.
  /// </summary>
  private global::Miletra.InstallationData.GRPC.ScanServerStatus scanServerStatus_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Miletra.InstallationData.GRPC.ScanServerStatus ScanServerStatus {
    get { return scanServerStatus_; }
    set {
      scanServerStatus_ = value;
    }
  }

  /// <summary>Field number for the "scan_server_status_description" field.</summary>
  public const int ScanServerStatusDescriptionFieldNumber = 4;
  private string scanServerStatusDescription_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string ScanServerStatusDescription {
    get { return scanServerStatusDescription_; }
    set {
      scanServerStatusDescription_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "total_scanned_assets" field.</summary>
  public const int TotalScannedAssetsFieldNumber = 5;
  /// <summary>
  /// A long written as a varint. Zero is the default and is not written. A negative value is
  /// encoded as ten bytes on the wire.
  /// </summary>
  private long totalScannedAssets_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public long TotalScannedAssets {
    get { return totalScannedAssets_; }
    set {
      totalScannedAssets_ = value;
    }
  }

  /// <summary>Field number for the "new_assets_last_30_days" field.</summary>
  public const int NewAssetsLast30DaysFieldNumber = 6;
  private long newAssetsLast30Days_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public long NewAssetsLast30Days {
    get { return newAssetsLast30Days_; }
    set {
      newAssetsLast30Days_ = value;
    }
  }

  /// <summary>Field number for the "last_scanned_at" field.</summary>
  public const int LastScannedAtFieldNumber = 7;
  private string lastScannedAt_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string LastScannedAt {
    get { return lastScannedAt_; }
    set {
      lastScannedAt_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "last_scanned_message" field.</summary>
  public const int LastScannedMessageFieldNumber = 8;
  private string lastScannedMessage_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string LastScannedMessage {
    get { return lastScannedMessage_; }
    set {
      lastScannedMessage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "is_primary" field.</summary>
  public const int IsPrimaryFieldNumber = 9;
  private bool isPrimary_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool IsPrimary {
    get { return isPrimary_; }
    set {
      isPrimary_ = value;
    }
  }

  /// <summary>Field number for the "scan_server_id" field.</summary>
  public const int ScanServerIdFieldNumber = 10;
  private string scanServerId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string ScanServerId {
    get { return scanServerId_; }
    set {
      scanServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "scan_server_type" field.</summary>
  public const int ScanServerTypeFieldNumber = 11;
  private global::Miletra.InstallationData.GRPC.ScanServerType scanServerType_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Miletra.InstallationData.GRPC.ScanServerType ScanServerType {
    get { return scanServerType_; }
    set {
      scanServerType_ = value;
    }
  }

  /// <summary>Field number for the "errors" field.</summary>
  public const int ErrorsFieldNumber = 12;
  /// <summary>
  /// The codec carries tag 98, which is field 12 shifted left three bits plus wire type 2
  /// (length-delimited): (12 &lt;&lt; 3) | 2 = 98. The codec writes that tag before every list
  /// entry.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_errors_codec
      = pb::FieldCodec.ForString(98);
  /// <summary>
  /// Readonly with a getter only. Callers edit the list in place and cannot replace it, so the
  /// reference the codec and Clone rely on never changes.
  /// </summary>
  private readonly pbc::RepeatedField<string> errors_ = new pbc::RepeatedField<string>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public pbc::RepeatedField<string> Errors {
    get { return errors_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as ScanServerData);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(ScanServerData other) {
    // A null argument, including a non-ScanServerData object passed through Equals(object),
    // compares unequal. Comparing an instance with itself returns true without checking any
    // fields.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // String fields compare by value through the != operator. Every field must match, in any order
    // of checks, for equality.
    if (ScanServerName != other.ScanServerName) return false;
    if (ScanServerVersion != other.ScanServerVersion) return false;
    if (ScanServerStatus != other.ScanServerStatus) return false;
    if (ScanServerStatusDescription != other.ScanServerStatusDescription) return false;
    if (TotalScannedAssets != other.TotalScannedAssets) return false;
    if (NewAssetsLast30Days != other.NewAssetsLast30Days) return false;
    if (LastScannedAt != other.LastScannedAt) return false;
    if (LastScannedMessage != other.LastScannedMessage) return false;
    if (IsPrimary != other.IsPrimary) return false;
    if (ScanServerId != other.ScanServerId) return false;
    if (ScanServerType != other.ScanServerType) return false;
    // RepeatedField equality compares entries in order. The lists ["a","b"] and ["b","a"] are
    // therefore unequal.
    if(!errors_.Equals(other.errors_)) return false;
    // Unknown fields take part in equality. Two messages with equal known fields still differ if
    // one kept an unrecognized field the other lacks.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only fields that differ from their default. An all-default message
    // with an empty list and no unknown fields hashes from 1 and the empty list alone, so default
    // and absent fields hash the same, as Equals requires.
    int hash = 1;
    if (ScanServerName.Length != 0) hash ^= ScanServerName.GetHashCode();
    if (ScanServerVersion.Length != 0) hash ^= ScanServerVersion.GetHashCode();
    if (ScanServerStatus != 0) hash ^= ScanServerStatus.GetHashCode();
    if (ScanServerStatusDescription.Length != 0) hash ^= ScanServerStatusDescription.GetHashCode();
    if (TotalScannedAssets != 0L) hash ^= TotalScannedAssets.GetHashCode();
    if (NewAssetsLast30Days != 0L) hash ^= NewAssetsLast30Days.GetHashCode();
    if (LastScannedAt.Length != 0) hash ^= LastScannedAt.GetHashCode();
    if (LastScannedMessage.Length != 0) hash ^= LastScannedMessage.GetHashCode();
    if (IsPrimary != false) hash ^= IsPrimary.GetHashCode();
    if (ScanServerId.Length != 0) hash ^= ScanServerId.GetHashCode();
    if (ScanServerType != 0) hash ^= ScanServerType.GetHashCode();
    // The list is always mixed in, even when empty, because its hash does not depend on a default
    // check.
    hash ^= errors_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // Produces a JSON rendering meant for logs and debugging, not a format for parsing back.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage calls InternalWriteTo below with a WriteContext over this stream.
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each tag is field number shifted left three bits, OR'd with the wire type. For name, (1 <<
    // 3) | 2 = 10; for status, (3 << 3) | 0 = 24. Fields are written in field-number order, and
    // default values are left out.
    if (ScanServerName.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(ScanServerName);
    }
    if (ScanServerVersion.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(ScanServerVersion);
    }
    if (ScanServerStatus != 0) {
      output.WriteRawTag(24);
      // The enum goes out as its int value. A value with no named member is still written
      // unchanged.
      output.WriteEnum((int) ScanServerStatus);
    }
    if (ScanServerStatusDescription.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(ScanServerStatusDescription);
    }
    if (TotalScannedAssets != 0L) {
      output.WriteRawTag(40);
      output.WriteInt64(TotalScannedAssets);
    }
    if (NewAssetsLast30Days != 0L) {
      output.WriteRawTag(48);
      output.WriteInt64(NewAssetsLast30Days);
    }
    if (LastScannedAt.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(LastScannedAt);
    }
    if (LastScannedMessage.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(LastScannedMessage);
    }
    // Tag 72 is (9 << 3) | 0. Only true is written, because false is the default.
    if (IsPrimary != false) {
      output.WriteRawTag(72);
      output.WriteBool(IsPrimary);
    }
    if (ScanServerId.Length != 0) {
      output.WriteRawTag(82);
      output.WriteString(ScanServerId);
    }
    if (ScanServerType != 0) {
      output.WriteRawTag(88);
      output.WriteEnum((int) ScanServerType);
    }
    // Writes one tag-98 record per string. An empty list writes nothing.
    errors_.WriteTo(ref output, _repeated_errors_codec);
    // Unknown fields are written last, after all known fields, so the bytes read in are carried
    // out again.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    // Must match exactly what InternalWriteTo emits. The 1 added for each field is its tag, and
    // every tag here is below 128, so each fits in one varint byte.
    int size = 0;
    if (ScanServerName.Length != 0) {
      // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For "abc" that is 1 + 3 =
      // 4, so the field adds 1 + 4 = 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ScanServerName);
    }
    if (ScanServerVersion.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ScanServerVersion);
    }
    if (ScanServerStatus != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ScanServerStatus);
    }
    if (ScanServerStatusDescription.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ScanServerStatusDescription);
    }
    if (TotalScannedAssets != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(TotalScannedAssets);
    }
    if (NewAssetsLast30Days != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(NewAssetsLast30Days);
    }
    if (LastScannedAt.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(LastScannedAt);
    }
    if (LastScannedMessage.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(LastScannedMessage);
    }
    if (IsPrimary != false) {
      // One tag byte plus one byte for the varint true.
      size += 1 + 1;
    }
    if (ScanServerId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ScanServerId);
    }
    if (ScanServerType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ScanServerType);
    }
    // Adds, for each entry, one tag byte plus its length prefix and bytes. An empty list adds 0.
    size += errors_.CalculateSize(_repeated_errors_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(ScanServerData other) {
    // A null source is ignored rather than rejected.
    if (other == null) {
      return;
    }
    // A field in other overwrites this one only when it is non-default. A merge can set values but
    // can never reset one to "", 0 or false.
    if (other.ScanServerName.Length != 0) {
      ScanServerName = other.ScanServerName;
    }
    if (other.ScanServerVersion.Length != 0) {
      ScanServerVersion = other.ScanServerVersion;
    }
    if (other.ScanServerStatus != 0) {
      ScanServerStatus = other.ScanServerStatus;
    }
    if (other.ScanServerStatusDescription.Length != 0) {
      ScanServerStatusDescription = other.ScanServerStatusDescription;
    }
    if (other.TotalScannedAssets != 0L) {
      TotalScannedAssets = other.TotalScannedAssets;
    }
    if (other.NewAssetsLast30Days != 0L) {
      NewAssetsLast30Days = other.NewAssetsLast30Days;
    }
    if (other.LastScannedAt.Length != 0) {
      LastScannedAt = other.LastScannedAt;
    }
    if (other.LastScannedMessage.Length != 0) {
      LastScannedMessage = other.LastScannedMessage;
    }
    if (other.IsPrimary != false) {
      IsPrimary = other.IsPrimary;
    }
    if (other.ScanServerId.Length != 0) {
      ScanServerId = other.ScanServerId;
    }
    if (other.ScanServerType != 0) {
      ScanServerType = other.ScanServerType;
    }
    // Entries are appended, not replaced. Merging a message with errors ["x"] into one with ["y"]
    // gives ["y","x"].
    errors_.Add(other.errors_);
    // Combines both unknown-field sets. The result stays null when both are null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage runs InternalMergeFrom below. Parsing merges into the current values rather
    // than clearing them first.
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. A scalar tag seen twice
    // keeps the last value read.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // A tag with no matching case is stored as an unknown field, not dropped, so newer
            // senders' fields survive a round trip through this type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // The case labels are the same tag values InternalWriteTo writes; each field's number
          // and wire type must agree between the two methods.
          case 10: {
            ScanServerName = input.ReadString();
            break;
          }
          case 18: {
            ScanServerVersion = input.ReadString();
            break;
          }
          case 24: {
            // The int is cast without a range check, so a number with no named enum member is kept
            // as-is.
            ScanServerStatus = (global::Miletra.InstallationData.GRPC.ScanServerStatus) input.ReadEnum();
            break;
          }
          case 34: {
            ScanServerStatusDescription = input.ReadString();
            break;
          }
          case 40: {
            TotalScannedAssets = input.ReadInt64();
            break;
          }
          case 48: {
            NewAssetsLast30Days = input.ReadInt64();
            break;
          }
          case 58: {
            LastScannedAt = input.ReadString();
            break;
          }
          case 66: {
            LastScannedMessage = input.ReadString();
            break;
          }
          case 72: {
            IsPrimary = input.ReadBool();
            break;
          }
          case 82: {
            ScanServerId = input.ReadString();
            break;
          }
          case 88: {
            ScanServerType = (global::Miletra.InstallationData.GRPC.ScanServerType) input.ReadEnum();
            break;
          }
          case 98: {
            // Each tag-98 record appends one string. The strings go straight into the list, so the
            // property setters' null check is not involved here.
            errors_.AddEntriesFrom(ref input, _repeated_errors_codec);
            break;
          }
        }
    }
  }
}

/// <summary>
/// Request message with one field, a nested InstallationDataMessage that may be null. Null means
/// the field is absent and nothing is written for it.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
public sealed class SendInstallationDataRequest : pb::IMessage<SendInstallationDataRequest>
    , pb::IBufferMessage
{
  private static readonly pb::MessageParser<SendInstallationDataRequest> _parser = new pb::MessageParser<SendInstallationDataRequest>(() => new SendInstallationDataRequest());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<SendInstallationDataRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 3 in the same descriptor list that ScanServerData indexes at 2.
    get { return global::Miletra.InstallationData.GRPC.InstallationDataReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SendInstallationDataRequest() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SendInstallationDataRequest(SendInstallationDataRequest other) : this() {
    // The nested message is deep-copied with its own Clone, so changing the copy's Message does
    // not affect the source. Null stays null.
    message_ = other.message_ != null ? other.message_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SendInstallationDataRequest Clone() {
    return new SendInstallationDataRequest(this);
  }

  /// <summary>Field number for the "message" field.</summary>
  public const int MessageFieldNumber = 1;
  private global::Miletra.InstallationData.GRPC.InstallationDataMessage message_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Miletra.InstallationData.GRPC.InstallationDataMessage Message {
    get { return message_; }
    set {
      // No null check. Assigning null clears the field, and writing, sizing and hashing then skip
      // it.
      message_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as SendInstallationDataRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(SendInstallationDataRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals handles nulls on both sides: two absent messages are equal, and a present one
    // never equals an absent one. Otherwise it delegates to the nested message's Equals.
    if (!object.Equals(Message, other.Message)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    // The nested message adds to the hash only when present, which matches Equals treating two
    // nulls as equal.
    if (message_ != null) hash ^= Message.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Tag 10 is (1 << 3) | 2. WriteMessage adds a length prefix before the nested bytes.
    if (message_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(Message);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (message_ != null) {
      // ComputeMessageSize covers the length prefix and the nested message's own size. The 1 is
      // the tag byte.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Message);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(SendInstallationDataRequest other) {
    if (other == null) {
      return;
    }
    if (other.message_ != null) {
      // An empty message is created when this side has none, so the source's fields can be merged
      // into it.
      if (message_ == null) {
        Message = new global::Miletra.InstallationData.GRPC.InstallationDataMessage();
      }
      // Merges field by field rather than sharing other's instance, so the two requests never
      // point at the same nested object after a merge.
      Message.MergeFrom(other.Message);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // A second tag-10 record merges into the message already read instead of replacing it,
          // so nested fields from both records combine.
          if (message_ == null) {
            Message = new global::Miletra.InstallationData.GRPC.InstallationDataMessage();
          }
          // ReadMessage reads the length prefix and parses only that many bytes into the nested
          // message before this loop continues.
          input.ReadMessage(Message);
          break;
        }
      }
    }
  }
}

#endregion

}

#endregion Designer generated code
