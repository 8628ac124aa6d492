/// <summary>
/// Represents a fixed-8-bit-width signed integer value.
/// </summary>
internal sealed class SByteVariant
  : Element
{
  private sbyte storedValue;

  /// <summary>
  /// Initializes a new instance of the <see cref="SByteVariant" /> class.
  /// </summary>
  public SByteVariant()
    : base(17)
  {
  }

  /// <summary>
  /// Gets the value.
  /// </summary>
  public sbyte GetSByte() => this.storedValue;

  /// <summary>
  /// Sets the value.
  /// </summary>
  public void SetSByte(sbyte value) => this.storedValue = value;

  /// <summary>
  /// Gets the value.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public override object GetValue() => (object) this.GetSByte();

  /// <summary>
  /// Sets the value.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public override void SetValue(object value)
  {
    // Explicit casts keep only the low bits under default unchecked arithmetic, so int 200 becomes
    // -56 and double -3.7 becomes -3. Any other type, including sbyte itself and strings, goes to
    // Convert.ToSByte, which throws OverflowException for values outside -128 to 127.
    switch (value)
    {
      case byte num1:
        this.SetSByte((sbyte) num1);
        break;
      case short num2:
        this.SetSByte((sbyte) num2);
        break;
      case int num3:
        this.SetSByte((sbyte) num3);
        break;
      case long num4:
        this.SetSByte((sbyte) num4);
        break;
      case ushort num5:
        this.SetSByte((sbyte) num5);
        break;
      case uint num6:
        this.SetSByte((sbyte) num6);
        break;
      case ulong num7:
        this.SetSByte((sbyte) num7);
        break;
      case float num8:
        this.SetSByte((sbyte) num8);
        break;
      case double num9:
        this.SetSByte((sbyte) num9);
        break;
      default:
        this.SetSByte(global::System.Convert.ToSByte(value));
        break;
    }
  }

  /// <inheritdoc />
  public override Element Clone()
  {
    SByteVariant sbyteVariant = new SByteVariant();
    sbyteVariant.SetSByte(this.storedValue);
    sbyteVariant.SetValueType(this.GetValueType());
    return (Element) sbyteVariant;
  }

  public override Element Assign(Element value)
  {
    // The value type is taken from the source before the switch, so it changes even when an
    // unknown type code then throws ArgumentOutOfRangeException.
    this.SetValueType(value.GetValueType());
    switch (value.GetTypeCode())
    {
      case 0:
        this.SetSByte((sbyte) ((IntPtrVariant) value).GetHandle());
        break;
      case 1:
        this.SetSByte((sbyte) ((IntVariant2) value).GetIntValue());
        break;
      case 3:
        this.SetSByte((sbyte) ((UIntVariant) value).GetUIntValue());
        break;
      case 7:
        // Unlike the casts around it, Convert.ToSByte rounds a float to the nearest integer, ties
        // to even, and throws on overflow: 2.5 gives 2, 3.5 gives 4, and 200.0 throws.
        this.SetSByte(global::System.Convert.ToSByte(((SingleVariant) value).GetSingle()));
        break;
      case 8:
        this.SetSByte((sbyte) ((DoubleVariant) value).GetDoubleValue());
        break;
      case 12:
        this.SetSByte((sbyte) ((ByteVariant) value).GetByteValue());
        break;
      case 13:
        this.SetSByte((sbyte) ((LongValue) value).GetValue2());
        break;
      case 14:
        this.SetSByte((sbyte) ((UShortVariant) value).GetUShort());
        break;
      case 15:
        this.SetSByte(global::System.Convert.ToSByte(((SByteVariant2) value).GetSByteValue()));
        break;
      case 16:
        this.SetSByte((sbyte) ((UInt16ValueState) value).GetUInt16());
        break;
      case 17:
        // This is the same type code as this class, so the value is copied with no conversion.
        this.SetSByte(((SByteVariant) value).GetSByte());
        break;
      case 19:
        // Enum values go through their IConvertible conversion, which throws OverflowException
        // when the underlying number falls outside the sbyte range.
        this.SetSByte(global::System.Convert.ToSByte((object) ((EnumVariant) value).GetEnum()));
        break;
      case 22:
        this.SetSByte((sbyte) ((FloatValue) value).GetValue3());
        break;
      case 26:
        this.SetSByte((sbyte) ((ShortVariant) value).GetShort());
        break;
      default:
        throw new global::System.ArgumentOutOfRangeException();
    }
    return (Element) this;
  }
}

/// <summary>
/// Represents a 32-bit integer value.
/// </summary>
internal sealed class IntVariant
  : AbstractValueState
{
  private int storedValue;

  /// <summary>Initializes a new instance of the 
  /// <see cref="IntVariant" /> class.</summary>
  public IntVariant()
    : base(23)
  {
  }

  /// <summary>
  /// Gets the value.
  /// </summary>
  public int GetInt() => this.storedValue;

  /// <summary>
  /// Sets the value.
  /// </summary>
  public void SetInt(int value) => this.storedValue = value;

  public override Element Assign(Element value)
  {
    this.SetValueType(value.GetValueType());
    // Only another IntVariant, with type code 23, is accepted; any other source throws
    // ArgumentOutOfRangeException after the value type has been copied.
    if (value.GetTypeCode() == 23)
      this.SetInt(((IntVariant) value).GetInt());
    else
      throw new global::System.ArgumentOutOfRangeException();
    return (Element) this;
  }

  /// <summary>Performs a deep-copy clone of the current instance.
  /// </summary>
  public override Element Clone()
  {
    IntVariant intVariant = new IntVariant();
    intVariant.SetInt(this.storedValue);
    intVariant.SetValueType(this.GetValueType());
    return (Element) intVariant;
  }
}

/// <summary>
/// Represents a fixed-16-bit-width signed integer value.
/// </summary>
internal sealed class ShortVariant
  : Element
{
  private short storedValue;

  /// <summary>Initializes a new instance of the 
  /// <see cref="ShortVariant" /> class.</summary>
  public ShortVariant()
    : base(26)
  {
  }

  /// <summary>
  /// Gets the value.
  /// </summary>
  public short GetShort() => this.storedValue;

  /// <summary>
  /// Sets the value.
  /// </summary>
  public void SetShort(short value) => this.storedValue = value;

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetValue() => (object) this.GetShort();

  [System.Runtime.CompilerServices.SpecialName]
  public override void SetValue(object value)
  {
    // Byte, sbyte and short inputs have no case of their own and fall through to Convert.ToInt16,
    // which widens them without loss. The wider types listed are cast, so int 40000 wraps to
    // -25536 under unchecked arithmetic, while an out-of-range value reaching Convert.ToInt16
    // throws OverflowException.
    switch (value)
    {
      case int num1:
        this.SetShort((short) num1);
        break;
      case long num2:
        this.SetShort((short) num2);
        break;
      case ushort num3:
        this.SetShort((short) num3);
        break;
      case uint num4:
        this.SetShort((short) num4);
        break;
      case ulong num5:
        this.SetShort((short) num5);
        break;
      case float num6:
        this.SetShort((short) num6);
        break;
      case double num7:
        this.SetShort((short) num7);
        break;
      default:
        this.SetShort(global::System.Convert.ToInt16(value));
        break;
    }
  }

  /// <summary>Performs a deep-copy clone of the current instance.
  /// </summary>
  public override Element Clone()
  {
    ShortVariant shortVariant = new ShortVariant();
    shortVariant.SetShort(this.storedValue);
    shortVariant.SetValueType(this.GetValueType());
    return (Element) shortVariant;
  }

  public override Element Assign(Element value)
  {
    this.SetValueType(value.GetValueType());
    switch (value.GetTypeCode())
    {
      case 0:
        this.SetShort((short) ((IntPtrVariant) value).GetHandle());
        break;
      case 1:
        this.SetShort((short) ((IntVariant2) value).GetIntValue());
        break;
      case 3:
        this.SetShort((short) ((UIntVariant) value).GetUIntValue());
        break;
      case 7:
        // Rounds to the nearest integer, ties to even, and throws OverflowException beyond the
        // short range, whereas the double case below truncates: 1.5f gives 2, but 1.5 as a double
        // gives 1.
        this.SetShort(global::System.Convert.ToInt16(((SingleVariant) value).GetSingle()));
        break;
      case 8:
        this.SetShort((short) ((DoubleVariant) value).GetDoubleValue());
        break;
      case 12:
        // A byte always fits in a short, so the implicit widening needs no cast.
        this.SetShort(((ByteVariant) value).GetByteValue());
        break;
      case 13:
        this.SetShort((short) ((LongValue) value).GetValue2());
        break;
      case 14:
        this.SetShort((short) ((UShortVariant) value).GetUShort());
        break;
      case 15:
        // Goes through Convert.ToByte before widening, so the stored result lies between 0 and
        // 255.
        this.SetShort(global::System.Convert.ToByte(((SByteVariant2) value).GetSByteValue()));
        break;
      case 16:
        this.SetShort((short) ((UInt16ValueState) value).GetUInt16());
        break;
      case 17:
        this.SetShort(((SByteVariant) value).GetSByte());
        break;
      case 19:
        this.SetShort(global::System.Convert.ToInt16((object) ((EnumVariant) value).GetEnum()));
        break;
      case 22:
        this.SetShort((short) ((FloatValue) value).GetValue3());
        break;
      case 26:
        this.SetShort(((ShortVariant) value).GetShort());
        break;
      default:
        throw new global::System.ArgumentOutOfRangeException();
    }
    return (Element) this;
  }
}

/// <summary>
/// Runs an asymmetric block transform, preferring a platform engine and falling back to the managed one.
/// </summary>
internal sealed class CryptoStreamEngine
  : Engine,
    global::System.IDisposable
{
  /// <summary>
  /// The key's parameters supply the bit length that sizes the blocks, and the key is handed to
  /// whichever engine gets created.
  /// </summary>
  private readonly AsymmetricEngine key;
  private readonly bool forEncryption;
  private readonly bool useDefaultOnly;
  private readonly int inputBlockSize;
  private readonly int outputBlockSize;
  /// <summary>
  /// Replaced as a whole rather than changed in place, so a reader that copied the reference sees
  /// an engine and a flag that belong together.
  /// </summary>
  private CryptoStreamEngine.EngineHolder holder;
  /// <summary>
  /// Set only inside the lock, after holder is assigned, which lets EnsureEngine skip the lock on
  /// later calls.
  /// </summary>
  private bool initialized;
  /// <summary>
  /// Guards engine creation and the switch back to the default engine.
  /// </summary>
  private readonly object syncRoot = new object();

  public CryptoStreamEngine(bool forEncryption, AsymmetricEngine key, bool useDefaultOnly = false)
  {
    this.forEncryption = forEncryption;
    this.key = key;
    this.useDefaultOnly = true;
    // Both block sizes are fixed here from the key's bit length and stay the same even when the
    // engine is later swapped.
    int keySize = key.GetParameters().GetBitLength();
    this.inputBlockSize = CryptoStreamEngine.ComputeInputBlockSize(keySize, forEncryption);
    this.outputBlockSize = CryptoStreamEngine.ComputeOutputBlockSize(keySize, forEncryption);
  }

  public bool GetDirection() => this.forEncryption;

  [System.Runtime.CompilerServices.SpecialName]
  public int FirstBlock() => this.inputBlockSize;

  [System.Runtime.CompilerServices.SpecialName]
  public int LastBlock() => this.outputBlockSize;

  /// <summary>
  /// For a 2048-bit key, encryption takes (2048 - 1) / 8 = 255 input bytes and decryption takes
  /// (2048 + 7) / 8 = 256. The output sizes below are the same two values swapped.
  /// </summary>
  private static int ComputeInputBlockSize(int keySize, bool forEncryption)
  {
    if (!forEncryption)
      return (keySize + 7) / 8;
    return (keySize - 1) / 8;
  }

  private static int ComputeOutputBlockSize(int keySize, bool forEncryption)
  {
    if (!forEncryption)
      return (keySize - 1) / 8;
    return (keySize + 7) / 8;
  }

  public int TransformWithRandom(
    byte[] input,
    int inputOffset,
    int inputCount,
    byte[] output,
    int outputOffset,
    global::System.Security.Cryptography.RandomNumberGenerator rng)
  {
    // Creates the engine on first use, then works from a local copy of holder so the catch filter
    // tests the engine that actually failed.
    this.EnsureEngine();
    CryptoStreamEngine.EngineHolder current = this.holder;
    try
    {
      return current.engine.TransformWithRandom(input, inputOffset, inputCount, output, outputOffset, rng);
    }
    catch when (current.usesFallback)
    {
      // Only a failure from the fallback engine is retried, and only once, on a fresh default
      // engine. A failure from the default engine, including on the retry, propagates to the
      // caller.
      this.ResetToDefaultEngine();
      current = this.holder;
      return current.engine.TransformWithRandom(input, inputOffset, inputCount, output, outputOffset, rng);
    }
  }

  private void ResetToDefaultEngine()
  {
    lock (this.syncRoot)
    {
      CryptoStreamEngine.EngineHolder current = this.holder;
      // Rechecks under the lock, so when several threads fail at once, only the first replaces the
      // engine and the others reuse its default engine.
      if (!current.usesFallback)
        return;
      try
      {
        // Disposal errors are swallowed so that a failing fallback engine does not stop the switch
        // to the default one.
        global::System.IDisposable disposable = (object) current.engine as global::System.IDisposable;
        disposable?.Dispose();
      }
      catch
      {
      }
      Engine engine = this.CreateDefaultEngine(this.forEncryption, this.key);
      // A null default engine leaves the fallback in place and throws InvalidOperationException.
      if (engine == null)
        throw new global::System.InvalidOperationException();
      this.holder = new CryptoStreamEngine.EngineHolder()
      {
        usesFallback = false,
        engine = engine
      };
    }
  }

  private void EnsureEngine()
  {
    // The unlocked test avoids taking the lock once setup is done, and the second test inside the
    // lock stops two racing threads from both creating engines.
    if (this.initialized)
      return;
    lock (this.syncRoot)
    {
      if (this.initialized)
        return;
      Engine engine;
      // The fallback engine is tried only when useDefaultOnly is false; if it returns null, the
      // default engine is built instead.
      if (!this.useDefaultOnly && (engine = this.CreateFallbackEngine(this.forEncryption, this.key)) != null)
      {
        this.holder = new CryptoStreamEngine.EngineHolder()
        {
          usesFallback = true,
          engine = engine
        };
      }
      else
      {
        engine = this.CreateDefaultEngine(this.forEncryption, this.key);
        if (engine == null)
          throw new global::System.InvalidOperationException();
        this.holder = new CryptoStreamEngine.EngineHolder()
        {
          usesFallback = false,
          engine = engine
        };
      }
      this.initialized = true;
    }
  }

  protected Engine CreateDefaultEngine(bool forEncryption, AsymmetricEngine key)
  {
    return (Engine) new BlockTransformer(forEncryption, key);
  }

  protected Engine CreateFallbackEngine(bool forEncryption, AsymmetricEngine key)
  {
    return CngRsaKey.Create(forEncryption, key);
  }

  /// <summary>
  /// Disposes the current engine when it implements IDisposable and then clears holder; an engine
  /// that is not disposable is left in place.
  /// </summary>
  public void Dispose()
  {
    if ((object) this.holder?.engine is global::System.IDisposable disposable)
    {
      disposable.Dispose();
      this.holder = (CryptoStreamEngine.EngineHolder) null;
    }
  }

  /// <summary>
  /// Pairs an engine with the flag that tells TransformWithRandom whether a failure may be retried
  /// on the default engine.
  /// </summary>
  private sealed class EngineHolder
  {
    public bool usesFallback;
    public Engine engine;
  }
}
