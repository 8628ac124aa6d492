using System;
using System.Collections.Generic;

namespace LS.Models.Exchange
{
    /// <summary>A user an Exchange server holds (tblExchangeUser) with its server, licences, mailboxes and groups. The user tab
    /// (User/Tabs/Exchange/General.aspx) lists each of its other properties that has a value.</summary>
    public class ExchangeUser
    {
        public int UserId { get; set; }
        public int ServerId { get; set; }
        public string Domain { get; set; }
        public string DisplayName { get; set; }
        public string UserPrincipalName { get; set; }
        public string WindowsEmailAddress { get; set; }
        public bool? AccountDisabled { get; set; }
        public ExchangeServer Server { get; set; }
        public List<ExchangeLicense> Licenses { get; set; } = new List<ExchangeLicense>();
        public List<ExchangeMailbox> Mailboxes { get; set; } = new List<ExchangeMailbox>();
        public List<ExchangeGroup> Groups { get; set; } = new List<ExchangeGroup>();
    }
}
