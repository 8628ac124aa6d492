/*
 * Reinterprets a value of one type as elements of another type in place, without copying, by using
 * Unsafe.As. Callers must keep elementCount and index within the buffer's size, because these
 * methods do not check them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal sealed class MemoryAccess
{
    /// <summary>
    /// The span aliases the caller's buffer, so it is valid only while that variable is alive.
    /// </summary>
    internal static ReadOnlySpan<TElement> CreateReadOnlySpanOf<TBuffer, TElement>(in TBuffer buffer,
        int elementCount)
    {
        return MemoryMarshal.CreateReadOnlySpan(in Unsafe.As<TBuffer, TElement>(
            ref Unsafe.AsRef(in buffer)), elementCount);
    }

    internal static ref TElement GetElementRef<TBuffer, TElement>(ref TBuffer buffer, int index)
    {
        return ref Unsafe.Add(ref Unsafe.As<TBuffer, TElement>(ref buffer), index);
    }
}
