// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.WarrantyScanning.Helper;

public partial class NormalWarranty
{
    public NormalWarranty(object asset) { }
    public NormalWarranty(object n, bool arg1, bool arg2) { }
    public bool ForceHpe { get; set; }
    public bool ForceStartDate { get; set; }
    public PrineMex.Domain.Scanning.IScanningAsset ScanningAsset { get; set; }
}

public static partial class UriHelper
{
    public static string SetValidProtocolToUrl(string queryString, bool arg1) => throw new NotImplementedException();
}
