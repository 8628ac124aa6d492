// The product id in the answer of the Lenovo support site's product look-up (getproducts?productId=<serial>): a JSON list of
// the products the serial matches; WarrantyScraper opens products/<id>/warranty with the first one's "Id".
using System.Text.Json;

namespace PrineMex.Utilities.URI;

public static partial class LenovoProductIdParser
{
    /// <summary>The first product's Id; "" when the answer holds no product (the scraper then tries its next address).</summary>
    public static string Parse(string arg0)
    {
        if (string.IsNullOrWhiteSpace(arg0))
            return string.Empty;
        using var document = JsonDocument.Parse(arg0);
        var root = document.RootElement;
        var product = root.ValueKind == JsonValueKind.Array ? (root.GetArrayLength() > 0 ? root[0] : default) : root;
        if (product.ValueKind != JsonValueKind.Object)
            return string.Empty;
        foreach (var property in product.EnumerateObject())
            if (property.Name.Equals("id", System.StringComparison.OrdinalIgnoreCase))
                return property.Value.ValueKind == JsonValueKind.String ? property.Value.GetString() ?? string.Empty : string.Empty;
        return string.Empty;
    }
}
