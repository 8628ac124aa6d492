namespace LS.Models.Exchange
{
    /// <summary>A client access licence an Exchange user takes (tblExchangeLicense).</summary>
    public class ExchangeLicense
    {
        public int LicenseId { get; set; }
        public string LicenseName { get; set; }
    }
}
