// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Nbtstat;

/// <summary>Big-endian (network order) conversions of the NetBIOS name service packets; names are ASCII.</summary>
public static partial class BigEndianBitConverter
{
    public static byte[] BytesFromString(string name) => System.Text.Encoding.ASCII.GetBytes(name);
    public static byte[] GetBytes(short versionNumber) => new[] { (byte)(versionNumber >> 8), (byte)versionNumber };
    public static byte[] GetBytes(int versionNumber) => new[] { (byte)(versionNumber >> 24), (byte)(versionNumber >> 16), (byte)(versionNumber >> 8), (byte)versionNumber };
    public static string StringFromBytes(byte[] bytes, int i, int length) => System.Text.Encoding.ASCII.GetString(bytes, i, length);
    public static string StringFromBytes(byte[] nameBytes) => System.Text.Encoding.ASCII.GetString(nameBytes);
    public static int ToInt(byte[] bytes, int i) => System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(i, 4));
    public static short ToShort(byte[] bytes, int i) => System.Buffers.Binary.BinaryPrimitives.ReadInt16BigEndian(bytes.AsSpan(i, 2));
}
