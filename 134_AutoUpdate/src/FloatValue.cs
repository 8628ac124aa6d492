#nullable disable

/// <summary>
/// Represents a single precision float.
/// </summary>
internal sealed class FloatValue : Element
{
    /// <summary>
    /// Data mapping
    /// Float: Value
    /// </summary>
    private float floatValue;

    /// <summary>
    /// Initialize the type code. The Value defaults to 0.0f.
    /// </summary>
    public FloatValue()
        : base(22)
    {
    }

    /// <summary>
    /// Get or set the single precision float.
    /// </summary>
    /// <returns>Returns the single precision float.</returns>
    public float GetValue3()
    {
        return floatValue;
    }

    public void SetValue(float value)
    {
        floatValue = value;
    }

    /// <summary>
    /// Get or set the single precision float.
    /// </summary>
    /// <returns>Returns the single precision float.</returns>
    public override object GetValue()
    {
        return GetValue3();
    }

    /// <summary>
    /// Convert.ToSingle throws for types it cannot convert, such as null-free non-numeric objects,
    /// instead of yielding zero.
    /// </summary>
    public override void SetValue(object value)
    {
        SetValue(System.Convert.ToSingle(value));
    }

    /// <summary>
    /// Create a copy of current.
    /// </summary>
    /// <returns>New Variant.</returns>
    public override Element Clone()
    {
        FloatValue copy = new FloatValue();
        copy.SetValue(floatValue);
        copy.SetValueType(GetValueType());
        return copy;
    }

    /// <summary>
    /// Copy source into current and perform type conversions if necessary.
    /// </summary>
    /// <param name="source">Source variant.</param>
    /// <returns>Returns current variant.</returns>
    public override Element Assign(Element source)
    {
        // As in the other variants, the value type changes before the type code is checked.
        SetValueType(source.GetValueType());
        switch (source.GetTypeCode())
        {
            case 22:
                SetValue(((FloatValue)source).GetValue3());
                break;
            case 12:
                SetValue((float)((ByteVariant)source).GetByteValue());
                break;
            case 26:
                SetValue((float)((ShortVariant)source).GetShort());
                break;
            case 1:
                SetValue((float)((IntVariant2)source).GetIntValue());
                break;
            case 13:
                // long and uint sources can lose precision, since a float holds only 24
                // significant bits.
                SetValue((float)((LongValue)source).GetValue2());
                break;
            case 17:
                SetValue((float)((SByteVariant)source).GetSByte());
                break;
            case 16:
                SetValue((float)((UInt16ValueState)source).GetUInt16());
                break;
            case 3:
                SetValue((float)((UIntVariant)source).GetUIntValue());
                break;
            case 14:
                SetValue((float)((UShortVariant)source).GetUShort());
                break;
            case 8:
                SetValue((float)((DoubleVariant)source).GetDoubleValue());
                break;
            case 19:
                SetValue(System.Convert.ToSingle((object)((EnumVariant)source).GetEnum()));
                break;
            case 7:
                SetValue((float)((SingleVariant)source).GetSingle());
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
}
