/// <summary>
/// Declares one parameterless Release method with no result, for implementers to supply.
/// </summary>
internal interface IReleasable
{
    void Release();
}
