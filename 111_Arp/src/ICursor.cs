/// <summary>
/// Declares iteration where MoveNext advances, Current returns the item untyped and Reset restarts.
/// </summary>
internal interface ICursor
{
    bool MoveNext();

    object Current();

    void Reset();
}
