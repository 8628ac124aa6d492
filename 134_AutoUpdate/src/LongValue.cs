/*
 * Holds a 64-bit signed integer as an Element with type code 13. SetValue(object) converts boxed
 * values, Clone copies the value and the value type, and Assign reads a source Element by its type
 * code, casting it to the matching variant class and widening or converting its value to long.
 */
#nullable disable

/// <summary>
/// Represents a 64-bit integer.
/// </summary>
internal sealed class LongValue : Element
{
    /// <summary>
    /// Data mapping
    /// 64bit: Value
    /// </summary>
    private long longValue;

    /// <summary>
    /// Initialize the Value to 0.
    /// </summary>
    public LongValue()
        : base(13)
    {
    }

    /// <summary>
    /// Initialize Value.
    /// </summary>
    /// <param name="value">64-bit integer.</param>
    public LongValue(long value)
        : this()
    {
        longValue = value;
    }

    /// <summary>
    /// Get the Value.
    /// </summary>
    /// <returns>Returns 64-bit integer.</returns>
    public long GetValue2()
    {
        return longValue;
    }

    public void SetValue(long value)
    {
        longValue = value;
    }

    /// <summary>
    /// Get or set the Value.
    /// </summary>
    /// <returns>Returns 64-bit integer.</returns>
    public override object GetValue()
    {
        return GetValue2();
    }

    public override void SetValue(object value)
    {
        // A ulong is reinterpreted by the cast in an unchecked context, so 18446744073709551615
        // becomes -1; float and double are cast, which truncates toward zero, e.g. 2.9 becomes 2
        // and -2.9 becomes -2.
        if (value is ulong)
        {
            SetValue((long)(ulong)value);
        }
        else if (value is float)
        {
            SetValue((long)(float)value);
        }
        else if (value is double)
        {
            SetValue((long)(double)value);
        }
        else
        {
            // Every other type goes through Convert.ToInt64, which throws OverflowException for
            // values outside the long range.
            SetValue(System.Convert.ToInt64(value));
        }
    }

    /// <summary>
    /// Create a copy of current.
    /// </summary>
    /// <returns>New Variant.</returns>
    public override Element Clone()
    {
        LongValue copy = new LongValue();
        copy.SetValue(longValue);
        copy.SetValueType(GetValueType());
        return copy;
    }

    /// <summary>
    /// Copy source into current.
    /// </summary>
    /// <param name="source">Source variant.</param>
    /// <returns>Returns current variant.</returns>
    public override Element Assign(Element source)
    {
        // The value type is copied before the switch, so it has already changed when an unknown
        // type code makes the method throw.
        SetValueType(source.GetValueType());
        switch (source.GetTypeCode())
        {
            case 0:
                SetValue((long)((IntPtrVariant)source).GetHandle());
                break;
            case 1:
                SetValue(((IntVariant2)source).GetIntValue());
                break;
            case 3:
                SetValue(((UIntVariant)source).GetUIntValue());
                break;
            case 7:
                // Convert.ToInt64 rounds a floating value to the nearest integer, while the casts
                // in the double and FloatValue cases truncate.
                SetValue(System.Convert.ToInt64(((SingleVariant)source).GetSingle()));
                break;
            case 8:
                SetValue((long)((DoubleVariant)source).GetDoubleValue());
                break;
            case 12:
                SetValue((long)((ByteVariant)source).GetByteValue());
                break;
            case 13:
                SetValue(((LongValue)source).GetValue2());
                break;
            case 14:
                SetValue((long)((UShortVariant)source).GetUShort());
                break;
            case 15:
                // The value passes through Convert.ToByte first, which throws OverflowException
                // when it lies outside 0 to 255.
                SetValue((long)System.Convert.ToByte(((SByteVariant2)source).GetSByteValue()));
                break;
            case 16:
                SetValue((long)((UInt16ValueState)source).GetUInt16());
                break;
            case 17:
                SetValue(((SByteVariant)source).GetSByte());
                break;
            case 19:
                SetValue(System.Convert.ToInt64((object)((EnumVariant)source).GetEnum()));
                break;
            case 20:
                // A UIntPtr is widened to ulong and then reinterpreted as long, so values above
                // long.MaxValue come out negative.
                SetValue((long)(ulong)((UIntPtrVariant)source).GetUIntPtr());
                break;
            case 22:
                SetValue((long)((FloatValue)source).GetValue3());
                break;
            case 26:
                SetValue((long)((ShortVariant)source).GetShort());
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }

        return this;
    }
}
