using System;
using System.Collections.Generic;

namespace LS.Models.Exchange
{
    /// <summary>A mailbox a scanned Exchange server holds (tblExchangeMailbox): as the fullest mailboxes widget lists it, and as an
    /// Exchange user's tab shows it (its e-mail addresses are kept comma-separated).</summary>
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
        public bool? IsMailboxEnabled { get; set; }
        public bool? ActiveSyncEnabled { get; set; }
        public bool? OWAEnabled { get; set; }
        public bool? UMEnabled { get; set; }
        public DateTime? WhenMailboxCreated { get; set; }
        public List<string> Addresses { get; set; } = new List<string>();
    }
}
