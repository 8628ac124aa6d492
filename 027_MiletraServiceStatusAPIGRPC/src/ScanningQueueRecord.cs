/*
 * Holds one queue entry as a protocol buffers message: a 64-bit id, target, scan server and IP
 * address strings, a primary flag and a ScanType state. Parsing enters through Parser or
 * MergeFrom(CodedInputStream) and ends in InternalMergeFrom; writing enters through WriteTo and
 * ends in InternalWriteTo. CalculateSize must predict exactly the bytes InternalWriteTo emits. The
 * string properties never hold null, so an empty string stands for absent. Empty strings, zero,
 * false and UnknownUnspecified are skipped on the wire, in GetHashCode and in MergeFrom. Tags with
 * no matching case are kept in _unknownFields and written back after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Miletra.ServiceStatusAPI.GRPC {

public sealed class ScanningQueueRecord : pb::IMessage<ScanningQueueRecord>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser; its factory yields an empty record for InternalMergeFrom to fill.
  /// </summary>
  private static readonly pb::MessageParser<ScanningQueueRecord> _parser = new pb::MessageParser<ScanningQueueRecord>(() => new ScanningQueueRecord());
  /// <summary>
  /// Null until unknown data is read or merged in; null means there is none.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<ScanningQueueRecord> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1 picks the second entry of the shared reflection descriptor's message list, by
    // position.
    get { return global::Miletra.ServiceStatusAPI.GRPC.ServicestatusReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public ScanningQueueRecord() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public ScanningQueueRecord(ScanningQueueRecord other) : this() {
    // Strings are immutable, so copying their references already gives an independent copy.
    id_ = other.id_;
    target_ = other.target_;
    scanServer_ = other.scanServer_;
    isPrimary_ = other.isPrimary_;
    scanType_ = other.scanType_;
    ipAddress_ = other.ipAddress_;
    // Unknown fields are cloned so they survive Clone.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public ScanningQueueRecord Clone() {
    return new ScanningQueueRecord(this);
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private long id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public long Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "target" field.</summary>
  public const int TargetFieldNumber = 2;
  /// <summary>
  /// Starts as the empty string, not null, so the Length checks below never meet null.
  /// </summary>
  private string target_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string Target {
    get { return target_; }
    set {
      // CheckNotNull throws ArgumentNullException for null, which keeps the never-null rule the
      // Length checks rely on; assign "" to clear the field.
      target_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "scan_server" field.</summary>
  public const int ScanServerFieldNumber = 3;
  private string scanServer_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string ScanServer {
    get { return scanServer_; }
    set {
      scanServer_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "is_primary" field.</summary>
  public const int IsPrimaryFieldNumber = 4;
  private bool isPrimary_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool IsPrimary {
    get { return isPrimary_; }
    set {
      isPrimary_ = value;
    }
  }

  /// <summary>Field number for the "scan_type" field.</summary>
  public const int ScanTypeFieldNumber = 5;
  /// <summary>
  /// Zero is UnknownUnspecified, the default that is never written.
  /// </summary>
  private global::Miletra.ServiceStatusAPI.GRPC.ScanningQueueRecord.Types.ScanType scanType_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Miletra.ServiceStatusAPI.GRPC.ScanningQueueRecord.Types.ScanType ScanType {
    get { return scanType_; }
    set {
      scanType_ = value;
    }
  }

  /// <summary>Field number for the "ip_address" field.</summary>
  public const int IpAddressFieldNumber = 6;
  private string ipAddress_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string IpAddress {
    get { return ipAddress_; }
    set {
      ipAddress_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    // Arguments of another type, and null, become null through the cast and compare unequal.
    return Equals(other as ScanningQueueRecord);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(ScanningQueueRecord other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    // String == compares ordinally and case-sensitively, so "Host" and "host" differ.
    if (Target != other.Target) return false;
    if (ScanServer != other.ScanServer) return false;
    if (IsPrimary != other.IsPrimary) return false;
    if (ScanType != other.ScanType) return false;
    if (IpAddress != other.IpAddress) return false;
    // Equal when both unknown-field sets are null; otherwise the sets' own equality decides.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    if (Id != 0L) hash ^= Id.GetHashCode();
    // Empty strings are skipped like other defaults, so a record with every field at its default
    // hashes to 1.
    if (Target.Length != 0) hash ^= Target.GetHashCode();
    if (ScanServer.Length != 0) hash ^= ScanServer.GetHashCode();
    if (IsPrimary != false) hash ^= IsPrimary.GetHashCode();
    if (ScanType != 0) hash ^= ScanType.GetHashCode();
    if (IpAddress.Length != 0) hash ^= IpAddress.GetHashCode();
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
    // WriteRawMessage reaches InternalWriteTo below through the IBufferMessage interface.
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Tag 8 is field 1 as a varint; a negative Id is sign-extended and takes 10 bytes.
    if (Id != 0L) {
      output.WriteRawTag(8);
      output.WriteInt64(Id);
    }
    if (Target.Length != 0) {
      // Tags 18, 26 and 50 are fields 2, 3 and 6 with wire type 2: a length prefix followed by the
      // UTF-8 bytes.
      output.WriteRawTag(18);
      output.WriteString(Target);
    }
    if (ScanServer.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(ScanServer);
    }
    if (IsPrimary != false) {
      // Tag 32 is field 4 as a varint; only true is ever written, as the single byte 1.
      output.WriteRawTag(32);
      output.WriteBool(IsPrimary);
    }
    if (ScanType != 0) {
      // Tag 40 is field 5; the enum travels as its int value.
      output.WriteRawTag(40);
      output.WriteEnum((int) ScanType);
    }
    if (IpAddress.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(IpAddress);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    // Follows InternalWriteTo: one tag byte per present field plus that field's value size.
    int size = 0;
    if (Id != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Id);
    }
    if (Target.Length != 0) {
      // ComputeStringSize counts the length prefix and the UTF-8 bytes, so Target "abc" gives 1 +
      // 3, which makes 5 bytes with the tag.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Target);
    }
    if (ScanServer.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ScanServer);
    }
    if (IsPrimary != false) {
      // A true IsPrimary always costs 2 bytes: tag 32 and the value 1.
      size += 1 + 1;
    }
    if (ScanType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ScanType);
    }
    if (IpAddress.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(IpAddress);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(ScanningQueueRecord other) {
    // A null source changes nothing.
    if (other == null) {
      return;
    }
    // Only non-default source values overwrite, so zero, empty or false in the source leave this
    // record unchanged and a merge cannot clear a field.
    if (other.Id != 0L) {
      Id = other.Id;
    }
    if (other.Target.Length != 0) {
      Target = other.Target;
    }
    if (other.ScanServer.Length != 0) {
      ScanServer = other.ScanServer;
    }
    if (other.IsPrimary != false) {
      IsPrimary = other.IsPrimary;
    }
    if (other.ScanType != 0) {
      ScanType = other.ScanType;
    }
    if (other.IpAddress.Length != 0) {
      IpAddress = other.IpAddress;
    }
    // Unknown fields from both records are combined.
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
    // Loops until ReadTag returns 0 at the end of the input or of the enclosing message.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
          // A tag with no case, including a known field number with the wrong wire type, goes to
          // _unknownFields.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            Id = input.ReadInt64();
            break;
          }
          case 18: {
            // Assigning through the property applies the null check, and a repeated occurrence in
            // the input leaves the last value.
            Target = input.ReadString();
            break;
          }
          case 26: {
            ScanServer = input.ReadString();
            break;
          }
          case 32: {
            IsPrimary = input.ReadBool();
            break;
          }
          case 40: {
            // The cast keeps numbers with no named member, so for example 12 becomes ScanType 12
            // rather than raising an error.
            ScanType = (global::Miletra.ServiceStatusAPI.GRPC.ScanningQueueRecord.Types.ScanType) input.ReadEnum();
            break;
          }
          case 50: {
            IpAddress = input.ReadString();
            break;
          }
        }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the ScanningQueueRecord message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static class Types {
    /// <summary>
    /// Queue and processing states for ScanType; only the numbers travel in binary form, and
    /// OriginalName supplies the names JSON formatting such as ToString uses.
    /// </summary>
    public enum ScanType {
      [pbr::OriginalName("SCAN_TYPE_UNKNOWN_UNSPECIFIED")] UnknownUnspecified = 0,
      [pbr::OriginalName("SCAN_TYPE_IN_QUEUE")] InQueue = 1,
      [pbr::OriginalName("SCAN_TYPE_IN_PROCESS")] InProcess = 2,
      [pbr::OriginalName("SCAN_TYPE_IN_IP_QUEUE")] InIpQueue = 3,
      [pbr::OriginalName("SCAN_TYPE_IN_IP_PROCESS")] InIpProcess = 4,
      [pbr::OriginalName("SCAN_TYPE_NO_ACTION")] NoAction = 5,
      [pbr::OriginalName("SCAN_TYPE_IN_INSTALL_QUEUE")] InInstallQueue = 6,
      [pbr::OriginalName("SCAN_TYPE_IN_INSTALL_PROCESS")] InInstallProcess = 7,
      [pbr::OriginalName("SCAN_TYPE_ALTERNATIVE_SCAN")] AlternativeScan = 8,
      [pbr::OriginalName("SCAN_TYPE_LS_AGENT_AND_LS_PUSH")] LsAgentAndLsPush = 9,
    }
  }
  #endregion
}

}

#endregion Designer generated code
