namespace Miletra.SpanTools.Enumeration;

public ref struct SpanDelimiterEnumerator<T> where T : IEquatable<T>
{
    private ReadOnlySpan<T> _rest;
    private readonly T _delimiter;
    private bool _done;

    public SpanDelimiterEnumerator(ReadOnlySpan<T> span, T delimiter)
    {
        _rest = span;
        _delimiter = delimiter;
    }

    public ReadOnlySpan<T> Current { get; private set; }

    public SpanDelimiterEnumerator<T> GetEnumerator() => this;

    public bool MoveNext()
    {
        if (_done)
            return false;
        int index = _rest.IndexOf(_delimiter);
        if (index < 0)
        {
            Current = _rest;
            _done = true;
            return true;
        }

        Current = _rest[..index];
        _rest = _rest[(index + 1)..];
        return true;
    }
}

public ref struct SpanDelimiterMultipleEnumerator<T> where T : IEquatable<T>
{
    private ReadOnlySpan<T> _rest;
    private readonly ReadOnlySpan<T> _delimiter;
    private bool _done;

    public SpanDelimiterMultipleEnumerator(ReadOnlySpan<T> span, ReadOnlySpan<T> delimiter)
    {
        _rest = span;
        _delimiter = delimiter;
    }

    public ReadOnlySpan<T> Current { get; private set; }

    public SpanDelimiterMultipleEnumerator<T> GetEnumerator() => this;

    public bool MoveNext()
    {
        if (_done)
            return false;
        int index = _delimiter.IsEmpty ? -1 : _rest.IndexOf(_delimiter);
        if (index < 0)
        {
            Current = _rest;
            _done = true;
            return true;
        }

        Current = _rest[..index];
        _rest = _rest[(index + _delimiter.Length)..];
        return true;
    }
}
