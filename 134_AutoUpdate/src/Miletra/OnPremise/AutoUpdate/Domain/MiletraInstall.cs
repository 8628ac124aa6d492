/*
 * Holds one machine's install data: the constructor copies its four arguments into settable
 * properties, and WebsiteInstall stays null when it is not passed.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain;

public class MiletraInstall
{
    public MiletraInstall(string machineName, string version, bool isScanServer, WebsiteInstall? websiteInstall = null)
    {
        MachineName = machineName;
        Version = version;
        IsScanServer = isScanServer;
        WebsiteInstall = websiteInstall;
    }

    public string MachineName { get; set; }
    public string Version { get; set; }
    public bool IsScanServer { get; set; }
    public WebsiteInstall? WebsiteInstall { get; set; }
}
