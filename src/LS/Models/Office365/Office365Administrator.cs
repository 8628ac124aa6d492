namespace LS.Models.Office365
{
    /// <summary>A global administrator of a Microsoft 365 organization (a tblO365User row marked IsGlobalAdmin); Userdomain/Username
    /// name the on-premises AD user it is synchronised from, when there is one.</summary>
    public class Office365Administrator
    {
        public string DisplayName { get; set; }
        public string Mail { get; set; }
        public bool? IsLicensed { get; set; }
        public string Userdomain { get; set; }
        public string Username { get; set; }
    }
}
