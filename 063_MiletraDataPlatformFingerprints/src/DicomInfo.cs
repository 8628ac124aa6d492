/*
 * Holds a set of DICOM device and implementation details as a Protocol Buffers message: eight
 * optional strings plus a string-to-string map for extra entries. Each string is encoded as a
 * wrapper message, so null means "not set" and stays distinct from an empty string. Bytes flow in
 * through InternalMergeFrom, which reads tags until the end and sends each one to the codec for
 * its field, and flow out through InternalWriteTo, which writes only non-null fields and then any
 * map entries and unknown fields. CalculateSize must apply the same conditions as InternalWriteTo
 * so that the computed length matches the bytes actually written.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Miletra.DataPlatform.Fingerprints {

  /// Generated message
  #region Messages
  public sealed class DicomInfo : pb::IMessage<DicomInfo>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Collects fields whose tags InternalMergeFrom does not recognise. It stays null until one
    /// arrives, and it is written back after the known fields, so those bytes survive a parse and
    /// re-serialise round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// A single shared parser. Its factory creates an empty instance, which then has the input
    /// merged into it.
    /// </summary>
    private static readonly pb::MessageParser<DicomInfo> _parser = new pb::MessageParser<DicomInfo>(() => new DicomInfo());
    public static pb::MessageParser<DicomInfo> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // The schema for this message is entry 27 of the reflection class's message type list. That
      // index must match the position of this message in the schema file's declarations.
      get { return global::Miletra.DataPlatform.Fingerprints.FingerprintsReflection.Descriptor.MessageTypes[27]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public DicomInfo() {
    }

    /// <summary>
    /// Strings are immutable, so they are shared rather than copied. The map and the unknown fields
    /// are cloned, so changing the copy's ExtendedInformation leaves the source untouched.
    /// </summary>
    public DicomInfo(DicomInfo other) : this() {
      applicationEntity_ = other.applicationEntity_;
      implementationClassUid_ = other.implementationClassUid_;
      implementationVersion_ = other.implementationVersion_;
      manufacturer_ = other.manufacturer_;
      model_ = other.model_;
      serialNumber_ = other.serialNumber_;
      softwareVersion_ = other.softwareVersion_;
      stationName_ = other.stationName_;
      extendedInformation_ = other.extendedInformation_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public DicomInfo Clone() {
      return new DicomInfo(this);
    }

    /// <summary>Field number for the "ApplicationEntity" field.</summary>
    public const int ApplicationEntityFieldNumber = 1;
    /// <summary>
    /// Like the other seven string fields, this one uses null for "absent". The setter accepts null
    /// and does no checks. A null value is skipped when writing, hashing and merging.
    /// </summary>
    private string applicationEntity_;
    public string ApplicationEntity {
      get { return applicationEntity_; }
      set {
        applicationEntity_ = value;
      }
    }

    /// <summary>Field number for the "ImplementationClassUid" field.</summary>
    public const int ImplementationClassUidFieldNumber = 2;
    private string implementationClassUid_;
    public string ImplementationClassUid {
      get { return implementationClassUid_; }
      set {
        implementationClassUid_ = value;
      }
    }

    /// <summary>Field number for the "ImplementationVersion" field.</summary>
    public const int ImplementationVersionFieldNumber = 3;
    private string implementationVersion_;
    public string ImplementationVersion {
      get { return implementationVersion_; }
      set {
        implementationVersion_ = value;
      }
    }

    /// <summary>Field number for the "Manufacturer" field.</summary>
    public const int ManufacturerFieldNumber = 4;
    private string manufacturer_;
    public string Manufacturer {
      get { return manufacturer_; }
      set {
        manufacturer_ = value;
      }
    }

    /// <summary>Field number for the "Model" field.</summary>
    public const int ModelFieldNumber = 5;
    private string model_;
    public string Model {
      get { return model_; }
      set {
        model_ = value;
      }
    }

    /// <summary>Field number for the "SerialNumber" field.</summary>
    public const int SerialNumberFieldNumber = 6;
    private string serialNumber_;
    public string SerialNumber {
      get { return serialNumber_; }
      set {
        serialNumber_ = value;
      }
    }

    /// <summary>Field number for the "SoftwareVersion" field.</summary>
    public const int SoftwareVersionFieldNumber = 7;
    private string softwareVersion_;
    public string SoftwareVersion {
      get { return softwareVersion_; }
      set {
        softwareVersion_ = value;
      }
    }

    /// <summary>Field number for the "StationName" field.</summary>
    public const int StationNameFieldNumber = 8;
    private string stationName_;
    public string StationName {
      get { return stationName_; }
      set {
        stationName_ = value;
      }
    }

    /// <summary>Field number for the "ExtendedInformation" field.</summary>
    public const int ExtendedInformationFieldNumber = 9;
    /// <summary>
    /// The map is readonly and has no setter. Callers fill or clear the existing instance, and the
    /// copy constructor and MergeFrom rely on it never being null.
    /// </summary>
    private readonly pbc::MapField<string, string> extendedInformation_ = new pbc::MapField<string, string>();
    public pbc::MapField<string, string> ExtendedInformation {
      get { return extendedInformation_; }
    }

    public override bool Equals(object other) {
      return Equals(other as DicomInfo);
    }

    /// <summary>
    /// The eight strings are compared by value, with null equal only to null. The map is compared
    /// by its entries. Unknown fields count too, so two messages that differ only in unrecognised
    /// data are not equal.
    /// </summary>
    public bool Equals(DicomInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ApplicationEntity != other.ApplicationEntity) return false;
      if (ImplementationClassUid != other.ImplementationClassUid) return false;
      if (ImplementationVersion != other.ImplementationVersion) return false;
      if (Manufacturer != other.Manufacturer) return false;
      if (Model != other.Model) return false;
      if (SerialNumber != other.SerialNumber) return false;
      if (SoftwareVersion != other.SoftwareVersion) return false;
      if (StationName != other.StationName) return false;
      if (!ExtendedInformation.Equals(other.ExtendedInformation)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts from 1 and XORs in the hash of each non-null string, the map and any unknown fields.
    /// This keeps the result consistent with Equals, which treats null fields as equal to each
    /// other.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (applicationEntity_ != null) hash ^= ApplicationEntity.GetHashCode();
      if (implementationClassUid_ != null) hash ^= ImplementationClassUid.GetHashCode();
      if (implementationVersion_ != null) hash ^= ImplementationVersion.GetHashCode();
      if (manufacturer_ != null) hash ^= Manufacturer.GetHashCode();
      if (model_ != null) hash ^= Model.GetHashCode();
      if (serialNumber_ != null) hash ^= SerialNumber.GetHashCode();
      if (softwareVersion_ != null) hash ^= SoftwareVersion.GetHashCode();
      if (stationName_ != null) hash ^= StationName.GetHashCode();
      hash ^= ExtendedInformation.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Produces the library's JSON diagnostic text. It is meant for logs and debugging, not for
    /// parsing back.
    /// </summary>
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// WriteRawMessage hands control to InternalWriteTo below. Both the stream path and the buffer
    /// path therefore share one body.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    /// <summary>
    /// Fields are written in ascending field number order. Each one is written only if non-null, so
    /// an empty string is still emitted as a present wrapper, while a null produces no bytes at
    /// all.
    /// </summary>
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (applicationEntity_ != null) {
        _single_applicationEntity_codec.WriteTagAndValue(ref output, ApplicationEntity);
      }
      if (implementationClassUid_ != null) {
        _single_implementationClassUid_codec.WriteTagAndValue(ref output, ImplementationClassUid);
      }
      if (implementationVersion_ != null) {
        _single_implementationVersion_codec.WriteTagAndValue(ref output, ImplementationVersion);
      }
      if (manufacturer_ != null) {
        _single_manufacturer_codec.WriteTagAndValue(ref output, Manufacturer);
      }
      if (model_ != null) {
        _single_model_codec.WriteTagAndValue(ref output, Model);
      }
      if (serialNumber_ != null) {
        _single_serialNumber_codec.WriteTagAndValue(ref output, SerialNumber);
      }
      if (softwareVersion_ != null) {
        _single_softwareVersion_codec.WriteTagAndValue(ref output, SoftwareVersion);
      }
      if (stationName_ != null) {
        _single_stationName_codec.WriteTagAndValue(ref output, StationName);
      }
      // Each map entry is written as its own length-delimited record under tag 74. An empty map
      // adds nothing to the output.
      extendedInformation_.WriteTo(ref output, _map_extendedInformation_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Every condition here must mirror InternalWriteTo. If a field were counted here but skipped
    /// there, or the reverse, the length prefix of an enclosing message would disagree with the
    /// bytes written.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (applicationEntity_ != null) {
        size += _single_applicationEntity_codec.CalculateSizeWithTag(ApplicationEntity);
      }
      if (implementationClassUid_ != null) {
        size += _single_implementationClassUid_codec.CalculateSizeWithTag(ImplementationClassUid);
      }
      if (implementationVersion_ != null) {
        size += _single_implementationVersion_codec.CalculateSizeWithTag(ImplementationVersion);
      }
      if (manufacturer_ != null) {
        size += _single_manufacturer_codec.CalculateSizeWithTag(Manufacturer);
      }
      if (model_ != null) {
        size += _single_model_codec.CalculateSizeWithTag(Model);
      }
      if (serialNumber_ != null) {
        size += _single_serialNumber_codec.CalculateSizeWithTag(SerialNumber);
      }
      if (softwareVersion_ != null) {
        size += _single_softwareVersion_codec.CalculateSizeWithTag(SoftwareVersion);
      }
      if (stationName_ != null) {
        size += _single_stationName_codec.CalculateSizeWithTag(StationName);
      }
      size += extendedInformation_.CalculateSize(_map_extendedInformation_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// A null source leaves this instance unchanged. A field is copied only when the source has it
    /// set. An empty string from the source replaces the current value only if the current value is
    /// null. For example, if this Model is "X" and the source Model is "", Model stays "X"; if this
    /// Model is null, it becomes "".
    /// </summary>
    public void MergeFrom(DicomInfo other) {
      if (other == null) {
        return;
      }
      if (other.applicationEntity_ != null) {
        if (applicationEntity_ == null || other.ApplicationEntity != "") {
          ApplicationEntity = other.ApplicationEntity;
        }
      }
      if (other.implementationClassUid_ != null) {
        if (implementationClassUid_ == null || other.ImplementationClassUid != "") {
          ImplementationClassUid = other.ImplementationClassUid;
        }
      }
      if (other.implementationVersion_ != null) {
        if (implementationVersion_ == null || other.ImplementationVersion != "") {
          ImplementationVersion = other.ImplementationVersion;
        }
      }
      if (other.manufacturer_ != null) {
        if (manufacturer_ == null || other.Manufacturer != "") {
          Manufacturer = other.Manufacturer;
        }
      }
      if (other.model_ != null) {
        if (model_ == null || other.Model != "") {
          Model = other.Model;
        }
      }
      if (other.serialNumber_ != null) {
        if (serialNumber_ == null || other.SerialNumber != "") {
          SerialNumber = other.SerialNumber;
        }
      }
      if (other.softwareVersion_ != null) {
        if (softwareVersion_ == null || other.SoftwareVersion != "") {
          SoftwareVersion = other.SoftwareVersion;
        }
      }
      if (other.stationName_ != null) {
        if (stationName_ == null || other.StationName != "") {
          StationName = other.StationName;
        }
      }
      // The source map's entries are added into this map. The source map itself is not changed.
      extendedInformation_.Add(other.extendedInformation_);
      // Unknown fields from both sides are combined, so neither side's unrecognised data is lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    /// <summary>
    /// ReadTag returns 0 at the end of this message's data, which ends the loop. Each case label is
    /// a full tag, not a bare field number.
    /// </summary>
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Any tag not listed below, including a known field number sent with a different wire
          // type, is kept in the unknown field set rather than dropped.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Tag 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 = 10. The other
          // cases follow the same rule, for example field 8 gives (8 << 3) | 2 = 66.
          case 10: {
            string value = _single_applicationEntity_codec.Read(ref input);
            // This is the same rule MergeFrom applies. A value read later replaces an earlier one,
            // except that an empty string does not overwrite a value that is already set.
            if (applicationEntity_ == null || value != "") {
              ApplicationEntity = value;
            }
            break;
          }
          case 18: {
            string value = _single_implementationClassUid_codec.Read(ref input);
            if (implementationClassUid_ == null || value != "") {
              ImplementationClassUid = value;
            }
            break;
          }
          case 26: {
            string value = _single_implementationVersion_codec.Read(ref input);
            if (implementationVersion_ == null || value != "") {
              ImplementationVersion = value;
            }
            break;
          }
          case 34: {
            string value = _single_manufacturer_codec.Read(ref input);
            if (manufacturer_ == null || value != "") {
              Manufacturer = value;
            }
            break;
          }
          case 42: {
            string value = _single_model_codec.Read(ref input);
            if (model_ == null || value != "") {
              Model = value;
            }
            break;
          }
          case 50: {
            string value = _single_serialNumber_codec.Read(ref input);
            if (serialNumber_ == null || value != "") {
              SerialNumber = value;
            }
            break;
          }
          case 58: {
            string value = _single_softwareVersion_codec.Read(ref input);
            if (softwareVersion_ == null || value != "") {
              SoftwareVersion = value;
            }
            break;
          }
          case 66: {
            string value = _single_stationName_codec.Read(ref input);
            if (stationName_ == null || value != "") {
              StationName = value;
            }
            break;
          }
          // Tag 74 is field 9, length-delimited. Each occurrence carries one entry, and the
          // entries are merged into the existing map rather than replacing it.
          case 74: {
            extendedInformation_.AddEntriesFrom(ref input, _map_extendedInformation_codec);
            break;
          }
        }
      }
    }

    /// <summary>
    /// ForClassWrapper encodes each string inside a wrapper message, which is what lets null mean
    /// "absent". The argument is the full tag, and it must equal the case label used in
    /// InternalMergeFrom.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_applicationEntity_codec = pb::FieldCodec.ForClassWrapper<string>(10);
    private static readonly pb::FieldCodec<string> _single_implementationClassUid_codec = pb::FieldCodec.ForClassWrapper<string>(18);
    private static readonly pb::FieldCodec<string> _single_implementationVersion_codec = pb::FieldCodec.ForClassWrapper<string>(26);
    private static readonly pb::FieldCodec<string> _single_manufacturer_codec = pb::FieldCodec.ForClassWrapper<string>(34);
    private static readonly pb::FieldCodec<string> _single_model_codec = pb::FieldCodec.ForClassWrapper<string>(42);
    private static readonly pb::FieldCodec<string> _single_serialNumber_codec = pb::FieldCodec.ForClassWrapper<string>(50);
    private static readonly pb::FieldCodec<string> _single_softwareVersion_codec = pb::FieldCodec.ForClassWrapper<string>(58);
    private static readonly pb::FieldCodec<string> _single_stationName_codec = pb::FieldCodec.ForClassWrapper<string>(66);
    /// <summary>
    /// Each map entry is a small message with the key under tag 10 and the value under tag 18,
    /// while the entry as a whole sits under tag 74. Unlike the fields above, keys and values are
    /// plain strings, not wrappers.
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_extendedInformation_codec = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 74);
  }

  #endregion

}

#endregion Designer generated code
