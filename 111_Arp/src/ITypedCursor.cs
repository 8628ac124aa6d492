/// <summary>
/// Adds a typed Current that hides the object-returning one, plus Release from IReleasable.
/// </summary>
internal interface ITypedCursor<T> : ICursor, IReleasable
{
    new T Current();
}
