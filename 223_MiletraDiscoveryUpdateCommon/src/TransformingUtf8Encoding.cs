/*
 * UTF-8 encoding with a byte order mark that runs Transform on strings before encoding and after
 * decoding.
 */
using System.Text;

internal sealed partial class TransformingUtf8Encoding : UTF8Encoding
{
    public TransformingUtf8Encoding() : base(true)
    {
    }

    public override byte[] GetBytes(string s)
    {
        return base.GetBytes(Transform(s));
    }

    public override string GetString(byte[] bytes)
    {
        return Transform(base.GetString(bytes));
    }
}
