/// <summary>
/// Holds an int as an Element with type code 1. SetValue and Assign narrow other numeric values
/// into it: casts wrap or truncate, while Convert-based paths range-check and throw. Assign copies
/// the other element's value type first, computes the int from the matching variant by type code,
/// and stores it with a single SetIntValue.
/// </summary>
internal sealed class IntVariant2 : Element
{
    private int value;

    public IntVariant2()
        : base(1) { }

    /// <summary>
    /// Sets the type code through the parameterless constructor, then stores the value.
    /// </summary>
    public IntVariant2(int initialValue)
        : this() => value = initialValue;

    public int GetIntValue() => value;

    public void SetIntValue(int newValue) => value = newValue;

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object GetValue() => GetIntValue();

    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetValue(object newValue)
    {
        // ushort widens exactly. uint, long and ulong casts keep the low 32 bits, so uint
        // 4294967295 becomes -1. float and double truncate toward zero, so 2.9 becomes 2. Other
        // types, including int, go through Convert.ToInt32.
        SetIntValue(
            newValue is ushort ushortValue
                ? ushortValue
                : (
                    (newValue is uint uintValue) ? ((int)uintValue)
                    : ((newValue is long longValue) ? ((int)longValue)
                    : ((newValue is ulong ulongValue) ? ((int)ulongValue)
                    : ((newValue is float floatValue) ? ((int)floatValue)
                    : ((newValue is double doubleValue) ? ((int)doubleValue) : System.Convert.ToInt32(newValue))))))
        );
    }

    public override Element Clone()
    {
        IntVariant2 result = new IntVariant2();
        result.SetIntValue(value);
        result.SetValueType(GetValueType());
        return result;
    }

    public override Element Assign(Element other)
    {
        SetValueType(other.GetValueType());
        int result;
        switch (other.GetTypeCode())
        {
            case 0:
                result = (int)((IntPtrVariant)other).GetHandle();
                break;
            case 1:
                result = ((IntVariant2)other).GetIntValue();
                break;
            case 3:
                result = (int)((UIntVariant)other).GetUIntValue();
                break;
            case 7:
                // Codes 7, 13 and 19 use Convert.ToInt32, which throws OverflowException when out
                // of range, whereas the casts for codes 3 and 20 wrap.
                result = System.Convert.ToInt32(((SingleVariant)other).aln());
                break;
            case 8:
                result = (int)((DoubleVariant)other).GetDoubleValue();
                break;
            case 12:
                result = ((ByteVariant)other).GetByteValue();
                break;
            case 13:
                result = System.Convert.ToInt32(((LongValue)other).GetValue2());
                break;
            case 14:
                result = (int)((UShortVariant)other).alu();
                break;
            case 15:
                // Code 15 goes through Convert.ToByte, so only values from 0 to 255 pass and all
                // others throw OverflowException.
                result = System.Convert.ToByte(((SByteVariant2)other).ako());
                break;
            case 16:
                result = ((UInt16ValueState)other).GetUInt16();
                break;
            case 17:
                result = ((SByteVariant)other).GetSByte();
                break;
            case 19:
                result = System.Convert.ToInt32(((EnumVariant)other).GetEnum());
                break;
            case 20:
                result = (int)(uint)((UIntPtrVariant)other).asi();
                break;
            case 22:
                result = (int)((FloatValue)other).GetValue3();
                break;
            case 26:
                result = ((ShortVariant)other).GetShort();
                break;
            default:
                {
                    global::System.ArgumentOutOfRangeException ex =
                        new global::System.ArgumentOutOfRangeException();
                    throw ex;
                }
        }
        // The field changes only after the switch succeeds, although the value type was already
        // copied at the top.
        SetIntValue(result);
        return this;
    }
}
