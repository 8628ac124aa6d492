/*
 * Empty base type that lets both metadata variants fill one shared property type.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

public class VersionApiMetadataBase;
