namespace LS.Models.AlertMailing
{
    /// <summary>The result of the last test of the mail settings (tsysMailConfig): its error number (0: none), text and time.</summary>
    public class MailConfiguration
    {
        public int? Error { get; set; }
        public string ErrorText { get; set; } = "";
        public System.DateTime? LastTried { get; set; }
    }
}
