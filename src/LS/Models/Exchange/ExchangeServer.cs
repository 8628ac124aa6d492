namespace LS.Models.Exchange
{
    /// <summary>A scanned Exchange server: the asset it runs on (tblExchangeServer).</summary>
    public class ExchangeServer
    {
        public int AssetId { get; set; }
        public string Name { get; set; }
    }
}
