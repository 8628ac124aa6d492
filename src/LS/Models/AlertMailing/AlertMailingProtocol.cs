namespace LS.Models.AlertMailing
{
    /// <summary>How the alert mails of a scanning server leave it (tsysMailConfig.Protocol): Local is this server's own
    /// SMTP settings; the other kinds need their own sign-in settings (ServerMailOptions.aspx).</summary>
    public enum AlertMailingProtocol { Local = 0, Smtp = 1, MicrosoftGraph = 2 }
}
