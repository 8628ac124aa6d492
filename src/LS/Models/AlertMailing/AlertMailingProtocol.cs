namespace LS.Models.AlertMailing
{
    /// <summary>How the alert mails of a scanning server leave it (tsysMailConfig.Protocol): Local is this server's own
    /// SMTP settings; the other kinds need their own sign-in settings (ServerMailOptions.aspx, whose protocol select offers 1 SMTP,
    /// 2 Exchange (EWS), 3 Microsoft Graph).</summary>
    public enum AlertMailingProtocol { Local = 0, Smtp = 1, Exchange = 2, MicrosoftGraph = 3 }
}
