namespace PrineMex.Domain.CertificateScanning;

/// <summary>A certificate of a Windows computer's certificate stores (what tblCertificate keeps of it) and the stores it was found in.</summary>
public partial class Certificate
{
    public string FriendlyName { get; set; }
    public string SubjectName { get; set; }
    public string IssuerName { get; set; }
    public string Serial { get; set; }
    public string Thumbprint { get; set; }
    public DateTime NotBefore { get; set; }
    public DateTime NotAfter { get; set; }
    public bool HasPrivateKey { get; set; }
    public bool Archived { get; set; }
    public List<CertificateLocation> Locations { get; set; } = new();
}
