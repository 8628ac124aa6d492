/// <summary>
/// Typed cursor that is also releasable; its Current hides the inherited object-returning Current.
/// </summary>
internal interface ITypedSequenceCursor<T> : ISequenceCursor, IReleasable
{
    new T Current();
}
