/// <summary>
/// Declares one parameterless Release method, which every ITypedCursor must also provide.
/// </summary>
internal interface IReleasable
{
    void Release();
}
