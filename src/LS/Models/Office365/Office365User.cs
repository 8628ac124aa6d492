namespace LS.Models.Office365
{
    /// <summary>A user of a Microsoft 365 organization (tblO365User); PasswordPolicies as Entra ID gives it ("DisableStrongPassword", ...).</summary>
    public class Office365User
    {
        public string UserPrincipalName { get; set; }
        public string DisplayName { get; set; }
        public string PasswordPolicies { get; set; }
        public string Userdomain { get; set; }
        public string Username { get; set; }
    }
}
