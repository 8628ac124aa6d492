/*
 * Answer to an update-availability check that adds version, download URL and hash fields to the
 * inherited error text.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

public class IsUpdateAvailableResponse : AutoUpdateApiResponse
{
    public string VersionToUpdateTo { get; set; } = string.Empty;
    public string DownloadUrl { get; set; } = string.Empty;
    public string FileHash { get; set; } = string.Empty;
    /// <summary>
    /// These nullable flags let a value that was never sent stay distinct from false.
    /// </summary>
    public bool? ResultOk { get; set; }
    
    public int? SpaceRequiredMb { get; set; }
    
    public bool? UpdateAvailable { get; set; }
    
    public string Description { get; set; } = string.Empty;
    public bool? IsManualInstallationRequired { get; set; }
}
