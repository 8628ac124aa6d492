// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Nbtstat;

public static partial class BigEndianBitConverter
{
    public static System.Collections.Generic.IEnumerable<byte> BytesFromString(string name) => throw new NotImplementedException();
    public static System.Collections.Generic.IEnumerable<byte> GetBytes(short versionNumber) => throw new NotImplementedException();
    public static System.Collections.Generic.IEnumerable<byte> GetBytes(int versionNumber) => throw new NotImplementedException();
    public static string StringFromBytes(byte[] bytes, int i, int arg2) => throw new NotImplementedException();
    public static string StringFromBytes(byte[] nameBytes) => throw new NotImplementedException();
    public static int ToInt(byte[] bytes, int i) => throw new NotImplementedException();
    public static short ToShort(byte[] bytes, int i) => throw new NotImplementedException();
}
