/// <summary>
/// Generic iterable whose GetEnumerator hides the non-generic one, returning a typed, resettable
/// cursor.
/// </summary>
internal interface IIterable<T> : INonGenericIterable
{
    new ITypedCursor<T> GetEnumerator();
}
