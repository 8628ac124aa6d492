/// <summary>
/// Holds a uint as an Element with type code 3. SetValue casts signed and wider boxed numbers,
/// which wrap in an unchecked context, and sends the rest through Convert.ToUInt32, which
/// range-checks. Assign copies the other element's value type, then converts the value of the
/// variant that matches its type code, and throws ArgumentOutOfRangeException for codes without a
/// case. Clone copies both the number and the value type.
/// </summary>
internal sealed class UIntVariant : Element
{
    private uint value;

    public UIntVariant()
        : base(3) { }

    public uint GetUIntValue() => value;

    public void SetUIntValue(uint newValue) => value = newValue;

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object GetValue() => GetUIntValue();

    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetValue(object newValue)
    {
        switch (newValue)
        {
            case short shortValue:
                // Values wrap: short -1 becomes 4294967295 and long 4294967296 becomes 0.
                SetUIntValue((uint)shortValue);
                break;
            case int intValue:
                SetUIntValue((uint)intValue);
                break;
            case long longValue:
                SetUIntValue((uint)longValue);
                break;
            case ulong ulongValue:
                SetUIntValue((uint)ulongValue);
                break;
            case float floatValue:
                SetUIntValue((uint)floatValue);
                break;
            case double doubleValue:
                SetUIntValue((uint)doubleValue);
                break;
            default:
                // ushort, uint and byte have no case and reach Convert.ToUInt32, which converts
                // them exactly. Negative or too-large values of other unmatched types throw
                // OverflowException here.
                SetUIntValue(System.Convert.ToUInt32(newValue));
                break;
        }
    }

    public override Element Clone()
    {
        UIntVariant result = new UIntVariant();
        result.SetUIntValue(value);
        result.SetValueType(GetValueType());
        return result;
    }

    public override Element Assign(Element other)
    {
        SetValueType(other.GetValueType());
        switch (other.GetTypeCode())
        {
            case 0:
                SetUIntValue((uint)(int)((IntPtrVariant)other).GetHandle());
                break;
            case 1:
                SetUIntValue((uint)((IntVariant2)other).GetIntValue());
                break;
            case 3:
                SetUIntValue(((UIntVariant)other).GetUIntValue());
                break;
            case 7:
                SetUIntValue(System.Convert.ToUInt32(((SingleVariant)other).aln()));
                break;
            case 8:
                SetUIntValue((uint)((DoubleVariant)other).GetDoubleValue());
                break;
            case 12:
                SetUIntValue(((ByteVariant)other).GetByteValue());
                break;
            case 13:
                SetUIntValue((uint)((LongValue)other).GetValue2());
                break;
            case 14:
                SetUIntValue((uint)((UShortVariant)other).alu());
                break;
            case 15:
                // Code 15 goes through Convert.ToByte, which limits it to 0..255. Code 17 casts
                // instead, so sbyte -1 becomes 4294967295.
                SetUIntValue(System.Convert.ToByte(((SByteVariant2)other).ako()));
                break;
            case 16:
                SetUIntValue(((UInt16ValueState)other).GetUInt16());
                break;
            case 17:
                SetUIntValue((uint)((SByteVariant)other).GetSByte());
                break;
            case 19:
                // Codes 7 and 19 are range-checked by Convert.ToUInt32 and throw OverflowException
                // for negative or too-large values.
                SetUIntValue(System.Convert.ToUInt32(((EnumVariant)other).GetEnum()));
                break;
            case 20:
                SetUIntValue((uint)((UIntPtrVariant)other).asi());
                break;
            case 22:
                SetUIntValue((uint)((FloatValue)other).GetValue3());
                break;
            case 26:
                SetUIntValue((uint)((ShortVariant)other).GetShort());
                break;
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
