/*
 * Request for creating a license token, with Environment and TokenType sent as plain ints; only
 * AssetState lacks an empty default.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.Configuration;

public class CreateLicenseTokenRequest
{
    public string License { get; set; } = string.Empty;
    public string Version { get; set; } = string.Empty;
    public int Environment { get; set; }
    public string OrderReference { get; set; } = string.Empty;
    public int TokenType { get; set; }
    public string AssetState { get; set; }
}
