/// <summary>
/// Single-method contract for objects whose state can be reset through ResetState.
/// </summary>
internal interface IResettable
{
    void ResetState();
}
