/*
 * Holds one protobuf message of twelve optional text values and a list of device identifier
 * strings, and converts it to and from the protobuf binary format. Each of the twelve single
 * values is stored as a string wrapper, so null means the field is absent and an empty string is a
 * real, present value. Writing goes from WriteTo through InternalWriteTo, and CalculateSize must
 * count exactly the same fields under the same null checks so that length prefixes match the bytes
 * written. Reading goes from MergeFrom(CodedInputStream) through InternalMergeFrom, which applies
 * the same overwrite rule as MergeFrom(Hl7Info). Equality, hashing and copying all cover every
 * field plus the preserved unknown fields.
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
  /// Implements IBufferMessage so the library can write and parse through the span-based
  /// WriteContext and ParseContext paths instead of stream-only ones.
  /// </summary>
  public sealed class Hl7Info : pb::IMessage<Hl7Info>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Holds any fields read from input whose tags this message does not know, so they survive a
    /// read followed by a write; stays null until such a field appears.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    public Hl7Info() {
    }

    /// <summary>
    /// Strings are immutable, so the twelve values can share references with the source; the list
    /// and the unknown fields are cloned so that later edits to the copy do not reach the source.
    /// </summary>
    public Hl7Info(Hl7Info other) : this() {
      applicationEntity_ = other.applicationEntity_;
      stationName_ = other.stationName_;
      modality_ = other.modality_;
      deviceType_ = other.deviceType_;
      manufacturer_ = other.manufacturer_;
      serialNumber_ = other.serialNumber_;
      receivingApplication_ = other.receivingApplication_;
      receivingFacility_ = other.receivingFacility_;
      receivingNetworkAddress_ = other.receivingNetworkAddress_;
      sendingApplication_ = other.sendingApplication_;
      sendingFacility_ = other.sendingFacility_;
      sendingNetworkAddress_ = other.sendingNetworkAddress_;
      deviceIdentifiers_ = other.deviceIdentifiers_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Returns a deep copy through the copy constructor, so the two instances can be changed
    /// independently.
    /// </summary>
    public Hl7Info Clone() {
      return new Hl7Info(this);
    }

    /// <summary>Field number for the "application_entity" field.</summary>
    public const int ApplicationEntityFieldNumber = 1;
    /// <summary>
    /// The value 10 is the wire tag for field 1 with length-delimited wire type, computed as (1
    /// &lt;&lt; 3) | 2; each later single field follows the same rule, for example field 12 gives
    /// (12 &lt;&lt; 3) | 2 = 98.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_applicationEntity_codec = pb::FieldCodec.ForClassWrapper<string>(10);
    /// <summary>
    /// Null here means the field is absent and is skipped on write; an empty string is present and
    /// is written as a wrapper holding an empty value.
    /// </summary>
    private string applicationEntity_;
    public string ApplicationEntity {
      get { return applicationEntity_; }
      set {
        applicationEntity_ = value;
      }
    }

    /// <summary>Field number for the "station_name" field.</summary>
    public const int StationNameFieldNumber = 2;
    private static readonly pb::FieldCodec<string> _single_stationName_codec = pb::FieldCodec.ForClassWrapper<string>(18);
    private string stationName_;
    public string StationName {
      get { return stationName_; }
      set {
        stationName_ = value;
      }
    }

    /// <summary>Field number for the "modality" field.</summary>
    public const int ModalityFieldNumber = 3;
    private static readonly pb::FieldCodec<string> _single_modality_codec = pb::FieldCodec.ForClassWrapper<string>(26);
    private string modality_;
    public string Modality {
      get { return modality_; }
      set {
        modality_ = value;
      }
    }

    /// <summary>Field number for the "device_type" field.</summary>
    public const int DeviceTypeFieldNumber = 4;
    private static readonly pb::FieldCodec<string> _single_deviceType_codec = pb::FieldCodec.ForClassWrapper<string>(34);
    private string deviceType_;
    public string DeviceType {
      get { return deviceType_; }
      set {
        deviceType_ = value;
      }
    }

    /// <summary>Field number for the "manufacturer" field.</summary>
    public const int ManufacturerFieldNumber = 5;
    private static readonly pb::FieldCodec<string> _single_manufacturer_codec = pb::FieldCodec.ForClassWrapper<string>(42);
    private string manufacturer_;
    public string Manufacturer {
      get { return manufacturer_; }
      set {
        manufacturer_ = value;
      }
    }

    /// <summary>Field number for the "serial_number" field.</summary>
    public const int SerialNumberFieldNumber = 6;
    private static readonly pb::FieldCodec<string> _single_serialNumber_codec = pb::FieldCodec.ForClassWrapper<string>(50);
    private string serialNumber_;
    public string SerialNumber {
      get { return serialNumber_; }
      set {
        serialNumber_ = value;
      }
    }

    /// <summary>Field number for the "receiving_application" field.</summary>
    public const int ReceivingApplicationFieldNumber = 7;
    private static readonly pb::FieldCodec<string> _single_receivingApplication_codec = pb::FieldCodec.ForClassWrapper<string>(58);
    private string receivingApplication_;
    public string ReceivingApplication {
      get { return receivingApplication_; }
      set {
        receivingApplication_ = value;
      }
    }

    /// <summary>Field number for the "receiving_facility" field.</summary>
    public const int ReceivingFacilityFieldNumber = 8;
    private static readonly pb::FieldCodec<string> _single_receivingFacility_codec = pb::FieldCodec.ForClassWrapper<string>(66);
    private string receivingFacility_;
    public string ReceivingFacility {
      get { return receivingFacility_; }
      set {
        receivingFacility_ = value;
      }
    }

    /// <summary>Field number for the "receiving_network_address" field.</summary>
    public const int ReceivingNetworkAddressFieldNumber = 9;
    private static readonly pb::FieldCodec<string> _single_receivingNetworkAddress_codec = pb::FieldCodec.ForClassWrapper<string>(74);
    private string receivingNetworkAddress_;
    public string ReceivingNetworkAddress {
      get { return receivingNetworkAddress_; }
      set {
        receivingNetworkAddress_ = value;
      }
    }

    /// <summary>Field number for the "sending_application" field.</summary>
    public const int SendingApplicationFieldNumber = 10;
    private static readonly pb::FieldCodec<string> _single_sendingApplication_codec = pb::FieldCodec.ForClassWrapper<string>(82);
    private string sendingApplication_;
    public string SendingApplication {
      get { return sendingApplication_; }
      set {
        sendingApplication_ = value;
      }
    }

    /// <summary>Field number for the "sending_facility" field.</summary>
    public const int SendingFacilityFieldNumber = 11;
    private static readonly pb::FieldCodec<string> _single_sendingFacility_codec = pb::FieldCodec.ForClassWrapper<string>(90);
    private string sendingFacility_;
    public string SendingFacility {
      get { return sendingFacility_; }
      set {
        sendingFacility_ = value;
      }
    }

    /// <summary>Field number for the "sending_network_address" field.</summary>
    public const int SendingNetworkAddressFieldNumber = 12;
    private static readonly pb::FieldCodec<string> _single_sendingNetworkAddress_codec = pb::FieldCodec.ForClassWrapper<string>(98);
    private string sendingNetworkAddress_;
    public string SendingNetworkAddress {
      get { return sendingNetworkAddress_; }
      set {
        sendingNetworkAddress_ = value;
      }
    }

    /// <summary>Field number for the "device_identifiers" field.</summary>
    public const int DeviceIdentifiersFieldNumber = 13;
    /// <summary>
    /// Plain string codec with tag 106, computed as (13 &lt;&lt; 3) | 2; each list entry is written
    /// as its own tagged, length-delimited string.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_deviceIdentifiers_codec
        = pb::FieldCodec.ForString(106);
    /// <summary>
    /// Readonly and never null, so callers change the contents through the getter and the list
    /// itself cannot be replaced; there is no setter.
    /// </summary>
    private readonly pbc::RepeatedField<string> deviceIdentifiers_ = new pbc::RepeatedField<string>();
    public pbc::RepeatedField<string> DeviceIdentifiers {
      get { return deviceIdentifiers_; }
    }

    /// <summary>Represents a message type used for parsing.</summary>
    private static readonly pb::MessageParser<Hl7Info> _parser = new pb::MessageParser<Hl7Info>(() => new Hl7Info());
    /// <summary>Parser for messages of this type.</summary>
    public static pb::MessageParser<Hl7Info> Parser { get { return _parser; } }

    /// <summary>Descriptor for this message.</summary>
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the shared reflection descriptor's
      // message list, so the index must match where this message sits in that list.
      get { return global::Miletra.DataPlatform.Fingerprints.FingerprintsReflection.Descriptor.MessageTypes[28]; }
    }
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public override bool Equals(object other) {
      return Equals(other as Hl7Info);
    }
    /// <summary>
    /// Compares string values with the == operator, which treats null and an empty string as
    /// different, so an absent field does not equal an empty one.
    /// </summary>
    public bool Equals(Hl7Info other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ApplicationEntity != other.ApplicationEntity) return false;
      if (StationName != other.StationName) return false;
      if (Modality != other.Modality) return false;
      if (DeviceType != other.DeviceType) return false;
      if (Manufacturer != other.Manufacturer) return false;
      if (SerialNumber != other.SerialNumber) return false;
      if (ReceivingApplication != other.ReceivingApplication) return false;
      if (ReceivingFacility != other.ReceivingFacility) return false;
      if (ReceivingNetworkAddress != other.ReceivingNetworkAddress) return false;
      if (SendingApplication != other.SendingApplication) return false;
      if (SendingFacility != other.SendingFacility) return false;
      if (SendingNetworkAddress != other.SendingNetworkAddress) return false;
      // RepeatedField equality compares count and elements in order, so the same identifiers in a
      // different order make the messages unequal.
      if(!deviceIdentifiers_.Equals(other.deviceIdentifiers_)) return false;
      // Static object.Equals treats two null unknown-field sets as equal and a null set as unequal
      // to a non-null one.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Combines the field hashes with XOR from a starting value of 1, skipping absent fields, so
    /// equal messages as defined by Equals give equal hashes.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (applicationEntity_ != null) {
        hash ^= ApplicationEntity.GetHashCode();
      }
      if (stationName_ != null) {
        hash ^= StationName.GetHashCode();
      }
      if (modality_ != null) {
        hash ^= Modality.GetHashCode();
      }
      if (deviceType_ != null) {
        hash ^= DeviceType.GetHashCode();
      }
      if (manufacturer_ != null) {
        hash ^= Manufacturer.GetHashCode();
      }
      if (serialNumber_ != null) {
        hash ^= SerialNumber.GetHashCode();
      }
      if (receivingApplication_ != null) {
        hash ^= ReceivingApplication.GetHashCode();
      }
      if (receivingFacility_ != null) {
        hash ^= ReceivingFacility.GetHashCode();
      }
      if (receivingNetworkAddress_ != null) {
        hash ^= ReceivingNetworkAddress.GetHashCode();
      }
      if (sendingApplication_ != null) {
        hash ^= SendingApplication.GetHashCode();
      }
      if (sendingFacility_ != null) {
        hash ^= SendingFacility.GetHashCode();
      }
      if (sendingNetworkAddress_ != null) {
        hash ^= SendingNetworkAddress.GetHashCode();
      }
      // The list is hashed even when empty, since it is never null.
      hash ^= deviceIdentifiers_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Renders the message as JSON for diagnostics; absent wrapper fields are left out rather than
    /// shown as empty.
    /// </summary>
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Hands the work to the library, which calls InternalWriteTo with a WriteContext built on this
    /// stream.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Writes the present fields in ascending field-number order, the list next and the unknown
    /// fields last; every null check here must match the one in CalculateSize.
    /// </summary>
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (applicationEntity_ != null) {
        _single_applicationEntity_codec.WriteTagAndValue(ref output, ApplicationEntity);
      }
      if (stationName_ != null) {
        _single_stationName_codec.WriteTagAndValue(ref output, StationName);
      }
      if (modality_ != null) {
        _single_modality_codec.WriteTagAndValue(ref output, Modality);
      }
      if (deviceType_ != null) {
        _single_deviceType_codec.WriteTagAndValue(ref output, DeviceType);
      }
      if (manufacturer_ != null) {
        _single_manufacturer_codec.WriteTagAndValue(ref output, Manufacturer);
      }
      if (serialNumber_ != null) {
        _single_serialNumber_codec.WriteTagAndValue(ref output, SerialNumber);
      }
      if (receivingApplication_ != null) {
        _single_receivingApplication_codec.WriteTagAndValue(ref output, ReceivingApplication);
      }
      if (receivingFacility_ != null) {
        _single_receivingFacility_codec.WriteTagAndValue(ref output, ReceivingFacility);
      }
      if (receivingNetworkAddress_ != null) {
        _single_receivingNetworkAddress_codec.WriteTagAndValue(ref output, ReceivingNetworkAddress);
      }
      if (sendingApplication_ != null) {
        _single_sendingApplication_codec.WriteTagAndValue(ref output, SendingApplication);
      }
      if (sendingFacility_ != null) {
        _single_sendingFacility_codec.WriteTagAndValue(ref output, SendingFacility);
      }
      if (sendingNetworkAddress_ != null) {
        _single_sendingNetworkAddress_codec.WriteTagAndValue(ref output, SendingNetworkAddress);
      }
      // Writes nothing when the list is empty; otherwise writes one tag 106 and string per entry.
      deviceIdentifiers_.WriteTo(ref output, _repeated_deviceIdentifiers_codec);
      // Writes back the unknown fields in the form they were read, so fields this type does not
      // know are kept.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Returns the exact encoded byte count, including each tag and length prefix, and is used to
    /// size buffers and nested length prefixes; it must count the same fields as InternalWriteTo.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (applicationEntity_ != null) {
        size += _single_applicationEntity_codec.CalculateSizeWithTag(ApplicationEntity);
      }
      if (stationName_ != null) {
        size += _single_stationName_codec.CalculateSizeWithTag(StationName);
      }
      if (modality_ != null) {
        size += _single_modality_codec.CalculateSizeWithTag(Modality);
      }
      if (deviceType_ != null) {
        size += _single_deviceType_codec.CalculateSizeWithTag(DeviceType);
      }
      if (manufacturer_ != null) {
        size += _single_manufacturer_codec.CalculateSizeWithTag(Manufacturer);
      }
      if (serialNumber_ != null) {
        size += _single_serialNumber_codec.CalculateSizeWithTag(SerialNumber);
      }
      if (receivingApplication_ != null) {
        size += _single_receivingApplication_codec.CalculateSizeWithTag(ReceivingApplication);
      }
      if (receivingFacility_ != null) {
        size += _single_receivingFacility_codec.CalculateSizeWithTag(ReceivingFacility);
      }
      if (receivingNetworkAddress_ != null) {
        size += _single_receivingNetworkAddress_codec.CalculateSizeWithTag(ReceivingNetworkAddress);
      }
      if (sendingApplication_ != null) {
        size += _single_sendingApplication_codec.CalculateSizeWithTag(SendingApplication);
      }
      if (sendingFacility_ != null) {
        size += _single_sendingFacility_codec.CalculateSizeWithTag(SendingFacility);
      }
      if (sendingNetworkAddress_ != null) {
        size += _single_sendingNetworkAddress_codec.CalculateSizeWithTag(SendingNetworkAddress);
      }
      // Adds one tag plus length-prefixed string per entry, and 0 for an empty list.
      size += deviceIdentifiers_.CalculateSize(_repeated_deviceIdentifiers_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges another message into this one; a null argument changes nothing.
    /// </summary>
    public void MergeFrom(Hl7Info other) {
      if (other == null) {
        return;
      }
      // A field that is absent in the other message never overwrites this one.
      if (other.applicationEntity_ != null) {
        // A present value from the other message replaces this one unless it is empty and this
        // field is already set. For example, "CT" merged with "" stays "CT", null merged with ""
        // becomes "", and "CT" merged with "MR" becomes "MR".
        if (applicationEntity_ == null || other.ApplicationEntity != "") {
          ApplicationEntity = other.ApplicationEntity;
        }
      }
      if (other.stationName_ != null) {
        if (stationName_ == null || other.StationName != "") {
          StationName = other.StationName;
        }
      }
      if (other.modality_ != null) {
        if (modality_ == null || other.Modality != "") {
          Modality = other.Modality;
        }
      }
      if (other.deviceType_ != null) {
        if (deviceType_ == null || other.DeviceType != "") {
          DeviceType = other.DeviceType;
        }
      }
      if (other.manufacturer_ != null) {
        if (manufacturer_ == null || other.Manufacturer != "") {
          Manufacturer = other.Manufacturer;
        }
      }
      if (other.serialNumber_ != null) {
        if (serialNumber_ == null || other.SerialNumber != "") {
          SerialNumber = other.SerialNumber;
        }
      }
      if (other.receivingApplication_ != null) {
        if (receivingApplication_ == null || other.ReceivingApplication != "") {
          ReceivingApplication = other.ReceivingApplication;
        }
      }
      if (other.receivingFacility_ != null) {
        if (receivingFacility_ == null || other.ReceivingFacility != "") {
          ReceivingFacility = other.ReceivingFacility;
        }
      }
      if (other.receivingNetworkAddress_ != null) {
        if (receivingNetworkAddress_ == null || other.ReceivingNetworkAddress != "") {
          ReceivingNetworkAddress = other.ReceivingNetworkAddress;
        }
      }
      if (other.sendingApplication_ != null) {
        if (sendingApplication_ == null || other.SendingApplication != "") {
          SendingApplication = other.SendingApplication;
        }
      }
      if (other.sendingFacility_ != null) {
        if (sendingFacility_ == null || other.SendingFacility != "") {
          SendingFacility = other.SendingFacility;
        }
      }
      if (other.sendingNetworkAddress_ != null) {
        if (sendingNetworkAddress_ == null || other.SendingNetworkAddress != "") {
          SendingNetworkAddress = other.SendingNetworkAddress;
        }
      }
      // Appends the other list's entries after this list's, keeping duplicates and order, instead
      // of replacing them.
      deviceIdentifiers_.Add(other.deviceIdentifiers_);
      // Combines both unknown-field sets; the result stays null only when both are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Hands the work to the library, which calls InternalMergeFrom with a ParseContext built on
    /// this stream; values already set are merged with what is read, not cleared first.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which marks the end of this message's input, and sends
    /// each tag to the matching field or to the unknown-field set.
    /// </summary>
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag that is not listed below, including a known field number with an unexpected
          // wire type, is kept as an unknown field instead of being dropped or causing an error.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Applies the same rule as MergeFrom(Hl7Info): a decoded empty string does not overwrite
          // a value that is already set, while a non-empty value always replaces it. The same
          // holds for every single-value case that follows.
          case 10: {
            string value = _single_applicationEntity_codec.Read(ref input);
            // A wrapper read from input is always a string here and never null, so reaching this
            // case always leaves the field present.
            if (applicationEntity_ == null || value != "") {
              ApplicationEntity = value;
            }
            break;
          }
          case 18: {
            string value = _single_stationName_codec.Read(ref input);
            if (stationName_ == null || value != "") {
              StationName = value;
            }
            break;
          }
          case 26: {
            string value = _single_modality_codec.Read(ref input);
            if (modality_ == null || value != "") {
              Modality = value;
            }
            break;
          }
          case 34: {
            string value = _single_deviceType_codec.Read(ref input);
            if (deviceType_ == null || value != "") {
              DeviceType = value;
            }
            break;
          }
          case 42: {
            string value = _single_manufacturer_codec.Read(ref input);
            if (manufacturer_ == null || value != "") {
              Manufacturer = value;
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
            string value = _single_receivingApplication_codec.Read(ref input);
            if (receivingApplication_ == null || value != "") {
              ReceivingApplication = value;
            }
            break;
          }
          case 66: {
            string value = _single_receivingFacility_codec.Read(ref input);
            if (receivingFacility_ == null || value != "") {
              ReceivingFacility = value;
            }
            break;
          }
          case 74: {
            string value = _single_receivingNetworkAddress_codec.Read(ref input);
            if (receivingNetworkAddress_ == null || value != "") {
              ReceivingNetworkAddress = value;
            }
            break;
          }
          case 82: {
            string value = _single_sendingApplication_codec.Read(ref input);
            if (sendingApplication_ == null || value != "") {
              SendingApplication = value;
            }
            break;
          }
          case 90: {
            string value = _single_sendingFacility_codec.Read(ref input);
            if (sendingFacility_ == null || value != "") {
              SendingFacility = value;
            }
            break;
          }
          case 98: {
            string value = _single_sendingNetworkAddress_codec.Read(ref input);
            if (sendingNetworkAddress_ == null || value != "") {
              SendingNetworkAddress = value;
            }
            break;
          }
          // Each tag 106 carries one string; repeated occurrences of the tag keep appending to the
          // list, so entries are never lost across multiple reads.
          case 106: {
            // Reads the string after the current tag and adds it to the list, so a list sent
            // across many tags ends up in the order the entries were read.
            deviceIdentifiers_.AddEntriesFrom(ref input, _repeated_deviceIdentifiers_codec);
            break;
          }
        }
      }
    }
  }
  #endregion
}

#endregion Designer generated code
