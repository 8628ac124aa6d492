namespace LS
{
    /// <summary>How a helpdesk e-mail account reads mail (htblemailaccounts.protocol; the account form posts these numbers).</summary>
    public enum IncomingMailProtocol : byte { POP3 = 1, IMAP = 2, Exchange = 3, MSGraph = 4 }
}
