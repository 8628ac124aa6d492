namespace LS.Models.ChromeOs
{
    /// <summary>The last user seen on a Chrome OS device (tblChromeOsRecentUsers), matched to its Active Directory user by e-mail or UPN.</summary>
    public class ChromeOsRecentUser
    {
        public string Email { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public string Displayname { get; set; }
        /// <summary>The user as the device's recent users list shows it: the e-mail address the device reported.</summary>
        public string User => Email;
    }
}
