/*
 * Metadata variant with an installer URL, a file name, a schema version and a collection of
 * sub-components, all null until set.
 */
using System.Collections.Generic;

namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

public class VersionApiOnPremisesMetadata : VersionApiMetadataBase
{
    public string InstallerUrl { get; set; }
    public string FileName { get; set; }
    public string SchemaVersion { get; set; }
    public ICollection<SubComponent> SubComponents { get; set; }
}
