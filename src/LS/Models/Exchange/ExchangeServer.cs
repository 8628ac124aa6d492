using System;

namespace LS.Models.Exchange
{
    /// <summary>A scanned Exchange server: the asset it runs on (tblExchangeServer). The Exchange asset page (AssetExchange.aspx)
    /// lists its properties with a value and counts its groups, CALs, users, mailboxes and ActiveSync devices in its tab labels.</summary>
    public class ExchangeServer
    {
        public int AssetId { get; set; }
        public string Name { get; set; }
        // WR-2: the Exchange asset page
        public int ServerId { get; set; }
        public string Edition { get; set; }
        public string Version { get; set; }
        public string Site { get; set; }
        public string ServerRole { get; set; }
        public DateTime LastScanned { get; set; }
        public int GroupCount { get; set; }
        public int CalCount { get; set; }
        public int UserCount { get; set; }
        public int MailboxCount { get; set; }
        public int DeviceCount { get; set; }
        // WR-5: the Exchange overview widget
        public string ExchangeVersion { get; set; }
        public DateTime WhenCreatedUTC { get; set; }
        public DateTime WhenChangedUTC { get; set; }
        /// <summary>The domain of the server's asset (the widgets' domain filter).</summary>
        public string Domain { get; set; }
        // WR-2b: the user page's Exchange tab
        public string AdminDisplayVersion { get; set; }
        public string ProductId { get; set; }
        public string DataPath { get; set; }
    }
}
