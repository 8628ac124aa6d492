/*
 * Lists website hosting modes, with Unknown as the default value 0.
 */
namespace Miletra.OnPremise.AutoUpdate.BL;

public enum WebsiteInstallationMode
{
    Unknown,
    IISExpress,
    IIS
}
