/// <summary>
/// Declares cursor members MoveNext, an untyped Current method and Reset, with no implementation.
/// </summary>
internal interface ISequenceCursor
{
    bool MoveNext();

    object Current();

    void Reset();
}
