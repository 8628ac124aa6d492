namespace PrineMex.DeviceDiscovery;

public static partial class MyConvert
{
    /// <summary>A database value as a number: 0 for NULL or text that is no number.</summary>
    public static int ToInt(object arg0) => int.TryParse(arg0?.ToString(), out var value) ? value : 0;
}
