using PrineMex.Domain.CertificateScanning;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.CertificateScanning;

/// <summary>
/// The certificates of a Windows computer's stores (tblCertificate, which the web console's local computer page reads through
/// Web50hwlocalcomputer): a row per store (Folder) a certificate was found in. Each save replaces the asset's earlier rows.
/// </summary>
public partial class CertificateScanningManager
{
    public void SaveCertificatesForAsset(int assetIdNumeric, IEnumerable<Certificate> certificates) => SaveCertificatesForAsset(assetIdNumeric, certificates, null);

    /// <summary>The asset's certificates; none given (a scan that carried no certificates) leaves its rows.</summary>
    public void SaveCertificatesForAsset(int assetIdNumeric, IEnumerable<Certificate> certificates, object arg2)
    {
        if (certificates == null)
        {
            return;
        }
        DB.Instance.ExecuteNonQuery("DELETE FROM tblCertificate WHERE AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", assetIdNumeric));
        foreach (var certificate in certificates)
        foreach (var location in certificate.Locations)
        {
            DB.Instance.ExecuteNonQuery("INSERT INTO tblCertificate (AssetID, FriendlyName, Subject, Issuer, NotBefore, NotAfter, Thumbprint, HasPrivateKey, Archived, Folder) " +
                "VALUES (@AssetID, @FriendlyName, @Subject, @Issuer, @NotBefore, @NotAfter, @Thumbprint, @HasPrivateKey, @Archived, @Folder)",
                P("@AssetID", assetIdNumeric), P("@FriendlyName", certificate.FriendlyName), P("@Subject", certificate.SubjectName), P("@Issuer", certificate.IssuerName),
                P("@NotBefore", certificate.NotBefore), P("@NotAfter", certificate.NotAfter), P("@Thumbprint", certificate.Thumbprint),
                P("@HasPrivateKey", certificate.HasPrivateKey), P("@Archived", certificate.Archived), P("@Folder", location.Folder));
        }
    }

    private static System.Data.IDbDataParameter P(string name, object value) => DB.Instance.NewDBParameter(name, value ?? DBNull.Value);
}
