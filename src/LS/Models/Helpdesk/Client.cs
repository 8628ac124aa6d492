namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk user (htblusers) as articles and tickets name them.</summary>
    public class Client
    {
        public int ClientID { get; set; }
        public string Name { get; set; } = "";
        public string Username { get; set; } = "";
        public string Userdomain { get; set; } = "";
        public string Email { get; set; } = "";
        public string Telephone { get; set; } = "";
        public string Mobile { get; set; } = "";
        public string Fax { get; set; } = "";
        public string Department { get; set; } = "";
        public string Company { get; set; } = "";
        public string Address { get; set; } = "";
        public string Info { get; set; } = "";
        /// <summary>File name of the user's picture.</summary>
        public string Image { get; set; } = "";

        /// <summary>A copy, so that a page can change it without changing the cached user.</summary>
        public Client Clone() => (Client)MemberwiseClone();

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Username", "Domain", "Email", "Telephone", "Department", "Company" };
        public string[] GetToStringPropertyValues() => new[] { ClientID.ToString(), Name, Username, Userdomain, Email, Telephone, Department, Company };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
