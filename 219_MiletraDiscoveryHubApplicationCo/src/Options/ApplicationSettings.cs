namespace Miletra.Discovery.Hub.Application.Contracts.Options;

public class ApplicationSettings
{
    /// <summary>
    /// Identity of this hub.
    /// </summary>
    public Guid HubId { get; set; }

    /// <summary>
    /// Starts as null! only to quiet nullable warnings, so it stays null unless configuration
    /// binding sets it.
    /// </summary>
    public string CloudSiteUrl { get; set; } = null!;

    /// <summary>
    /// The name of the certificate file that is used by the Hub to talk to the Miletra sites.
    /// </summary>
    public string MiletraSiteCommunicationCertificateName { get; set; } = null!;
}
