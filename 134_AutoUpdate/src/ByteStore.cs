/*
 * Keeps a growable byte list in which each byte is stored through MaskByte with its index and
 * restored by UnmaskByte on read. The raw list contents therefore differ from the logical values.
 */
using System;
using global::System.Collections.Generic;

internal sealed partial class ByteStore : ListBase, IDisposable
{
    private List<byte> store = new List<byte>();

    [global::System.Runtime.CompilerServices.SpecialName]
    public int GetCount() => store.Count;

    public void Clear() => store.Clear();

    public ListBase __n6ebf554ec4bb46b0a6b2deca() => new ByteStore();

    public void Dispose()
    {
        Clear();
        store = null;
    }

    public void GetAt(int index, out byte value) =>
        value = UnmaskByte(store[index], index);

    /// <summary>
    /// Writing past the end pads the gap with masked zeros: with 2 stored bytes, SetAt(4) adds
    /// masked 0 at indexes 2 and 3, then the value at 4.
    /// </summary>
    public void SetAt(int index, ref byte value)
    {
        for (int count = store.Count; ; count++)
        {
            if (count > index)
            {
                store[index] = MaskByte(value, index);
                break;
            }
            if (count == index)
            {
                store.Add(MaskByte(value, count));
                break;
            }
            store.Add(MaskByte(0, count));
        }
    }
}
