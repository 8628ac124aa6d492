/*
 * Defines two serializable records, SnmpInfo and DhcpInfo, built on Google.Protobuf, in which
 * every field is optional: strings, a bool and an int stay null until set, so an absent field is
 * kept apart from one holding a default value. Bytes come in through MergeFrom(CodedInputStream)
 * or the static Parser, both of which lead to InternalMergeFrom. Bytes go out through WriteTo,
 * which leads to InternalWriteTo, and CalculateSize must count exactly the fields that
 * InternalWriteTo writes. Each field pairs a private backing field with a static codec built from
 * its wire tag, and that same tag is the case label the parse loop switches on. Tags the loop does
 * not recognise are kept in _unknownFields and written back after the known fields, so a round
 * trip preserves them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;

namespace Miletra.DataPlatform.Fingerprints {

  /// <summary>
  /// Twelve optional fields: ten strings, plus IsWindows as bool? and VendorCode as int?. A null
  /// field is skipped by hashing, size counting, output and merging, and Equals treats it as
  /// matching only another null.
  /// </summary>
  public sealed class SnmpInfo : pb::IMessage<SnmpInfo>, pb::IBufferMessage {
    /// <summary>
    /// Shared by all callers. Its factory builds a fresh empty SnmpInfo for each parse, so parsed
    /// messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<SnmpInfo> _parser = new pb::MessageParser<SnmpInfo>(() => new SnmpInfo());
    /// <summary>
    /// Holds input fields whose tag matches no case in InternalMergeFrom. It stays null until the
    /// first such field arrives, and it is carried through copying, equality, hashing, merging,
    /// size and output.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<SnmpInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Returns entry 17 of the message types listed by FingerprintsReflection.Descriptor.
      // Reflection-based tools such as the JSON formatter used by ToString rely on this entry to
      // describe SnmpInfo.
      get { return global::Miletra.DataPlatform.Fingerprints.FingerprintsReflection.Descriptor.MessageTypes[17]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public SnmpInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public SnmpInfo(SnmpInfo other) : this() {
      // Plain assignment gives an independent copy, because strings are immutable and bool? and
      // int? are copied by value. Only the unknown-field set needs a real Clone, so changes to it
      // on one side never show on the other.
      sysoid_ = other.sysoid_;
      name_ = other.name_;
      description_ = other.description_;
      contact_ = other.contact_;
      location_ = other.location_;
      isWindows_ = other.isWindows_;
      domain_ = other.domain_;
      vendorCode_ = other.vendorCode_;
      manufacturer_ = other.manufacturer_;
      model_ = other.model_;
      serialNumber_ = other.serialNumber_;
      printerName_ = other.printerName_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public SnmpInfo Clone() {
      // Deep copy through the copy constructor above. Changing the clone never alters this
      // instance.
      return new SnmpInfo(this);
    }

    /// <summary>Field number for the Sysoid field.</summary>
    public const int SysoidFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2 (1 &lt;&lt; 3 | 2 = 10). Each wrapper value travels as a
    /// length-delimited nested message, which lets a null field be left out entirely while an empty
    /// string is still sent.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_sysoid_codec = pb::FieldCodec.ForClassWrapper<string>(10);
    private string sysoid_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Sysoid {
      get { return sysoid_; }
      set {
        sysoid_ = value;
      }
    }

    /// <summary>Field number for the Name field.</summary>
    public const int NameFieldNumber = 2;
    /// <summary>
    /// Tag 18 = 2 &lt;&lt; 3 | 2. Every string field here follows the same pattern: field number
    /// times eight plus two.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_name_codec = pb::FieldCodec.ForClassWrapper<string>(18);
    private string name_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    /// <summary>Field number for the Description field.</summary>
    public const int DescriptionFieldNumber = 3;
    private static readonly pb::FieldCodec<string> _single_description_codec = pb::FieldCodec.ForClassWrapper<string>(26);
    private string description_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the Contact field.</summary>
    public const int ContactFieldNumber = 4;
    private static readonly pb::FieldCodec<string> _single_contact_codec = pb::FieldCodec.ForClassWrapper<string>(34);
    private string contact_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Contact {
      get { return contact_; }
      set {
        contact_ = value;
      }
    }

    /// <summary>Field number for the Location field.</summary>
    public const int LocationFieldNumber = 5;
    private static readonly pb::FieldCodec<string> _single_location_codec = pb::FieldCodec.ForClassWrapper<string>(42);
    private string location_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Location {
      get { return location_; }
      set {
        location_ = value;
      }
    }

    /// <summary>Field number for the IsWindows field.</summary>
    public const int IsWindowsFieldNumber = 6;
    /// <summary>
    /// The struct wrapper codec reads and writes bool?, so "never set" stays distinct from false.
    /// Tag 50 is field 6 shifted left by three (48) plus wire type 2.
    /// </summary>
    private static readonly pb::FieldCodec<bool?> _single_isWindows_codec = pb::FieldCodec.ForStructWrapper<bool>(50);
    private bool? isWindows_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool? IsWindows {
      get { return isWindows_; }
      set {
        isWindows_ = value;
      }
    }

    /// <summary>Field number for the Domain field.</summary>
    public const int DomainFieldNumber = 7;
    private static readonly pb::FieldCodec<string> _single_domain_codec = pb::FieldCodec.ForClassWrapper<string>(58);
    private string domain_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Domain {
      get { return domain_; }
      set {
        domain_ = value;
      }
    }

    /// <summary>Field number for the VendorCode field.</summary>
    public const int VendorCodeFieldNumber = 8;
    /// <summary>
    /// Tag 66 = 8 &lt;&lt; 3 | 2. The int? keeps "never set" apart from an explicit 0.
    /// </summary>
    private static readonly pb::FieldCodec<int?> _single_vendorCode_codec = pb::FieldCodec.ForStructWrapper<int>(66);
    private int? vendorCode_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int? VendorCode {
      get { return vendorCode_; }
      set {
        vendorCode_ = value;
      }
    }

    /// <summary>Field number for the Manufacturer field.</summary>
    public const int ManufacturerFieldNumber = 9;
    private static readonly pb::FieldCodec<string> _single_manufacturer_codec = pb::FieldCodec.ForClassWrapper<string>(74);
    private string manufacturer_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Manufacturer {
      get { return manufacturer_; }
      set {
        manufacturer_ = value;
      }
    }

    /// <summary>Field number for the Model field.</summary>
    public const int ModelFieldNumber = 10;
    private static readonly pb::FieldCodec<string> _single_model_codec = pb::FieldCodec.ForClassWrapper<string>(82);
    private string model_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Model {
      get { return model_; }
      set {
        model_ = value;
      }
    }

    /// <summary>Field number for the SerialNumber field.</summary>
    public const int SerialNumberFieldNumber = 11;
    private static readonly pb::FieldCodec<string> _single_serialNumber_codec = pb::FieldCodec.ForClassWrapper<string>(90);
    private string serialNumber_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string SerialNumber {
      get { return serialNumber_; }
      set {
        serialNumber_ = value;
      }
    }

    /// <summary>Field number for the PrinterName field.</summary>
    public const int PrinterNameFieldNumber = 12;
    /// <summary>
    /// Tag 98 = 12 &lt;&lt; 3 | 2, the largest tag in this message. It is still below 128, so like
    /// every tag here it takes a single byte on the wire.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_printerName_codec = pb::FieldCodec.ForClassWrapper<string>(98);
    private string printerName_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PrinterName {
      get { return printerName_; }
      set {
        printerName_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // A non-SnmpInfo argument becomes null through the as-cast and so compares unequal.
      return Equals(other as SnmpInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(SnmpInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares fields one by one with !=. Strings compare by content, and the nullable bool and
      // int compare so that null matches only null, so a field set to "" or false differs from one
      // left null.
      if (Sysoid != other.Sysoid) return false;
      if (Name != other.Name) return false;
      if (Description != other.Description) return false;
      if (Contact != other.Contact) return false;
      if (Location != other.Location) return false;
      if (IsWindows != other.IsWindows) return false;
      if (Domain != other.Domain) return false;
      if (VendorCode != other.VendorCode) return false;
      if (Manufacturer != other.Manufacturer) return false;
      if (Model != other.Model) return false;
      if (SerialNumber != other.SerialNumber) return false;
      if (PrinterName != other.PrinterName) return false;
      // Unknown fields count too, so two messages with identical known fields still differ if only
      // one carried extra unrecognised data.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-null field, so null fields add nothing. Equal
      // messages get equal hashes because this checks the same fields Equals does.
      int hash = 1;
      if (sysoid_ != null) hash ^= Sysoid.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (contact_ != null) hash ^= Contact.GetHashCode();
      if (location_ != null) hash ^= Location.GetHashCode();
      if (isWindows_ != null) hash ^= IsWindows.GetHashCode();
      if (domain_ != null) hash ^= Domain.GetHashCode();
      if (vendorCode_ != null) hash ^= VendorCode.GetHashCode();
      if (manufacturer_ != null) hash ^= Manufacturer.GetHashCode();
      if (model_ != null) hash ^= Model.GetHashCode();
      if (serialNumber_ != null) hash ^= SerialNumber.GetHashCode();
      if (printerName_ != null) hash ^= PrinterName.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging, using the library's diagnostic
      // formatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to WriteRawMessage, which reaches InternalWriteTo through the IBufferMessage
      // interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Writes known fields in field-number order and skips nulls. A set field holding "" or false
      // is still written as its tag plus an empty wrapper, which is what lets a reader restore it
      // as non-null rather than absent.
      if (sysoid_ != null) {
        _single_sysoid_codec.WriteTagAndValue(ref output, Sysoid);
      }
      if (name_ != null) {
        _single_name_codec.WriteTagAndValue(ref output, Name);
      }
      if (description_ != null) {
        _single_description_codec.WriteTagAndValue(ref output, Description);
      }
      if (contact_ != null) {
        _single_contact_codec.WriteTagAndValue(ref output, Contact);
      }
      if (location_ != null) {
        _single_location_codec.WriteTagAndValue(ref output, Location);
      }
      if (isWindows_ != null) {
        _single_isWindows_codec.WriteTagAndValue(ref output, IsWindows);
      }
      if (domain_ != null) {
        _single_domain_codec.WriteTagAndValue(ref output, Domain);
      }
      if (vendorCode_ != null) {
        _single_vendorCode_codec.WriteTagAndValue(ref output, VendorCode);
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
      if (printerName_ != null) {
        _single_printerName_codec.WriteTagAndValue(ref output, PrinterName);
      }
      // Unknown fields go last, after every known field, whatever position they held in the input.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must mirror InternalWriteTo check for check, or the declared length would not match the
      // bytes written. For example, Sysoid = "" adds 2 (one tag byte and a zero length byte),
      // while a null field adds 0.
      int size = 0;
      if (sysoid_ != null) {
        size += _single_sysoid_codec.CalculateSizeWithTag(Sysoid);
      }
      if (name_ != null) {
        size += _single_name_codec.CalculateSizeWithTag(Name);
      }
      if (description_ != null) {
        size += _single_description_codec.CalculateSizeWithTag(Description);
      }
      if (contact_ != null) {
        size += _single_contact_codec.CalculateSizeWithTag(Contact);
      }
      if (location_ != null) {
        size += _single_location_codec.CalculateSizeWithTag(Location);
      }
      if (isWindows_ != null) {
        size += _single_isWindows_codec.CalculateSizeWithTag(IsWindows);
      }
      if (domain_ != null) {
        size += _single_domain_codec.CalculateSizeWithTag(Domain);
      }
      if (vendorCode_ != null) {
        size += _single_vendorCode_codec.CalculateSizeWithTag(VendorCode);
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
      if (printerName_ != null) {
        size += _single_printerName_codec.CalculateSizeWithTag(PrinterName);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(SnmpInfo other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // A field is copied only when the source has it set, and then only when ours is null or the
      // source value is not the default. For example, ours "abc" with source "" keeps "abc", ours
      // null with source "" becomes "", and ours "abc" with source "x" becomes "x".
      if (other.sysoid_ != null) {
        if (sysoid_ == null || other.Sysoid != "") {
          Sysoid = other.Sysoid;
        }
      }
      if (other.name_ != null) {
        if (name_ == null || other.Name != "") {
          Name = other.Name;
        }
      }
      if (other.description_ != null) {
        if (description_ == null || other.Description != "") {
          Description = other.Description;
        }
      }
      if (other.contact_ != null) {
        if (contact_ == null || other.Contact != "") {
          Contact = other.Contact;
        }
      }
      if (other.location_ != null) {
        if (location_ == null || other.Location != "") {
          Location = other.Location;
        }
      }
      if (other.isWindows_ != null) {
        // Same rule for the bool: a source false fills only a null, and a source true always
        // overwrites.
        if (isWindows_ == null || other.IsWindows != false) {
          IsWindows = other.IsWindows;
        }
      }
      if (other.domain_ != null) {
        if (domain_ == null || other.Domain != "") {
          Domain = other.Domain;
        }
      }
      if (other.vendorCode_ != null) {
        // A source 0 fills only a null VendorCode; any other number replaces whatever is stored.
        if (vendorCode_ == null || other.VendorCode != 0) {
          VendorCode = other.VendorCode;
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
      if (other.printerName_ != null) {
        if (printerName_ == null || other.PrinterName != "") {
          PrinterName = other.PrinterName;
        }
      }
      // Combines the unknown fields from both sides instead of replacing ours with the source's.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands off to ReadRawMessage, which calls InternalMergeFrom. Parsing into an existing
      // instance merges into its current values rather than clearing them first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 once the input is exhausted, which ends the loop; every other tag
      // selects a case.
      while ((tag = input.ReadTag()) != 0)
      switch(tag) {
        default:
          // Any tag without a case is stored whole in _unknownFields and re-emitted on output.
          // This includes a known field number arriving with another wire type, such as 8 for
          // field 1 as a varint.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // Applies the same keep rule as MergeFrom. When a field repeats in the input, the last
          // non-empty value wins; for example "abc" then "" leaves "abc", and "" is kept only if
          // Sysoid was still null.
          string value = _single_sysoid_codec.Read(ref input);
          if (sysoid_ == null || value != "") {
            Sysoid = value;
          }
          break;
        }
        case 18: {
          string value = _single_name_codec.Read(ref input);
          if (name_ == null || value != "") {
            Name = value;
          }
          break;
        }
        case 26: {
          string value = _single_description_codec.Read(ref input);
          if (description_ == null || value != "") {
            Description = value;
          }
          break;
        }
        case 34: {
          string value = _single_contact_codec.Read(ref input);
          if (contact_ == null || value != "") {
            Contact = value;
          }
          break;
        }
        case 42: {
          string value = _single_location_codec.Read(ref input);
          if (location_ == null || value != "") {
            Location = value;
          }
          break;
        }
        case 50: {
          bool? value = _single_isWindows_codec.Read(ref input);
          // A decoded false only fills a null IsWindows; a decoded true always replaces the stored
          // value.
          if (isWindows_ == null || value != false) {
            IsWindows = value;
          }
          break;
        }
        case 58: {
          string value = _single_domain_codec.Read(ref input);
          if (domain_ == null || value != "") {
            Domain = value;
          }
          break;
        }
        case 66: {
          int? value = _single_vendorCode_codec.Read(ref input);
          // A decoded 0 only fills a null VendorCode; any other value replaces the stored one.
          if (vendorCode_ == null || value != 0) {
            VendorCode = value;
          }
          break;
        }
        case 74: {
          string value = _single_manufacturer_codec.Read(ref input);
          if (manufacturer_ == null || value != "") {
            Manufacturer = value;
          }
          break;
        }
        case 82: {
          string value = _single_model_codec.Read(ref input);
          if (model_ == null || value != "") {
            Model = value;
          }
          break;
        }
        case 90: {
          string value = _single_serialNumber_codec.Read(ref input);
          if (serialNumber_ == null || value != "") {
            SerialNumber = value;
          }
          break;
        }
        case 98: {
          string value = _single_printerName_codec.Read(ref input);
          if (printerName_ == null || value != "") {
            PrinterName = value;
          }
          break;
        }
      }
    }

  }

  /// <summary>
  /// Four optional string fields, Params, Vendor, Hostname and Mud, handled with the same
  /// null-means-absent, merge and parse rules as SnmpInfo.
  /// </summary>
  public sealed class DhcpInfo : pb::IMessage<DhcpInfo>, pb::IBufferMessage {
    /// <summary>
    /// Its factory creates a fresh DhcpInfo for each parse, so parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<DhcpInfo> _parser = new pb::MessageParser<DhcpInfo>(() => new DhcpInfo());
    /// <summary>
    /// Unrecognised input fields, kept so they are written back unchanged.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<DhcpInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Returns entry 18 of the message types listed by FingerprintsReflection.Descriptor, the
      // position reflection uses to describe DhcpInfo.
      get { return global::Miletra.DataPlatform.Fingerprints.FingerprintsReflection.Descriptor.MessageTypes[18]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DhcpInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DhcpInfo(DhcpInfo other) : this() {
      // Strings are immutable, so assignment is enough for the four fields; only the unknown-field
      // set is cloned.
      params_ = other.params_;
      vendor_ = other.vendor_;
      hostname_ = other.hostname_;
      mud_ = other.mud_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DhcpInfo Clone() {
      return new DhcpInfo(this);
    }

    /// <summary>Field number for the Params field.</summary>
    public const int ParamsFieldNumber = 1;
    /// <summary>
    /// Tag 10 = 1 &lt;&lt; 3 | 2, a length-delimited string wrapper, so null can be told apart from
    /// "".
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_params_codec = pb::FieldCodec.ForClassWrapper<string>(10);
    private string params_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Params {
      get { return params_; }
      set {
        params_ = value;
      }
    }

    /// <summary>Field number for the Vendor field.</summary>
    public const int VendorFieldNumber = 2;
    private static readonly pb::FieldCodec<string> _single_vendor_codec = pb::FieldCodec.ForClassWrapper<string>(18);
    private string vendor_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Vendor {
      get { return vendor_; }
      set {
        vendor_ = value;
      }
    }

    /// <summary>Field number for the Hostname field.</summary>
    public const int HostnameFieldNumber = 3;
    private static readonly pb::FieldCodec<string> _single_hostname_codec = pb::FieldCodec.ForClassWrapper<string>(26);
    private string hostname_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Hostname {
      get { return hostname_; }
      set {
        hostname_ = value;
      }
    }

    /// <summary>Field number for the Mud field.</summary>
    public const int MudFieldNumber = 4;
    /// <summary>
    /// Tag 34 = 4 &lt;&lt; 3 | 2, the last known field of this message.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_mud_codec = pb::FieldCodec.ForClassWrapper<string>(34);
    private string mud_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Mud {
      get { return mud_; }
      set {
        mud_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // A non-DhcpInfo argument becomes null through the cast and so compares unequal.
      return Equals(other as DhcpInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(DhcpInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String comparison by content, where null equals only null, followed by the unknown fields.
      if (Params != other.Params) return false;
      if (Vendor != other.Vendor) return false;
      if (Hostname != other.Hostname) return false;
      if (Mud != other.Mud) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // XOR of the hashes of the non-null fields, starting from 1, matching the fields Equals
      // compares.
      int hash = 1;
      if (params_ != null) hash ^= Params.GetHashCode();
      if (vendor_ != null) hash ^= Vendor.GetHashCode();
      if (hostname_ != null) hash ^= Hostname.GetHashCode();
      if (mud_ != null) hash ^= Mud.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Writes the set fields in field-number order; unknown fields follow at the end.
      if (params_ != null) {
        _single_params_codec.WriteTagAndValue(ref output, Params);
      }
      if (vendor_ != null) {
        _single_vendor_codec.WriteTagAndValue(ref output, Vendor);
      }
      if (hostname_ != null) {
        _single_hostname_codec.WriteTagAndValue(ref output, Hostname);
      }
      if (mud_ != null) {
        _single_mud_codec.WriteTagAndValue(ref output, Mud);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must match InternalWriteTo. For example, Hostname = "ab" adds 5 bytes: one for the tag,
      // one for the wrapper length, and three inside the wrapper for the inner tag, its length and
      // two characters.
      int size = 0;
      if (params_ != null) {
        size += _single_params_codec.CalculateSizeWithTag(Params);
      }
      if (vendor_ != null) {
        size += _single_vendor_codec.CalculateSizeWithTag(Vendor);
      }
      if (hostname_ != null) {
        size += _single_hostname_codec.CalculateSizeWithTag(Hostname);
      }
      if (mud_ != null) {
        size += _single_mud_codec.CalculateSizeWithTag(Mud);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(DhcpInfo other) {
      if (other == null) {
        return;
      }
      // A source value is copied if ours is null or the source value is non-empty, so a source ""
      // never erases an existing string.
      if (other.params_ != null) {
        if (params_ == null || other.Params != "") {
          Params = other.Params;
        }
      }
      if (other.vendor_ != null) {
        if (vendor_ == null || other.Vendor != "") {
          Vendor = other.Vendor;
        }
      }
      if (other.hostname_ != null) {
        if (hostname_ == null || other.Hostname != "") {
          Hostname = other.Hostname;
        }
      }
      if (other.mud_ != null) {
        if (mud_ == null || other.Mud != "") {
          Mud = other.Mud;
        }
      }
      // Unknown fields from both messages are combined.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges parsed fields into current values through InternalMergeFrom; existing fields are
      // not cleared first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Reads tags until ReadTag returns 0 at the end of input.
      while ((tag = input.ReadTag()) != 0)
      switch(tag) {
        default:
          // Tags other than 10, 18, 26 and 34 are kept in _unknownFields.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          string value = _single_params_codec.Read(ref input);
          // A decoded "" fills only a null Params; any non-empty value replaces the stored one, so
          // the last non-empty occurrence wins.
          if (params_ == null || value != "") {
            Params = value;
          }
          break;
        }
        case 18: {
          string value = _single_vendor_codec.Read(ref input);
          if (vendor_ == null || value != "") {
            Vendor = value;
          }
          break;
        }
        case 26: {
          string value = _single_hostname_codec.Read(ref input);
          if (hostname_ == null || value != "") {
            Hostname = value;
          }
          break;
        }
        case 34: {
          string value = _single_mud_codec.Read(ref input);
          if (mud_ == null || value != "") {
            Mud = value;
          }
          break;
        }
      }
    }

  }

}

#endregion
