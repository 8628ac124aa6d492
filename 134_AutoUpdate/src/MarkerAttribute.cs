/*
 * Declares an empty attribute class that is marked with itself.
 */
#nullable disable

[Marker]
internal sealed class MarkerAttribute : System.Attribute
{
    public MarkerAttribute() { }
}
