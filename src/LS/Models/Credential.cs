namespace LS.Models
{
    /// <summary>A stored scanning credential (tsysCredentials) as the forms list it: id and name.</summary>
    public class Credential
    {
        public int CredId { get; set; }
        public string CredName { get; set; }
    }
}
