/// <summary>
/// Wraps a single integer in an immutable struct, and holds a native-sized integer inside the
/// shared Element value model, where it can be copied and converted from other elements. Callers
/// read and write the handle directly or through the boxed GetValue and SetValue pair. Assign
/// converts another element according to its type code, and Clone copies both the handle and the
/// value type into a new instance.
/// </summary>
internal readonly struct Ordinal2(
    int value)
{
  public readonly int Value = value;
}

/// <summary>
/// Represents a native-sized signed integer value.
/// </summary>
internal sealed class IntPtrVariant
  : Element
{
  /// <summary>
  /// Starts at zero; base(0) tags this class with type code 0, which is the code other elements'
  /// Assign methods match when they cast to IntPtrVariant.
  /// </summary>
  private nint handle;

  /// <summary>
  /// Initializes a new instance of the <see cref="IntPtrVariant" /> class.
  /// </summary>
  public IntPtrVariant()
    : base(0)
  {
  }

  /// <summary>
  /// Gets the value.
  /// </summary>
  public nint GetHandle() => this.handle;

  /// <summary>
  /// Sets the value.
  /// </summary>
  public void SetHandle(nint value) => this.handle = value;

  /// <inheritdoc />
  public override Element Clone()
  {
    IntPtrVariant intPtrVariant = new IntPtrVariant();
    intPtrVariant.SetHandle(this.handle);
    intPtrVariant.SetValueType(this.GetValueType());
    return (Element) intPtrVariant;
  }

  /// <summary>
  /// Gets the value.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public override object GetValue() => (object) this.GetHandle();

  /// <summary>
  /// Sets the value.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public override void SetValue(object value) => this.SetHandle((nint) value);

  /// <summary>
  /// Copies the source's value type first, then picks a conversion by the source's type code.
  /// Floating values are truncated toward zero, so a DoubleVariant holding 3.9 yields 3. An
  /// unlisted code throws ArgumentOutOfRangeException after the value type has already changed.
  /// </summary>
  public override Element Assign(Element value)
  {
    this.SetValueType(value.GetValueType());
    switch (value.GetTypeCode())
    {
      case 0:
        this.SetHandle(((IntPtrVariant) value).GetHandle());
        break;
      case 1:
        this.SetHandle((nint) ((IntVariant2) value).GetIntValue());
        break;
      case 3:
        this.SetHandle((nint) (long) ((UIntVariant) value).GetUIntValue());
        break;
      case 7:
        this.SetHandle((nint) ((SingleVariant) value).GetSingle());
        break;
      case 8:
        this.SetHandle((nint) (long) ((DoubleVariant) value).GetDoubleValue());
        break;
      case 12:
        this.SetHandle((nint) (int) ((ByteVariant) value).GetByteValue());
        break;
      case 13:
        this.SetHandle((nint) ((LongValue) value).GetValue2());
        break;
      case 14:
        this.SetHandle((nint) (long) ((UShortVariant) value).GetUShort());
        break;
      case 16:
        this.SetHandle((nint) (int) ((UInt16ValueState) value).GetUInt16());
        break;
      case 17:
        this.SetHandle((nint) (int) ((SByteVariant) value).GetSByte());
        break;
      case 19:
        // Enum values go through Convert.ToInt64, so any underlying integral type is widened
        // before the handle is built.
        this.SetHandle(new nint(global::System.Convert.ToInt64((object) ((EnumVariant) value).GetEnum())));
        break;
      case 21:
        MethodBaseState methodBaseState = (MethodBaseState) value;
        this.SetHandle(methodBaseState.GetFunctionPointer());
        break;
      case 22:
        this.SetHandle((nint) (long) ((FloatValue) value).GetValue3());
        break;
      case 26:
        this.SetHandle((nint) (int) ((ShortVariant) value).GetShort());
        break;
      default:
        throw new global::System.ArgumentOutOfRangeException();
    }
    return (Element) this;
  }
}
