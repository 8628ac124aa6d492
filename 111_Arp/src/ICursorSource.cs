/// <summary>
/// Declares one method that produces an untyped ICursor for walking the source's items.
/// </summary>
internal interface ICursorSource
{
    ICursor CreateCursor();
}
