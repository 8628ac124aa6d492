namespace LS.Models.Office365
{
    /// <summary>A mailbox of a Microsoft 365 user (tblO365Mailbox); EmailAddresses as the scan gives them, comma-separated.</summary>
    public class Office365Mailbox
    {
        public int MailboxId { get; set; }
        public string UserPrincipalName { get; set; }
        public string DisplayName { get; set; }
        public string Alias { get; set; }
        public string PrimaryEmail { get; set; }
        public string EmailAddresses { get; set; }
        public string RecipientType { get; set; }
        public string RecipientTypeDetails { get; set; }
    }
}
