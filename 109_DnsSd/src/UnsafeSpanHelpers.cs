using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Wrapper to convert between <typeparamref name="TBuffer"/> and an array of <typeparamref name="TElement"/>.
/// </summary>
internal sealed class UnsafeSpanHelpers
{
    /// <summary>
    /// Retrieves a span over the elements at a ref location.
    /// </summary>
    internal static ReadOnlySpan<TElement> AsReadOnlySpan<TBuffer, TElement>(in TBuffer buffer, int byteCount)
        => MemoryMarshal.CreateReadOnlySpan(in Unsafe.As<TBuffer, TElement>(
            ref Unsafe.AsRef(in buffer)), byteCount);

    /// <summary>
    /// Retrieves a reference from an array at a certain index.
    /// </summary>
    internal static ref TElement ElementRef<TBuffer, TElement>(ref TBuffer source, int byteOffset)
        => ref Unsafe.Add(ref Unsafe.As<TBuffer, TElement>(
            ref source), byteOffset);
}
