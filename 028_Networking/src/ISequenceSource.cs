/// <summary>
/// Declares a source whose only member hands out an untyped sequence cursor.
/// </summary>
internal interface ISequenceSource
{
    ISequenceCursor GetCursor();
}
