namespace LS.Models.Office365
{
    /// <summary>A domain of a Microsoft 365 organization (tblO365Domain).</summary>
    public class Office365Domain
    {
        public string DomainName { get; set; }
        public string AuthenticationType { get; set; }
        public bool? IsAdminManaged { get; set; }
        public bool? IsDefault { get; set; }
        public bool? IsInitial { get; set; }
        public bool? IsRoot { get; set; }
        public bool? IsVerified { get; set; }
        /// <summary>The services the domain is set up for, comma-separated (e.g. "Email, OfficeCommunicationsOnline").</summary>
        public string SupportedServices { get; set; }
    }
}
