// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.WarrantyScanning.Helper;

public partial class NormalWarranty
{
    // an asset waiting for its warranty scrape; a rate-limited one comes back with ForceHpe set (WarrantyScanningService)
    public NormalWarranty(object asset) => ScanningAsset = (PrineMex.Domain.Scanning.IScanningAsset)asset;
    public NormalWarranty(object n, bool arg1, bool arg2) : this(n) { ForceHpe = arg1; ForceStartDate = arg2; }
    public bool ForceHpe { get; set; }
    public bool ForceStartDate { get; set; }
    public PrineMex.Domain.Scanning.IScanningAsset ScanningAsset { get; set; }
}

public static partial class UriHelper
{
    // the url with the protocol set in front (https when secure, else http), in place of any it had (WarrantyScraper: "pcsupport.lenovo.com/products/")
    public static string SetValidProtocolToUrl(string queryString, bool arg1) =>
        (arg1 ? "https://" : "http://") + System.Text.RegularExpressions.Regex.Replace(queryString, "^https?://", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
}
