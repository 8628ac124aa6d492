/// <summary>
/// Non-generic cursor exposing MoveNext, an object-typed Current and Reset, shaped like
/// IEnumerator.
/// </summary>
internal interface IModuleCursor
{
    bool MoveNext();

    object Current { get; }

    void Reset();
}
