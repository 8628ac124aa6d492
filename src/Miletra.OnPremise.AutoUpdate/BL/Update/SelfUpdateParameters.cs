// Missing product type (134): what AutoUpdateManager hands to IExecuteSelfUpdate.StartUpdate.
namespace Miletra.OnPremise.AutoUpdate.BL.Update;

public class SelfUpdateParameters
{
    public string Service { get; set; }
    public string BackupLocation { get; set; }
    public string Destination { get; set; }
    public string Source { get; set; }
    public string SelfUpdateExecutablePath { get; set; }
    public string Hash { get; set; }
}
