/*
 * Holds three service names as constants, which are compiled into every caller that uses them.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain;

public static class ServiceNames
{
    public const string PrineMex = "prinemex";
    public const string WebsiteIISExpressService = "IISExpressSVC";
    public const string MiletraLocalDbService = "miletraLocalDbService";
}
