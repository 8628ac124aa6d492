/// <summary>
/// Adds GetEnumerator, which returns a typed cursor, alongside the inherited untyped CreateCursor.
/// </summary>
internal interface ITypedCursorSource<T> : ICursorSource
{
    ITypedCursor<T> GetEnumerator();
}
