// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.WarrantyScanning;

public partial class ScrapingException : System.Exception
{
    // the flags in the order WarrantyScraper.WithRetryFlag copies them (message, logging, rate limit; its last marks the request as sent)
    public ScrapingException(string arg0, System.Exception e, bool arg2, bool arg3, bool arg4, bool arg5) : base(arg0, e) { Incomplete = arg2; LogException = arg3; RateLimited = arg4; RequestSent = arg5; }
    public bool Incomplete { get; set; }
    public bool LogException { get; set; }
    public bool RateLimited { get; set; }
    public bool RequestSent { get; set; }
}

public partial class Warranty
{
    public string PurchaseCountry { get; set; }
    public string ServiceType { get; set; }
    public System.Nullable<System.DateTime> ShipDate { get; set; }
    public System.Nullable<System.DateTime> WarrantyEndDate { get; set; }
    public System.Nullable<System.DateTime> WarrantyStartDate { get; set; }
}

public partial class WarrantyApiResult
{
    public string ErrorMessage { get; set; }
    public bool Incomplete { get; set; }
    public int RequestsDone { get; set; }
    public System.Collections.Generic.IEnumerable<int> SentAssetIds { get; set; }
    public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Miletra.WarrantyScanning.Warranty>> Warranties { get; set; }
}
