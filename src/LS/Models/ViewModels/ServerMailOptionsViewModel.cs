namespace LS.Models.ViewModels
{
    /// <summary>What configuration/Emailalerts/ServerMailOptions.aspx shows of a scanning server's mail settings.</summary>
    public class ServerMailOptionsViewModel
    {
        public string ScanServer { get; set; } = "";
        public AlertMailing.MailConfiguration MailConfig { get; set; } = new AlertMailing.MailConfiguration();
        public bool AlertReports { get; set; }
        public bool EventAlerts { get; set; }
        /// <summary>The mail is sent with a password (basic authentication), not through Microsoft Graph.</summary>
        public bool BasicAuthenticationConfigured { get; set; }
    }
}
