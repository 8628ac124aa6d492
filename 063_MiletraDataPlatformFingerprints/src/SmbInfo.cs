/*
 * Holds two optional strings, NativeOs and NativeLm, as a Protocol Buffers message whose fields
 * are carried as string wrappers, so null means the field is absent while an empty string is a
 * present value. Parsing goes from MergeFrom(CodedInputStream) into InternalMergeFrom, which
 * dispatches on each tag. Writing goes from WriteTo into InternalWriteTo, and CalculateSize counts
 * the same fields that InternalWriteTo emits. Tags the reader does not recognise are kept in
 * _unknownFields and are copied, compared, hashed, sized and written back along with the known
 * fields. Both merge paths share one rule: an incoming empty string only fills a field that is
 * still null.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Miletra.DataPlatform.Fingerprints {
  public sealed class SmbInfo : pb::IMessage<SmbInfo>, pb::IBufferMessage {
    /// <summary>
    /// The shared parser builds each message with the parameterless constructor and then merges the
    /// input into it, so every parsed instance starts with both fields null.
    /// </summary>
    private static readonly pb::MessageParser<SmbInfo> _parser = new pb::MessageParser<SmbInfo>(() => new SmbInfo());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<SmbInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 22 picks this message out of the message types listed in the file descriptor that
      // reflection and the JSON formatter rely on.
      get { return global::Miletra.DataPlatform.Fingerprints.FingerprintsReflection.Descriptor.MessageTypes[22]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SmbInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SmbInfo(SmbInfo other) : this() {
      // Strings are immutable, so copying the references is enough; the unknown field set is
      // cloned so the copy does not share it with the source.
      nativeOs_ = other.nativeOs_;
      nativeLm_ = other.nativeLm_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SmbInfo Clone() {
      return new SmbInfo(this);
    }

    /// <summary>Field number for the "native_os" field.</summary>
    public const int NativeOsFieldNumber = 1;
    /// <summary>
    /// The wire tag is the field number shifted left by three, or-ed with wire type 2
    /// (length-delimited): (1 &lt;&lt; 3) | 2 = 10. The wrapper codec puts the string inside a
    /// nested wrapper message, and absence is represented as null.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_nativeOs_codec = pb::FieldCodec.ForClassWrapper<string>(10);
    private string nativeOs_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string NativeOs {
      get { return nativeOs_; }
      // Assigning null clears the field, so it is neither written nor counted in the size.
      set {
        nativeOs_ = value;
      }
    }

    /// <summary>Field number for the "native_lm" field.</summary>
    public const int NativeLmFieldNumber = 2;
    /// <summary>
    /// Field 2 gives (2 &lt;&lt; 3) | 2 = 18, which is the case label used when parsing.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_nativeLm_codec = pb::FieldCodec.ForClassWrapper<string>(18);
    private string nativeLm_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string NativeLm {
      get { return nativeLm_; }
      set {
        nativeLm_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as SmbInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(SmbInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The string operators compare by value and null equals only null, so an absent field
      // differs from an empty one.
      if (NativeOs != other.NativeOs) return false;
      if (NativeLm != other.NativeLm) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Absent fields add nothing to the XOR, so messages that compare equal also produce the same
      // hash.
      if (nativeOs_ != null) hash ^= NativeOs.GetHashCode();
      if (nativeLm_ != null) hash ^= NativeLm.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // A null field is skipped entirely, while an empty string is still written as a present
      // wrapper.
      if (nativeOs_ != null) {
        _single_nativeOs_codec.WriteTagAndValue(ref output, NativeOs);
      }
      if (nativeLm_ != null) {
        _single_nativeLm_codec.WriteTagAndValue(ref output, NativeLm);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // These null checks mirror those in InternalWriteTo, so the computed size matches the bytes
      // actually written.
      if (nativeOs_ != null) {
        size += _single_nativeOs_codec.CalculateSizeWithTag(NativeOs);
      }
      if (nativeLm_ != null) {
        size += _single_nativeLm_codec.CalculateSizeWithTag(NativeLm);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(SmbInfo other) {
      if (other == null) {
        return;
      }
      if (other.nativeOs_ != null) {
        // An empty incoming string overwrites only a field that is still null: ours "Windows" with
        // other "" keeps "Windows", while ours null with other "" becomes "". A non-empty incoming
        // value always replaces ours.
        if (nativeOs_ == null || other.NativeOs != "") {
          NativeOs = other.NativeOs;
        }
      }
      if (other.nativeLm_ != null) {
        if (nativeLm_ == null || other.NativeLm != "") {
          NativeLm = other.NativeLm;
        }
      }
      // Unknown fields from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags, including field 1 or 2 sent with another wire type, are kept so
            // they survive a round trip.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            string value = _single_nativeOs_codec.Read(ref input);
            // This continue resumes the while loop, since switch is not a loop, so an empty value
            // read after the field already holds a string is dropped: reading "A" then "" leaves
            // "A", while "A" then "B" leaves "B".
            if (nativeOs_ != null && value == "") continue;
            NativeOs = value;
            break;
          }
          case 18: {
            string value = _single_nativeLm_codec.Read(ref input);
            if (nativeLm_ != null && value == "") continue;
            NativeLm = value;
            break;
          }
        }
      }
    }
  }
}
