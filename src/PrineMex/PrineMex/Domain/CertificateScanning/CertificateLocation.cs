namespace PrineMex.Domain.CertificateScanning;

/// <summary>A store a certificate was found in: its folder (store location and name, e.g. LocalMachine\Root) on the asset.</summary>
public partial class CertificateLocation
{
    public int AssetId { get; set; }
    public string Folder { get; set; }
}
