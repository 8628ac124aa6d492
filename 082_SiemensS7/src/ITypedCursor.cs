/// <summary>
/// Cursor combining IModuleCursor and IResettable, whose Current of type T shadows the object-typed
/// one.
/// </summary>
internal interface ITypedCursor<T> : IModuleCursor, IResettable
{
    new T Current { get; }
}
