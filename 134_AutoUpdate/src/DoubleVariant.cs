internal sealed class DoubleVariant : Element
{
    private double value;

    public DoubleVariant()
        : base(8) { }

    public double GetDoubleValue() => value;

    public void SetDoubleValue(double newValue) => value = newValue;

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object GetValue() => GetDoubleValue();

    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetValue(object newValue) =>
        SetDoubleValue(System.Convert.ToDouble(newValue));

    public override Element Clone()
    {
        DoubleVariant result = new DoubleVariant();
        result.SetDoubleValue(value);
        result.SetValueType(GetValueType());
        return result;
    }

    public override Element Assign(Element other)
    {
        SetValueType(other.GetValueType());
        // Codes 0, 15, 19 and 20 are handled by ByteVariant, IntVariant2 and UIntVariant but have
        // no case here. They throw ArgumentOutOfRangeException after the value type has already
        // been copied.
        switch (other.GetTypeCode())
        {
            case 1:
                SetDoubleValue(((IntVariant2)other).GetIntValue());
                break;
            case 3:
                SetDoubleValue(((UIntVariant)other).GetUIntValue());
                break;
            case 7:
                // The single source is cast explicitly, while every other case relies on implicit
                // widening of the getter's result.
                SetDoubleValue((double)((SingleVariant)other).aln());
                break;
            case 8:
                SetDoubleValue(((DoubleVariant)other).GetDoubleValue());
                break;
            case 12:
                SetDoubleValue(((ByteVariant)other).GetByteValue());
                break;
            case 13:
                SetDoubleValue(((LongValue)other).GetValue2());
                break;
            case 14:
                SetDoubleValue(((UShortVariant)other).alu());
                break;
            case 16:
                SetDoubleValue(((UInt16ValueState)other).GetUInt16());
                break;
            case 17:
                SetDoubleValue(((SByteVariant)other).GetSByte());
                break;
            case 22:
                SetDoubleValue(((FloatValue)other).GetValue3());
                break;
            case 26:
                SetDoubleValue(((ShortVariant)other).GetShort());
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
