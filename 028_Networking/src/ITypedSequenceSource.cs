/// <summary>
/// Typed source adding GetEnumerator, which returns a typed cursor alongside the inherited
/// GetCursor.
/// </summary>
internal interface ITypedSequenceSource<T> : ISequenceSource
{
    ITypedSequenceCursor<T> GetEnumerator();
}
