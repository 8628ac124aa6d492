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
        // WR-2b: the user page's Microsoft 365 tab (User/Tabs/Office365/General.aspx) lists the properties that have a value
        public string Mail { get; set; }
        public bool? IsLicensed { get; set; }
        public bool IsGlobalAdministrator { get; set; }
        public string PasswordProfile { get; set; }
        public string ManagerUpn { get; set; }
        public string ManagerDisplayName { get; set; }
        public string ManagerUserdomain { get; set; }
        public string ManagerUsername { get; set; }
        public Organization Organization { get; set; }
        public Office365Domain Domain { get; set; }
        public System.Collections.Generic.List<Office365Mailbox> Mailboxes { get; set; } = new System.Collections.Generic.List<Office365Mailbox>();
        public System.Collections.Generic.List<Office365Group> Groups { get; set; } = new System.Collections.Generic.List<Office365Group>();
        public System.Collections.Generic.List<Office365License> Licenses { get; set; } = new System.Collections.Generic.List<Office365License>();
        public System.Collections.Generic.List<Office365AssignedPlan> AssignedPlans { get; set; } = new System.Collections.Generic.List<Office365AssignedPlan>();
    }
}
