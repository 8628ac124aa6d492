/// <summary>
/// Holds a boxed enum value inside the Element model and converts other elements into the type of
/// the enum it currently holds. That runtime type is the target of every conversion in SetValue and
/// Assign, so the instance must already hold a non-null enum. The value constructor ensures this by
/// falling back to the private default member when passed null, while the parameterless constructor
/// leaves the value unset.
/// </summary>
internal sealed class EnumVariant
  : Element
{
  private global::System.Enum enumValue;

  public EnumVariant()
    : base(19)
  {
  }

  public EnumVariant(global::System.Enum value)
    : this()
  {
    // Null maps to EnumDefault.Value, so an instance built here has a type to convert into.
    this.enumValue = value ?? (global::System.Enum) EnumVariant.EnumDefault.Value;
  }

  public global::System.Enum GetEnum() => this.enumValue;

  public void SetEnum(global::System.Enum value)
  {
    if (value == null)
      throw new global::System.ArgumentException();
    this.enumValue = value;
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  public override object GetValue() => (object) this.GetEnum();

  [global::System.Runtime.CompilerServices.SpecialName]
  public override void SetValue(object value)
  {
    // Parses the value's string form into the current enum's type, so both a member name and its
    // number as text are accepted. A name that is not a member makes Enum.Parse throw.
    this.SetEnum((global::System.Enum) global::System.Enum.Parse(this.GetEnum().GetType(), value.ToString()));
  }

  public override Element Assign(Element value)
  {
    this.SetValueType(value.GetValueType());
    switch (value.GetTypeCode())
    {
      case 1:
        this.SetEnum((global::System.Enum) global::System.Enum.ToObject(this.enumValue.GetType(), ((IntVariant2) value).GetIntValue()));
        break;
      case 3:
        this.SetEnum((global::System.Enum) global::System.Enum.ToObject(this.enumValue.GetType(), ((UIntVariant) value).GetUIntValue()));
        break;
      case 7:
        this.SetEnum((global::System.Enum) global::System.Enum.ToObject(this.enumValue.GetType(), ((SingleVariant) value).GetSingle()));
        break;
      case 12:
        this.SetEnum((global::System.Enum) global::System.Enum.ToObject(this.enumValue.GetType(), ((ByteVariant) value).GetByteValue()));
        break;
      case 13:
        this.SetEnum((global::System.Enum) global::System.Enum.ToObject(this.enumValue.GetType(), ((LongValue) value).GetValue2()));
        break;
      case 14:
        this.SetEnum((global::System.Enum) global::System.Enum.ToObject(this.enumValue.GetType(), ((UShortVariant) value).GetUShort()));
        break;
      case 16:
        this.SetEnum((global::System.Enum) global::System.Enum.ToObject(this.enumValue.GetType(), ((UInt16ValueState) value).GetUInt16()));
        break;
      case 17:
        this.SetEnum((global::System.Enum) global::System.Enum.ToObject(this.enumValue.GetType(), ((SByteVariant) value).GetSByte()));
        break;
      case 19:
        global::System.Type type = this.enumValue.GetType();
        global::System.Enum otherValue = ((EnumVariant) value).GetEnum();
        // A source of the same enum type is copied as is; otherwise its value is converted through
        // Enum.ToObject into this instance's enum type.
        if (otherValue.GetType() == type)
        {
          this.SetEnum(otherValue);
          break;
        }
        this.SetEnum((global::System.Enum) global::System.Enum.ToObject(type, (object) otherValue));
        break;
      case 26:
        this.SetEnum((global::System.Enum) global::System.Enum.ToObject(this.enumValue.GetType(), ((ShortVariant) value).GetShort()));
        break;
      default:
        throw new global::System.ArgumentOutOfRangeException();
    }
    return (Element) this;
  }

  public override Element Clone()
  {
    // Because this goes through the value constructor, cloning an instance whose enum is null
    // gives a copy holding EnumDefault.Value.
    EnumVariant enumVariant = new EnumVariant(this.enumValue);
    enumVariant.SetValueType(this.GetValueType());
    return (Element) enumVariant;
  }

  private enum EnumDefault
  {
    Value = 0,
  }
}
