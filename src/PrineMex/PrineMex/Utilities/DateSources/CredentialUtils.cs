using System.Net;

namespace PrineMex.Utilities.DateSources;

public static partial class CredentialUtils
{
    /// <summary>A stored user name ("DOMAIN\user" or "user") and its password as a network credential.</summary>
    public static NetworkCredential CreateNetworkCredential(string username, string password) =>
        PrineMex.BL.ActiveDirectory.LsLdapConnection.ToNetworkCredential(username, password);
}
