namespace PrineMex.Domain;

public partial class Asset
{
    /// <summary>A VESA (PNP) manufacturer id as a display's EDID gives it: three capital letters, e.g. "DEL".</summary>
    public static bool IsVesaManufacturerCode(string trimmed) => trimmed is { Length: 3 } && trimmed.All(c => c is >= 'A' and <= 'Z');
}
