/*
 * Treats one slot of a System.Array as a value, addressed by an array reference and a 64-bit
 * index, and reads and writes go straight through to that slot. Assign and Clone copy only the
 * reference and the index, so the copies point at the same slot and do not snapshot its content.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ArrayElement2: ValueBase {

    private System.Array array;

    private Int64 index;

    /// <summary>
    /// The base receives 24, the type code that Assign requires of its argument.
    /// </summary>
    public ArrayElement2(): 
            base(24) {
    }

    public System.Array GetArray() {
        return array;
    }

    public void SetArray(System.Array a) {
        array = a;
    }

    public Int64 GetIndex() {
        return index;
    }

    public void SetIndex(Int64 a) {
        index = a;
    }

    #region Methods, sorted in override-order

    [SpecialName()]
    public override System.Object GetValue() {
        return array.GetValue(index);
    }

    [SpecialName()]
    public override void SetValue(System.Object a) {
        array.SetValue(a, index);
    }

    public override Element Assign(Element a) {
        SetValueType(a.GetValueType());
        if ((a.GetTypeCode() != 24)) {
            throw new ArgumentOutOfRangeException();
        }
        ArrayElement2 b = ((ArrayElement2)(a));
        SetArray(b.GetArray());
        SetIndex(b.GetIndex());
        wq(b.wp());
        return this;
    }

    public override Element Clone() {
        ArrayElement2 clone = new ArrayElement2();
        clone.SetArray(array);
        clone.SetIndex(index);
        clone.wq(wp());
        clone.SetValueType(GetValueType());
        return clone;
    }

    /// <summary>
    /// Equality means the same array reference and an equal index. The argument must be an
    /// ArrayElement2, or the cast throws.
    /// </summary>
    public override Boolean EqualsValue(ValueBase a) {
        ArrayElement2 b = ((ArrayElement2)(a));
        return ((GetIndex() == b.GetIndex()) 
                    && (GetArray() == b.GetArray()));
    }

    #endregion
}
