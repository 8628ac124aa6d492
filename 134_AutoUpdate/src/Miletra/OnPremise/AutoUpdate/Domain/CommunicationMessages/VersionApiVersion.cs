/*
 * Describes one published version with its product, channel, flags, byte size and SHA-256 hash,
 * plus its metadata in raw and typed form.
 */
using System.Diagnostics;

namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

[DebuggerDisplay("Version: {Version} Product: {Product} Channel: {Channel}")]
public class VersionApiVersion
{
    public string Version { get; set; }
    public string Product { get; set; }
    public string Channel { get; set; }
    public bool IsDeployed { get; set; }
    public bool IsCustom { get; set; }
    
    /// <summary>
    /// Raw metadata text; the typed form lives separately in MetadataDeserialized and is not
    /// derived from this property here.
    /// </summary>
    public string Metadata { get; set; }

    public VersionApiMetadataBase MetadataDeserialized { get; set; }
    public int SizeInBytes { get; set; }
    public string Sha256 { get; set; }
}
