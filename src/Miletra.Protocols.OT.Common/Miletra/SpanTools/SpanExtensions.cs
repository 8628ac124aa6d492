using Miletra.SpanTools.Enumeration;

namespace Miletra.SpanTools;

public static class SpanExtensions
{
    /// <summary>Splits on every occurrence of the delimiter sequence; a span without it comes back whole.</summary>
    public static SpanDelimiterMultipleEnumerator<T> EnumerateOn<T>(this ReadOnlySpan<T> span, ReadOnlySpan<T> delimiter) where T : IEquatable<T>
        => new(span, delimiter);

    /// <summary>Splits on every occurrence of the delimiter; empty pieces are kept, so positions stay.</summary>
    public static SpanDelimiterEnumerator<T> EnumerateOn<T>(this ReadOnlySpan<T> span, T delimiter) where T : IEquatable<T>
        => new(span, delimiter);
}
