/// <summary>
/// Record of a name, a flags byte, a start index, a count, an array of MemberEntry and an array of
/// PositionFlagState, with plain accessors and three bit tests on the flags.
/// </summary>
internal sealed class TypeDescriptor
{
    private byte flags;

    private string name;

    private int startIndex;

    private int count;

    private MemberEntry[] members;

    private PositionFlagState[] nestedTypes;

    public MemberEntry[] GetMembers() => members;

    public void SetMembers(MemberEntry[] value) => members = value;

    public PositionFlagState[] GetNestedTypes() => nestedTypes;

    public void SetNestedTypes(PositionFlagState[] value) => nestedTypes = value;

    public string GetName() => name;

    public void SetName(string value) => name = value;

    public int GetCount() => count;

    public void SetCount(int value) => count = value;

    public int GetStartIndex() => startIndex;

    public void SetStartIndex(int value) => startIndex = value;

    public byte GetFlags() => flags;

    public void SetFlags(byte value) => flags = value;

    /// <summary>
    /// Each test checks one bit of flags: for flags 0x05, HasFlagBit1 and HasFlagBit4 return true
    /// and HasFlagBit2 returns false.
    /// </summary>
    public bool HasFlagBit2() => (GetFlags() & 2) != 0;

    public bool HasFlagBit1() => (GetFlags() & 1) != 0;

    public bool HasFlagBit4() => (GetFlags() & 4) != 0;
}
