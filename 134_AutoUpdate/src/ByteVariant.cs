/// <summary>
/// Holds one byte as an Element with type code 12 and converts other values into it. SetValue
/// narrows boxed numbers by cast and sends anything else through Convert.ToByte. Assign copies the
/// other element's value type, then switches on its type code and casts the matching variant's
/// value to a byte. Clone builds a new instance with the same byte and value type.
/// </summary>
internal sealed class ByteVariant : Element
{
    private byte value;

    public ByteVariant()
        : base(12) { }

    public byte GetByteValue() => value;

    public void SetByteValue(byte newValue) => value = newValue;

    public override Element Clone()
    {
        ByteVariant clone = new ByteVariant();
        clone.SetByteValue(value);
        clone.SetValueType(GetValueType());
        return clone;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object GetValue() => GetByteValue();

    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetValue(object newValue)
    {
        switch (newValue)
        {
            case short shortValue:
                // In an unchecked context the casts keep the low 8 bits, so int 300 becomes 44 and
                // -1 becomes 255. Float and double drop the fraction first.
                SetByteValue((byte)shortValue);
                break;
            case int intValue:
                SetByteValue((byte)intValue);
                break;
            case long longValue:
                SetByteValue((byte)longValue);
                break;
            case ushort ushortValue:
                SetByteValue((byte)ushortValue);
                break;
            case uint uintValue:
                SetByteValue((byte)uintValue);
                break;
            case ulong ulongValue:
                SetByteValue((byte)ulongValue);
                break;
            case float floatValue:
                SetByteValue((byte)floatValue);
                break;
            case double doubleValue:
                SetByteValue((byte)doubleValue);
                break;
            default:
                // Convert.ToByte range-checks and throws OverflowException where the casts above
                // would wrap. It also handles byte itself and strings.
                SetByteValue(System.Convert.ToByte(newValue));
                break;
        }
    }

    public override Element Assign(Element other)
    {
        // The value type is copied before the switch, so it has already changed when an unknown
        // type code throws.
        SetValueType(other.GetValueType());
        switch (other.GetTypeCode())
        {
            case 0:
                SetByteValue((byte)(int)((IntPtrVariant)other).GetHandle());
                break;
            case 1:
                SetByteValue((byte)((IntVariant2)other).GetIntValue());
                break;
            case 3:
                SetByteValue((byte)((UIntVariant)other).GetUIntValue());
                break;
            case 7:
                // Codes 7, 15 and 19 go through Convert.ToByte and can throw on out-of-range
                // values, while the other codes cast and keep only the low byte.
                SetByteValue(System.Convert.ToByte(((SingleVariant)other).aln()));
                break;
            case 8:
                SetByteValue((byte)((DoubleVariant)other).GetDoubleValue());
                break;
            case 12:
                SetByteValue(((ByteVariant)other).GetByteValue());
                break;
            case 13:
                SetByteValue((byte)((LongValue)other).GetValue2());
                break;
            case 14:
                SetByteValue((byte)((UShortVariant)other).alu());
                break;
            case 15:
                SetByteValue(System.Convert.ToByte(((SByteVariant2)other).ako()));
                break;
            case 16:
                SetByteValue((byte)((UInt16ValueState)other).GetUInt16());
                break;
            case 17:
                SetByteValue((byte)((SByteVariant)other).GetSByte());
                break;
            case 19:
                SetByteValue(System.Convert.ToByte(((EnumVariant)other).GetEnum()));
                break;
            case 20:
                SetByteValue((byte)(uint)((UIntPtrVariant)other).asi());
                break;
            case 22:
                SetByteValue((byte)((FloatValue)other).GetValue3());
                break;
            case 26:
                SetByteValue((byte)((ShortVariant)other).GetShort());
                break;
            // Any type code without a case here, such as 2 or 18, throws
            // ArgumentOutOfRangeException.
            default:
                {
                    global::System.ArgumentOutOfRangeException ex =
                        new global::System.ArgumentOutOfRangeException();
                    throw ex;
                }
        }
        return this;
    }
}
