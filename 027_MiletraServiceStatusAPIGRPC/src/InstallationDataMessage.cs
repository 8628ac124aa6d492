/*
 * Holds one installation report as a protocol buffers message. Its fields are an enum for partial
 * or full content, journal size in megabytes and rows, two asset counts, an optional nested
 * DatabaseInfo and a list of ScanServerData entries. Parsing enters through Parser or
 * MergeFrom(CodedInputStream) and ends in InternalMergeFrom; writing enters through WriteTo and
 * ends in InternalWriteTo. CalculateSize must predict exactly the bytes InternalWriteTo emits.
 * Fields at their default value are skipped on the wire, in hashing and in merges. Tags with no
 * matching case are kept in _unknownFields, so a read followed by a write carries them through.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Miletra.ServiceStatusAPI.GRPC {

[global::System.ObsoleteAttribute]
public sealed class InstallationDataMessage : pb::IMessage<InstallationDataMessage>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser; its factory creates an empty message for InternalMergeFrom to fill.
  /// </summary>
  private static readonly pb::MessageParser<InstallationDataMessage> _parser = new pb::MessageParser<InstallationDataMessage>(() => new InstallationDataMessage());
  /// <summary>
  /// Stays null until a tag with no matching case is read or merged in, so every null check on it
  /// below means no unknown data has been seen.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<InstallationDataMessage> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 2 picks the third entry of the shared reflection descriptor's message list, so the
    // lookup depends on position, not on name.
    get { return global::Miletra.ServiceStatusAPI.GRPC.ServicestatusReflection.Descriptor.MessageTypes[2]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public InstallationDataMessage() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public InstallationDataMessage(InstallationDataMessage other) : this() {
    // Scalar and enum fields are plain value copies.
    isFullInfo_ = other.isFullInfo_;
    assetJournalSizeInMb_ = other.assetJournalSizeInMb_;
    assetJournalSizeInRows_ = other.assetJournalSizeInRows_;
    totalScannedAssets_ = other.totalScannedAssets_;
    newAssetsLast30Days_ = other.newAssetsLast30Days_;
    // The nested message is cloned rather than shared, so edits to the copy's DatabaseInfo leave
    // the source untouched; a null source stays null.
    databaseInfo_ = other.databaseInfo_ != null ? other.databaseInfo_.Clone() : null;
    // The list is cloned, so adding or removing entries on the copy leaves the source list as it
    // was.
    scanServersData_ = other.scanServersData_.Clone();
    // Unknown fields are cloned too, so they survive Clone.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public InstallationDataMessage Clone() {
    return new InstallationDataMessage(this);
  }

  /// <summary>Field number for the "is_full_info" field.</summary>
  public const int IsFullInfoFieldNumber = 1;
  /// <summary>
  /// Zero is UnknownUnspecified, the default value that is left off the wire.
  /// </summary>
  private global::Miletra.ServiceStatusAPI.GRPC.InstallationDataMessage.Types.InstallationMessageType isFullInfo_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Miletra.ServiceStatusAPI.GRPC.InstallationDataMessage.Types.InstallationMessageType IsFullInfo {
    get { return isFullInfo_; }
    set {
      isFullInfo_ = value;
    }
  }

  /// <summary>Field number for the "asset_journal_size_in_mb" field.</summary>
  public const int AssetJournalSizeInMbFieldNumber = 2;
  private double assetJournalSizeInMb_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public double AssetJournalSizeInMb {
    get { return assetJournalSizeInMb_; }
    set {
      assetJournalSizeInMb_ = value;
    }
  }

  /// <summary>Field number for the "asset_journal_size_in_rows" field.</summary>
  public const int AssetJournalSizeInRowsFieldNumber = 3;
  private int assetJournalSizeInRows_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int AssetJournalSizeInRows {
    get { return assetJournalSizeInRows_; }
    set {
      assetJournalSizeInRows_ = value;
    }
  }

  /// <summary>Field number for the "total_scanned_assets" field.</summary>
  public const int TotalScannedAssetsFieldNumber = 4;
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
  public const int NewAssetsLast30DaysFieldNumber = 5;
  private long newAssetsLast30Days_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public long NewAssetsLast30Days {
    get { return newAssetsLast30Days_; }
    set {
      newAssetsLast30Days_ = value;
    }
  }

  /// <summary>Field number for the "database_info" field.</summary>
  public const int DatabaseInfoFieldNumber = 6;
  private global::Miletra.ServiceStatusAPI.GRPC.DatabaseInfo databaseInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  [global::System.ObsoleteAttribute]
  public global::Miletra.ServiceStatusAPI.GRPC.DatabaseInfo DatabaseInfo {
    get { return databaseInfo_; }
    set {
      databaseInfo_ = value;
    }
  }

  /// <summary>Field number for the "scan_servers_data" field.</summary>
  public const int ScanServersDataFieldNumber = 7;
  /// <summary>
  /// Codec for the repeated field: 58 is field 7 with wire type 2 (7 &lt;&lt; 3 | 2 = 58), and each
  /// element is parsed with ScanServerData.Parser.
  /// </summary>
  private static readonly pb::FieldCodec<global::Miletra.ServiceStatusAPI.GRPC.ScanServerData> _repeated_scanServersData_codec
      = pb::FieldCodec.ForMessage(58, global::Miletra.ServiceStatusAPI.GRPC.ScanServerData.Parser);
  /// <summary>
  /// Readonly and never null; there is no setter, so callers change the contents through the
  /// ScanServersData getter.
  /// </summary>
  private readonly pbc::RepeatedField<global::Miletra.ServiceStatusAPI.GRPC.ScanServerData> scanServersData_ = new pbc::RepeatedField<global::Miletra.ServiceStatusAPI.GRPC.ScanServerData>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  [global::System.ObsoleteAttribute]
  public pbc::RepeatedField<global::Miletra.ServiceStatusAPI.GRPC.ScanServerData> ScanServersData {
    get { return scanServersData_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    // Any argument that is not an InstallationDataMessage, including null, becomes null through
    // the cast and compares unequal.
    return Equals(other as InstallationDataMessage);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(InstallationDataMessage other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (IsFullInfo != other.IsFullInfo) return false;
    // Compares the doubles by bit pattern, so two NaN values with the same bits are equal while
    // 0.0 and -0.0 are not, unlike the == operator.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AssetJournalSizeInMb, other.AssetJournalSizeInMb)) return false;
    if (AssetJournalSizeInRows != other.AssetJournalSizeInRows) return false;
    if (TotalScannedAssets != other.TotalScannedAssets) return false;
    if (NewAssetsLast30Days != other.NewAssetsLast30Days) return false;
    // Static object.Equals treats two null DatabaseInfo values as equal and otherwise defers to
    // DatabaseInfo's own Equals.
    if (!object.Equals(DatabaseInfo, other.DatabaseInfo)) return false;
    // List equality goes element by element in order, so the same entries in a different order
    // make the messages unequal.
    if(!scanServersData_.Equals(other.scanServersData_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    // Each non-default field is XOR-ed into the starting value 1, matching the skip conditions
    // used when writing.
    if (IsFullInfo != 0) hash ^= IsFullInfo.GetHashCode();
    if (AssetJournalSizeInMb != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AssetJournalSizeInMb);
    if (AssetJournalSizeInRows != 0) hash ^= AssetJournalSizeInRows.GetHashCode();
    if (TotalScannedAssets != 0L) hash ^= TotalScannedAssets.GetHashCode();
    if (NewAssetsLast30Days != 0L) hash ^= NewAssetsLast30Days.GetHashCode();
    if (databaseInfo_ != null) hash ^= DatabaseInfo.GetHashCode();
    // The list's hash is mixed in even when the list is empty.
    hash ^= scanServersData_.GetHashCode();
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
    // Fields go out in field-number order and only when non-default; tag 8 is field 1 as a varint
    // (1 << 3 | 0).
    if (IsFullInfo != 0) {
      output.WriteRawTag(8);
      output.WriteEnum((int) IsFullInfo);
    }
    if (AssetJournalSizeInMb != 0D) {
      // Tag 17 is field 2 with wire type 1, a fixed 64-bit value, so the double always takes
      // exactly 8 bytes.
      output.WriteRawTag(17);
      output.WriteDouble(AssetJournalSizeInMb);
    }
    if (AssetJournalSizeInRows != 0) {
      // Tags 24, 32 and 40 are fields 3, 4 and 5 as varints; a negative value is sign-extended and
      // takes 10 bytes.
      output.WriteRawTag(24);
      output.WriteInt32(AssetJournalSizeInRows);
    }
    if (TotalScannedAssets != 0L) {
      output.WriteRawTag(32);
      output.WriteInt64(TotalScannedAssets);
    }
    if (NewAssetsLast30Days != 0L) {
      output.WriteRawTag(40);
      output.WriteInt64(NewAssetsLast30Days);
    }
    if (databaseInfo_ != null) {
      // Tag 50 is field 6 with wire type 2. WriteMessage writes the nested length before the body.
      // The field is written whenever the reference is non-null, even if the nested message is
      // empty.
      output.WriteRawTag(50);
      output.WriteMessage(DatabaseInfo);
    }
    // Writes one tag-58 length-delimited record per list entry; an empty list writes nothing.
    scanServersData_.WriteTo(ref output, _repeated_scanServersData_codec);
    if (_unknownFields != null) {
      // Unknown fields go last, after all known fields.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    // Each present field costs one tag byte (every tag here is below 128) plus its value size,
    // under the same conditions InternalWriteTo uses.
    int size = 0;
    if (IsFullInfo != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) IsFullInfo);
    }
    if (AssetJournalSizeInMb != 0D) {
      // The double is fixed width, so any non-zero value, for example 12.5, adds exactly 1 + 8 = 9
      // bytes.
      size += 1 + 8;
    }
    if (AssetJournalSizeInRows != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AssetJournalSizeInRows);
    }
    if (TotalScannedAssets != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(TotalScannedAssets);
    }
    if (NewAssetsLast30Days != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(NewAssetsLast30Days);
    }
    if (databaseInfo_ != null) {
      // ComputeMessageSize counts the nested length prefix as well as the body.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DatabaseInfo);
    }
    // Adds, for each entry, its tag byte, length prefix and body.
    size += scanServersData_.CalculateSize(_repeated_scanServersData_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(InstallationDataMessage other) {
    // Merging null changes nothing.
    if (other == null) {
      return;
    }
    // Scalars are overwritten only when the source holds a non-default value, so a merge can never
    // reset a field to zero or UnknownUnspecified.
    if (other.IsFullInfo != 0) {
      IsFullInfo = other.IsFullInfo;
    }
    if (other.AssetJournalSizeInMb != 0D) {
      AssetJournalSizeInMb = other.AssetJournalSizeInMb;
    }
    if (other.AssetJournalSizeInRows != 0) {
      AssetJournalSizeInRows = other.AssetJournalSizeInRows;
    }
    if (other.TotalScannedAssets != 0L) {
      TotalScannedAssets = other.TotalScannedAssets;
    }
    if (other.NewAssetsLast30Days != 0L) {
      NewAssetsLast30Days = other.NewAssetsLast30Days;
    }
    // A present nested message is merged field by field into this side's DatabaseInfo, which is
    // created empty first if missing; the reference is not replaced.
    if (other.databaseInfo_ != null) {
      if (databaseInfo_ == null) {
        DatabaseInfo = new global::Miletra.ServiceStatusAPI.GRPC.DatabaseInfo();
      }
      DatabaseInfo.MergeFrom(other.DatabaseInfo);
    }
    // Source entries are appended after the existing ones with no deduplication, so merging the
    // same source twice lists its servers twice.
    scanServersData_.Add(other.scanServersData_);
    // Unknown fields from both messages are combined.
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
    // Reads tags until ReadTag returns 0, which marks the end of the input or of the enclosing
    // length-limited message.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
          // A tag with no case, including a known field number sent with an unexpected wire type,
          // is stored in _unknownFields instead of failing.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The cast keeps enum numbers with no named member, so for example 7 arrives as
            // InstallationMessageType value 7 rather than raising an error.
            IsFullInfo = (global::Miletra.ServiceStatusAPI.GRPC.InstallationDataMessage.Types.InstallationMessageType) input.ReadEnum();
            break;
          }
          case 17: {
            // If a scalar field occurs more than once in the input, the last value read wins.
            AssetJournalSizeInMb = input.ReadDouble();
            break;
          }
          case 24: {
            AssetJournalSizeInRows = input.ReadInt32();
            break;
          }
          case 32: {
            TotalScannedAssets = input.ReadInt64();
            break;
          }
          case 40: {
            NewAssetsLast30Days = input.ReadInt64();
            break;
          }
          case 50: {
            // A second occurrence of field 6 is merged into the DatabaseInfo already read instead
            // of replacing it.
            if (databaseInfo_ == null) {
              DatabaseInfo = new global::Miletra.ServiceStatusAPI.GRPC.DatabaseInfo();
            }
            input.ReadMessage(DatabaseInfo);
            break;
          }
          case 58: {
            // Each tag-58 record adds one ScanServerData, and entries from earlier reads or merges
            // are kept.
            scanServersData_.AddEntriesFrom(ref input, _repeated_scanServersData_codec);
            break;
          }
        }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the InstallationDataMessage message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static class Types {
    /// <summary>
    /// Values for IsFullInfo; only the numbers travel in binary form, and OriginalName supplies the
    /// names JSON formatting uses.
    /// </summary>
    public enum InstallationMessageType {
      /// <summary>
      /// Zero is the default: IsFullInfo holding it is omitted from the output and does not
      /// overwrite anything in MergeFrom.
      /// </summary>
      [pbr::OriginalName("INSTALLATION_MESSAGE_TYPE_UNKNOWN_UNSPECIFIED")] UnknownUnspecified = 0,
      [pbr::OriginalName("INSTALLATION_MESSAGE_TYPE_PARTIAL")] Partial = 1,
      [pbr::OriginalName("INSTALLATION_MESSAGE_TYPE_FULL")] Full = 2,
    }
  }
  #endregion
}

}

#endregion Designer generated code
