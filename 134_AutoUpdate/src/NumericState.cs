/// <summary>
/// Plain holder for two ints and four uints, each exposed through a getter and setter pair with no
/// checks or logic. All values start at zero, and any meaning they carry comes from the callers
/// that set them.
/// </summary>
internal sealed class NumericState
{
    private int firstInt;

    private int secondInt;

    private uint firstUInt;

    private uint secondUInt;

    private uint thirdUInt;

    private uint fourthUInt;

    public int GetFirstInt() => firstInt;

    public void SetFirstInt(int value) => firstInt = value;

    public int GetSecondInt() => secondInt;

    public void SetSecondInt(int value) => secondInt = value;

    public uint GetFirstUInt() => firstUInt;

    public void SetFirstUInt(uint value) => firstUInt = value;

    public uint GetSecondUInt() => secondUInt;

    public void SetSecondUInt(uint value) => secondUInt = value;

    public uint GetThirdUInt() => thirdUInt;

    public void SetThirdUInt(uint value) => thirdUInt = value;

    public uint GetFourthUInt() => fourthUInt;

    public void SetFourthUInt(uint value) => fourthUInt = value;
}
