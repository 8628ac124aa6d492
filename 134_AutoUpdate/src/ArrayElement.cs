#nullable disable

/// <summary>
/// Represents a <see cref="T:System.Array" />.
/// </summary>
/// <remarks>
/// When copying from an array variant it becomes a reference to the passed array.
/// Modifying the contents of one variant affects the other.
/// </remarks>
internal sealed class ArrayElement : ValueBase
{
    /// <summary>
    /// Data mapping
    /// Object: Value
    /// </summary>
    private System.Array array;

    /// <summary>
    /// Data mapping
    /// Object: Indices
    /// </summary>
    private int[] indices;

    public ArrayElement()
        : base(11)
    {
    }

    /// <summary>
    /// Get or set the associated array.
    /// </summary>
    /// <returns>Returns the associated array.</returns>
    public System.Array GetArray()
    {
        return array;
    }

    public void SetArray(System.Array value)
    {
        array = value;
    }

    /// <summary>
    /// Get or set the array indexes.
    /// </summary>
    /// <returns>Returns the array indexes.</returns>
    public int[] GetIndices()
    {
        return indices;
    }

    public void SetIndices(int[] value)
    {
        indices = value;
    }

    /// <summary>
    /// Get and set the actual value contained in Value.
    /// </summary>
    /// <returns>Returns the actual value.</returns>
    public override object ReadElement()
    {
        // The value is read from the shared array on every call, so changes made through any
        // element that shares the array are seen here.
        return GetArray().GetValue(GetIndices());
    }

    public override void WriteElement(object value)
    {
        GetArray().SetValue(value, GetIndices());
    }

    /// <summary>
    /// Create a copy of current.
    /// </summary>
    /// <returns>New Variant.</returns>
    public override Element Clone()
    {
        // A shallow copy: the array, the index array and the container are shared, not duplicated.
        ArrayElement copy = new ArrayElement();
        copy.SetArray(GetArray());
        copy.SetIndices(GetIndices());
        copy.SetContainer(GetContainer());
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
        SetValueType(source.GetValueType());
        // Only another array element can be assigned; every other type code throws.
        if (source.GetTypeCode() == 11)
        {
            ArrayElement other = (ArrayElement)source;
            SetArray(other.GetArray());
            SetIndices(other.GetIndices());
            SetContainer(other.GetContainer());
        }
        else
        {
            throw new System.ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// Two elements match only when they hold the same array instance and equal index sequences;
    /// other must be an ArrayElement or the cast throws.
    /// </summary>
    public override bool IsSameLocation(ValueBase other)
    {
        ArrayElement element = (ArrayElement)other;
        return GetArray() == element.GetArray() && IntArrayComparer.ArraysEqual(GetIndices(), element.GetIndices());
    }
}
