/*
 * Holds the IIS site name as a single string constant.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain;

public static class WebsiteNames
{
    public const string MiletraIisSiteName = "Miletra Web Site";
}
