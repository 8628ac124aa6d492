/*
 * Holds a byte kind, an integer count and a Variant payload behind plain getters and setters;
 * nothing here checks or links the three values.
 */
#nullable disable

internal sealed class TypedEntry
{
    private byte kind;

    private int count;

    private Variant payload;

    public TypedEntry()
    {
    }
    public byte GetKind() { return kind; }
    public void SetKind(byte value) { kind = value; }
    public int GetCount() { return count; }
    public void SetCount(int value) { count = value; }
    public Variant GetPayload() { return payload; }
    public void SetPayload(Variant value) { payload = value; }
}
