/*
 * Version API settings; EndpointUrl and Channel start as null despite their non-nullable types,
 * and ItChannel may stay null.
 */
namespace Miletra.OnPremise.AutoUpdate.Configuration.Options;

public class VersionApiOptions
{
    public const string VersionApiOptionsSection = "VersionApi";
    
    public string EndpointUrl { get; set; } = null!;
    
    public string Channel { get; set; } = null!;
    
    public string? ItChannel { get; set; }
}
