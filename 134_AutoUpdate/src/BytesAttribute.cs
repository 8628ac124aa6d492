/// <summary>
/// Attaches a byte array to a program element. The single-byte constructor wraps its argument in a
/// one-element array, and the array constructor stores the given reference without copying it.
/// </summary>
[MarkerAttribute]
[global::System.AttributeUsage(
    global::System.AttributeTargets.Class
        | global::System.AttributeTargets.Property
        | global::System.AttributeTargets.Field
        | global::System.AttributeTargets.Event
        | global::System.AttributeTargets.Parameter
        | global::System.AttributeTargets.ReturnValue
        | global::System.AttributeTargets.GenericParameter,
    AllowMultiple = false,
    Inherited = false
)]
internal sealed class BytesAttribute : global::System.Attribute
{
    public readonly byte[] Data;

    public BytesAttribute(byte value) => Data = new byte[] { value };

    public BytesAttribute(byte[] values) => Data = values;
}
