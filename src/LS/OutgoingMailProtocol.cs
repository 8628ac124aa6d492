namespace LS
{
    /// <summary>How a helpdesk e-mail account sends mail (htblemailaccounts.protocoloutgoing; the account form posts these numbers).</summary>
    public enum OutgoingMailProtocol : byte { SMTP = 1, Exchange = 2, MSGraph = 3 }
}
