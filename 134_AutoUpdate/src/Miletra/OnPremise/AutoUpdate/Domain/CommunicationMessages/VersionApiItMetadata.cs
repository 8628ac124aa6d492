/*
 * Metadata variant that carries its installer list through the Versions property.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

public class VersionApiItMetadata : VersionApiMetadataBase
{
    public ItVersion Versions { get; set; }
}
