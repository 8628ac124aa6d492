/*
 * Defines a protobuf message that carries nine optional scan-result values: eight strings and one
 * nullable int, each encoded as a wrapper submessage so that null means "not present". Input flows
 * from Parser or MergeFrom(CodedInputStream) into InternalMergeFrom, which reads tags one at a
 * time and routes each to its field. Output flows from WriteTo into InternalWriteTo, and
 * CalculateSize must return exactly the byte count that InternalWriteTo produces. Tags it does not
 * recognise are kept in _unknownFields and written back out. Every method here treats null as
 * absent, and a merge never lets an empty string or a zero replace a value that is already set.
 */
#pragma warning disable 1591, 0612, 3021, 603, CS0618
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Miletra.DataPlatform.Fingerprints {

#region Messages
/// <summary>
/// Generic credential scan results
/// </summary>
public sealed class CredentialScanInfo : pb::IMessage<CredentialScanInfo>
    , pb::IBufferMessage
{
  /// <summary>
  /// Holds tags that no case in InternalMergeFrom recognises. It stays null until one arrives, and
  /// null is taken to mean no unknown fields in Equals, GetHashCode, InternalWriteTo and
  /// CalculateSize.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>
  /// One shared parser for every caller. Its factory lambda creates an empty instance, and the
  /// parser then fills it through the merge path.
  /// </summary>
  private static readonly pb::MessageParser<CredentialScanInfo> _parser = new pb::MessageParser<CredentialScanInfo>(() => new CredentialScanInfo());

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<CredentialScanInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Looks the descriptor up by position, index 8 in the file's message list. That index must
    // match this message's place in the reflection descriptor, or reflection and JSON formatting
    // will describe the wrong message.
    get { return global::Miletra.DataPlatform.Fingerprints.FingerprintsReflection.Descriptor.MessageTypes[8]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // The explicit interface member forwards to the static Descriptor, so generic IMessage code
    // and typed callers get the same object.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public CredentialScanInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public CredentialScanInfo(CredentialScanInfo other) : this() {
    // Copying the references is enough for a full copy. Strings are immutable and int? is a value
    // type, so later setter calls on either instance cannot affect the other.
    make_ = other.make_;
    model_ = other.model_;
    osName_ = other.osName_;
    osVersion_ = other.osVersion_;
    osKernelRelease_ = other.osKernelRelease_;
    winDomainRole_ = other.winDomainRole_;
    fwMake_ = other.fwMake_;
    fwName_ = other.fwName_;
    fwVersion_ = other.fwVersion_;
    // The unknown-field set is cloned rather than shared, so merging more unknown data into the
    // copy leaves the source unchanged.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public CredentialScanInfo Clone() {
    // Returns a full copy through the copy constructor, so Clone and the constructor always agree
    // on which fields are copied.
    return new CredentialScanInfo(this);
  }

  /// <summary>Field number for the "make" field.</summary>
  public const int MakeFieldNumber = 1;
  /// <summary>
  /// The tag is derived as (field number &lt;&lt; 3) | wire type 2, the length-delimited type: (1
  /// &lt;&lt; 3) | 2 = 10. The class-wrapper codec writes the string inside a nested wrapper
  /// message, which is how null stays distinct from "".
  /// </summary>
  private static readonly pb::FieldCodec<string> _single_make_codec = pb::FieldCodec.ForClassWrapper<string>(10);
  private string make_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string Make {
    get { return make_; }
    set {
      make_ = value;
    }
  }

  /// <summary>Field number for the "model" field.</summary>
  public const int ModelFieldNumber = 2;
  private static readonly pb::FieldCodec<string> _single_model_codec = pb::FieldCodec.ForClassWrapper<string>(18);
  private string model_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string Model {
    get { return model_; }
    set {
      model_ = value;
    }
  }

  /// <summary>Field number for the "os_name" field.</summary>
  public const int OsNameFieldNumber = 3;
  private static readonly pb::FieldCodec<string> _single_osName_codec = pb::FieldCodec.ForClassWrapper<string>(26);
  private string osName_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string OsName {
    get { return osName_; }
    set {
      osName_ = value;
    }
  }

  /// <summary>Field number for the "os_version" field.</summary>
  public const int OsVersionFieldNumber = 4;
  private static readonly pb::FieldCodec<string> _single_osVersion_codec = pb::FieldCodec.ForClassWrapper<string>(34);
  private string osVersion_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string OsVersion {
    get { return osVersion_; }
    set {
      osVersion_ = value;
    }
  }

  /// <summary>Field number for the "os_kernel_release" field.</summary>
  public const int OsKernelReleaseFieldNumber = 5;
  private static readonly pb::FieldCodec<string> _single_osKernelRelease_codec = pb::FieldCodec.ForClassWrapper<string>(42);
  private string osKernelRelease_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string OsKernelRelease {
    get { return osKernelRelease_; }
    set {
      osKernelRelease_ = value;
    }
  }

  /// <summary>Field number for the "win_domain_role" field.</summary>
  public const int WinDomainRoleFieldNumber = 6;
  /// <summary>
  /// The struct-wrapper codec is used because the value is an int? rather than a plain int. This
  /// lets "no role reported" (null) be told apart from an explicit 0. Its tag is (6 &lt;&lt; 3) | 2
  /// = 50.
  /// </summary>
  private static readonly pb::FieldCodec<int?> _single_winDomainRole_codec = pb::FieldCodec.ForStructWrapper<int>(50);
  private int? winDomainRole_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int? WinDomainRole {
    get { return winDomainRole_; }
    set {
      winDomainRole_ = value;
    }
  }

  /// <summary>Field number for the "fw_make" field.</summary>
  public const int FwMakeFieldNumber = 7;
  private static readonly pb::FieldCodec<string> _single_fwMake_codec = pb::FieldCodec.ForClassWrapper<string>(58);
  private string fwMake_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string FwMake {
    get { return fwMake_; }
    set {
      fwMake_ = value;
    }
  }

  /// <summary>Field number for the "fw_name" field.</summary>
  public const int FwNameFieldNumber = 8;
  private static readonly pb::FieldCodec<string> _single_fwName_codec = pb::FieldCodec.ForClassWrapper<string>(66);
  private string fwName_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string FwName {
    get { return fwName_; }
    set {
      fwName_ = value;
    }
  }

  /// <summary>Field number for the "fw_version" field.</summary>
  public const int FwVersionFieldNumber = 9;
  private static readonly pb::FieldCodec<string> _single_fwVersion_codec = pb::FieldCodec.ForClassWrapper<string>(74);
  private string fwVersion_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string FwVersion {
    get { return fwVersion_; }
    set {
      fwVersion_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    // The as-cast turns a non-CredentialScanInfo or a null argument into null, and the typed
    // overload then returns false for it.
    return Equals(other as CredentialScanInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(CredentialScanInfo other) {
    // A null argument is unequal and the same reference is equal. Both checks come before any
    // field is read.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // String != compares by value, but null and "" still differ. So an unset field and a field set
    // to empty make two messages unequal.
    if (Make != other.Make) return false;
    if (Model != other.Model) return false;
    if (OsName != other.OsName) return false;
    if (OsVersion != other.OsVersion) return false;
    if (OsKernelRelease != other.OsKernelRelease) return false;
    // Lifted int? comparison: null versus 0 counts as different, and two nulls count as equal.
    if (WinDomainRole != other.WinDomainRole) return false;
    if (FwMake != other.FwMake) return false;
    if (FwName != other.FwName) return false;
    if (FwVersion != other.FwVersion) return false;
    // Unknown fields take part in equality, so two messages with the same known values but
    // different preserved unknown data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Seeds the hash at 1 and XORs in each field that is not null. An instance with every field
    // null and no unknown fields hashes to 1. Because only non-null fields contribute, equal
    // messages under Equals always produce equal hashes.
    int hash = 1;
    if (Make != null) hash ^= Make.GetHashCode();
    if (Model != null) hash ^= Model.GetHashCode();
    if (OsName != null) hash ^= OsName.GetHashCode();
    if (OsVersion != null) hash ^= OsVersion.GetHashCode();
    if (OsKernelRelease != null) hash ^= OsKernelRelease.GetHashCode();
    // Tests the backing field for null before hashing. A set value of 0 still changes the hash (1
    // ^ 0.GetHashCode() = 1 ^ 0 = 1 happens to leave it unchanged, but any non-zero role does
    // alter it).
    if (winDomainRole_ != null) hash ^= WinDomainRole.GetHashCode();
    if (FwMake != null) hash ^= FwMake.GetHashCode();
    if (FwName != null) hash ^= FwName.GetHashCode();
    if (FwVersion != null) hash ^= FwVersion.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // Produces a JSON rendering meant for logs and debugging, not a stable wire or storage format.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage ends up calling InternalWriteTo below, so InternalWriteTo is the single
    // place that defines the output order.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Fields are written in ascending field-number order and only when not null. An empty string
    // is still written, because only null is skipped, and it parses back as "" rather than null.
    if (make_ != null) {
      _single_make_codec.WriteTagAndValue(ref output, Make);
    }
    if (model_ != null) {
      _single_model_codec.WriteTagAndValue(ref output, Model);
    }
    if (osName_ != null) {
      _single_osName_codec.WriteTagAndValue(ref output, OsName);
    }
    if (osVersion_ != null) {
      _single_osVersion_codec.WriteTagAndValue(ref output, OsVersion);
    }
    if (osKernelRelease_ != null) {
      _single_osKernelRelease_codec.WriteTagAndValue(ref output, OsKernelRelease);
    }
    if (winDomainRole_ != null) {
      _single_winDomainRole_codec.WriteTagAndValue(ref output, WinDomainRole);
    }
    if (fwMake_ != null) {
      _single_fwMake_codec.WriteTagAndValue(ref output, FwMake);
    }
    if (fwName_ != null) {
      _single_fwName_codec.WriteTagAndValue(ref output, FwName);
    }
    if (fwVersion_ != null) {
      _single_fwVersion_codec.WriteTagAndValue(ref output, FwVersion);
    }
    // Unknown fields are written last, after every known field, so data from newer senders
    // survives a parse-and-write round trip.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    // Each condition here mirrors one in InternalWriteTo. If a field were written but not counted,
    // or counted but not written, the length prefix of an enclosing message would not match its
    // bytes.
    int size = 0;
    if (make_ != null) {
      size += _single_make_codec.CalculateSizeWithTag(Make);
    }
    if (model_ != null) {
      size += _single_model_codec.CalculateSizeWithTag(Model);
    }
    if (osName_ != null) {
      size += _single_osName_codec.CalculateSizeWithTag(OsName);
    }
    if (osVersion_ != null) {
      size += _single_osVersion_codec.CalculateSizeWithTag(OsVersion);
    }
    if (osKernelRelease_ != null) {
      size += _single_osKernelRelease_codec.CalculateSizeWithTag(OsKernelRelease);
    }
    if (winDomainRole_ != null) {
      size += _single_winDomainRole_codec.CalculateSizeWithTag(WinDomainRole);
    }
    if (fwMake_ != null) {
      size += _single_fwMake_codec.CalculateSizeWithTag(FwMake);
    }
    if (fwName_ != null) {
      size += _single_fwName_codec.CalculateSizeWithTag(FwName);
    }
    if (fwVersion_ != null) {
      size += _single_fwVersion_codec.CalculateSizeWithTag(FwVersion);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(CredentialScanInfo other) {
    // Merging from null is a no-op rather than an error.
    if (other == null) {
      return;
    }
    if (other.make_ != null) {
      // A field is copied when the other message has it set and either this one does not, or the
      // incoming value is not empty. Example: ours Make = "A" and other Make = "" leaves "A"; ours
      // null and other "" becomes "".
      if (make_ == null || other.Make != "") {
        Make = other.Make;
      }
    }
    if (other.model_ != null) {
      if (model_ == null || other.Model != "") {
        Model = other.Model;
      }
    }
    if (other.osName_ != null) {
      if (osName_ == null || other.OsName != "") {
        OsName = other.OsName;
      }
    }
    if (other.osVersion_ != null) {
      if (osVersion_ == null || other.OsVersion != "") {
        OsVersion = other.OsVersion;
      }
    }
    if (other.osKernelRelease_ != null) {
      if (osKernelRelease_ == null || other.OsKernelRelease != "") {
        OsKernelRelease = other.OsKernelRelease;
      }
    }
    if (other.winDomainRole_ != null) {
      // The same rule applies to the int: ours WinDomainRole = 3 and other 0 keeps 3, while ours
      // null and other 0 becomes 0.
      if (winDomainRole_ == null || other.WinDomainRole != 0) {
        WinDomainRole = other.WinDomainRole;
      }
    }
    if (other.fwMake_ != null) {
      if (fwMake_ == null || other.FwMake != "") {
        FwMake = other.FwMake;
      }
    }
    if (other.fwName_ != null) {
      if (fwName_ == null || other.FwName != "") {
        FwName = other.FwName;
      }
    }
    if (other.fwVersion_ != null) {
      if (fwVersion_ == null || other.FwVersion != "") {
        FwVersion = other.FwVersion;
      }
    }
    // Unknown fields from both sides are combined rather than replaced, so neither message's
    // preserved unknown data is lost.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage drives InternalMergeFrom. Reading into an instance that already has values
    // merges into it under the same empty-does-not-overwrite rule, rather than clearing it first.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. A tag that appears twice is
    // simply handled twice.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any tag without a case, including a known field number sent with a different wire type,
        // is stored as an unknown field instead of failing the parse.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // 10 is field 1 with wire type 2. Each string case reads the wrapper and applies the same
        // overwrite rule as MergeFrom(CredentialScanInfo). So a later empty value in the stream
        // never clears an earlier non-empty one.
        case 10: {
          string value = _single_make_codec.Read(ref input);
          if (make_ == null || value != "") {
            Make = value;
          }
          break;
        }
        case 18: {
          string value = _single_model_codec.Read(ref input);
          if (model_ == null || value != "") {
            Model = value;
          }
          break;
        }
        case 26: {
          string value = _single_osName_codec.Read(ref input);
          if (osName_ == null || value != "") {
            OsName = value;
          }
          break;
        }
        case 34: {
          string value = _single_osVersion_codec.Read(ref input);
          if (osVersion_ == null || value != "") {
            OsVersion = value;
          }
          break;
        }
        case 42: {
          string value = _single_osKernelRelease_codec.Read(ref input);
          if (osKernelRelease_ == null || value != "") {
            OsKernelRelease = value;
          }
          break;
        }
        // Case 50 is field 6. The codec returns an int? that is unwrapped from its wrapper
        // submessage.
        case 50: {
          int? value = _single_winDomainRole_codec.Read(ref input);
          // A decoded 0 only takes effect when the field is still null. Once a non-zero role has
          // been read, a later 0 in the same stream leaves it in place.
          if (winDomainRole_ == null || value != 0) {
            WinDomainRole = value;
          }
          break;
        }
        case 58: {
          string value = _single_fwMake_codec.Read(ref input);
          if (fwMake_ == null || value != "") {
            FwMake = value;
          }
          break;
        }
        case 66: {
          string value = _single_fwName_codec.Read(ref input);
          if (fwName_ == null || value != "") {
            FwName = value;
          }
          break;
        }
        case 74: {
          string value = _single_fwVersion_codec.Read(ref input);
          if (fwVersion_ == null || value != "") {
            FwVersion = value;
          }
          break;
        }
      }
    }
  }
}

#endregion

}

#endregion
