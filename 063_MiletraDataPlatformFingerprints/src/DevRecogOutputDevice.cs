/*
 * Holds a device fingerprint result as a protobuf message with three optional fields: a nested
 * recognition message, a MAC string and a nullable locally-administered flag, where null means the
 * field is absent. Serialization goes through WriteTo, which hands off to InternalWriteTo, and
 * parsing goes through MergeFrom(CodedInputStream), which hands off to InternalMergeFrom.
 * CalculateSize must predict exactly the bytes InternalWriteTo emits, so both check the same null
 * tests in the same order. Unrecognised wire fields are kept in _unknownFields, so they survive a
 * parse, copy, merge and re-serialize.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Miletra.DataPlatform.Fingerprints {

#region Messages
/// <summary>
/// Output containing fingerprint data for a recognized device.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed partial class DevRecogOutputDevice : pb::IMessage<DevRecogOutputDevice>
    , pb::IBufferMessage
{
  /// <summary>
  /// One shared parser for all callers; its factory gives each parse a fresh empty instance to fill
  /// through InternalMergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<DevRecogOutputDevice> _parser = new pb::MessageParser<DevRecogOutputDevice>(() => new DevRecogOutputDevice());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<DevRecogOutputDevice> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 2 picks this type from the message list of the shared file descriptor, so it depends
    // on the order of messages in that file.
    get { return global::Miletra.DataPlatform.Fingerprints.FingerprintsReflection.Descriptor.MessageTypes[2]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public DevRecogOutputDevice() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public DevRecogOutputDevice(DevRecogOutputDevice other) : this() {
    // Recognition is deep-cloned so the copy and the source never share a mutable nested message;
    // the string and nullable bool are immutable values and can be assigned directly.
    recognition_ = other.recognition_ != null ? other.recognition_.Clone() : null;
    mac_ = other.mac_;
    isMacLocallyAdministered_ = other.isMacLocallyAdministered_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    OnConstruction();
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public DevRecogOutputDevice Clone() {
    return new DevRecogOutputDevice(this);
  }

  /// <summary>Field number for the "recognition" field.</summary>
  public const int RecognitionFieldNumber = 1;
  private global::Miletra.DataPlatform.Fingerprints.DeviceRecognition recognition_;
  /// <summary>
  /// Device fingerprinting recognition result
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Miletra.DataPlatform.Fingerprints.DeviceRecognition Recognition {
    get { return recognition_; }
    set {
      recognition_ = value;
    }
  }

  /// <summary>Field number for the "mac" field.</summary>
  public const int MacFieldNumber = 2;
  /// <summary>
  /// Tag 18 is field 2 with wire type 2 (2 &lt;&lt; 3 | 2), because the string is written as a
  /// length-delimited wrapper message rather than a bare string, which lets null mean "not set".
  /// </summary>
  private static readonly pb::FieldCodec<string> _single_mac_codec = pb::FieldCodec.ForClassWrapper<string>(18);
  private string mac_;
  /// <summary>
  /// MAC address associated with this fingerprint
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string Mac {
    get { return mac_; }
    set {
      mac_ = value;
    }
  }

  /// <summary>Field number for the "IsMacLocallyAdministered" field.</summary>
  public const int IsMacLocallyAdministeredFieldNumber = 3;
  /// <summary>
  /// Tag 26 is field 3 with wire type 2 (3 &lt;&lt; 3 | 2); the bool travels inside a wrapper
  /// message, so null, false and true are three distinct states.
  /// </summary>
  private static readonly pb::FieldCodec<bool?> _single_isMacLocallyAdministered_codec = pb::FieldCodec.ForStructWrapper<bool>(26);
  private bool? isMacLocallyAdministered_;
  /// <summary>
  /// Indicates whether the MAC address is a locally administered MAC
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool? IsMacLocallyAdministered {
    get { return isMacLocallyAdministered_; }
    set {
      isMacLocallyAdministered_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as DevRecogOutputDevice);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(DevRecogOutputDevice other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals handles a null Recognition on either side and then defers to the nested
    // message's own equality.
    if (!object.Equals(Recognition, other.Recognition)) return false;
    if (Mac != other.Mac) return false;
    // Lifted nullable comparison: two nulls count as equal, while null and false differ.
    if (IsMacLocallyAdministered != other.IsMacLocallyAdministered) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // Starts from 1 and XORs in only fields that are present, so an absent field and a
    // default-valued one can hash differently, matching Equals.
    int hash = 1;
    if (recognition_ != null) hash ^= Recognition.GetHashCode();
    if (mac_ != null) hash ^= Mac.GetHashCode();
    if (isMacLocallyAdministered_ != null) hash ^= IsMacLocallyAdministered.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Fields are written in field-number order, and only when non-null; tag 10 is field 1 with
    // wire type 2, followed by the length-prefixed nested message.
    if (recognition_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(Recognition);
    }
    if (mac_ != null) {
      _single_mac_codec.WriteTagAndValue(ref output, Mac);
    }
    if (isMacLocallyAdministered_ != null) {
      _single_isMacLocallyAdministered_codec.WriteTagAndValue(ref output, IsMacLocallyAdministered);
    }
    // Unknown fields go last, in the form they were read.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (recognition_ != null) {
      // The extra 1 is the single byte of tag 10; ComputeMessageSize adds the length prefix plus
      // the nested message's size.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Recognition);
    }
    if (mac_ != null) {
      size += _single_mac_codec.CalculateSizeWithTag(Mac);
    }
    if (isMacLocallyAdministered_ != null) {
      size += _single_isMacLocallyAdministered_codec.CalculateSizeWithTag(IsMacLocallyAdministered);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(DevRecogOutputDevice other) {
    // Merging from null is a no-op rather than an error.
    if (other == null) {
      return;
    }
    // The nested message is merged field by field, not replaced, creating an empty one first if
    // this instance has none.
    if (other.recognition_ != null) {
      if (recognition_ == null) {
        Recognition = new global::Miletra.DataPlatform.Fingerprints.DeviceRecognition();
      }
      Recognition.MergeFrom(other.Recognition);
    }
    if (other.mac_ != null) {
      // An incoming empty string only fills a missing value; it never overwrites one already set.
      // For example, "aa" merged with "" stays "aa", while null merged with "" becomes "".
      if (mac_ == null || other.Mac != "") {
        Mac = other.Mac;
      }
    }
    if (other.isMacLocallyAdministered_ != null) {
      // Same rule for the flag: incoming false fills only a null, so true merged with false stays
      // true, while incoming true always wins.
      if (isMacLocallyAdministered_ == null || other.IsMacLocallyAdministered != false) {
        IsMacLocallyAdministered = other.IsMacLocallyAdministered;
      }
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag not handled below is stored rather than dropped, so it is written back out by
          // InternalWriteTo.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // A repeated field-1 entry in the stream merges into the existing nested message instead
          // of replacing it, so several occurrences combine.
          if (recognition_ == null) {
            Recognition = new global::Miletra.DataPlatform.Fingerprints.DeviceRecognition();
          }
          input.ReadMessage(Recognition);
          break;
        }
        case 18: {
          string value = _single_mac_codec.Read(ref input);
          // Applies the same empty-string rule as MergeFrom(DevRecogOutputDevice), so parsing a
          // second message into this one behaves like a merge.
          if (mac_ == null || value != "") {
            Mac = value;
          }
          break;
        }
        case 26: {
          bool? value = _single_isMacLocallyAdministered_codec.Read(ref input);
          // A decoded false is kept only when no value is present yet, mirroring the merge rule
          // for the flag.
          if (isMacLocallyAdministered_ == null || value != false) {
            IsMacLocallyAdministered = value;
          }
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
