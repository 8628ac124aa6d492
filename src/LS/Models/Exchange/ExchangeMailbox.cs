namespace LS.Models.Exchange
{
    /// <summary>A mailbox a scanned Exchange server holds (tblExchangeMailbox), as the fullest mailboxes widget lists it.</summary>
    public class ExchangeMailbox
    {
        public string DisplayName { get; set; }
        public string Alias { get; set; }
        public string RecipientType { get; set; }
        public string RecipientTypeDetails { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>The mailbox's size in kilobytes.</summary>
        public long TotalBytes { get; set; }
        public int ServerAssetId { get; set; }
        public string ExchangeServer { get; set; }
    }
}
