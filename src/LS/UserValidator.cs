// CredentialCheck.aspx (default type): whether a Windows account's password holds, checked as the login page checks it (a bind
// as the user to the domain's directory). The user name is DOMAIN\name, name@domain or a plain name in this machine's domain.
namespace LS
{
    public static class UserValidator
    {
        public static bool ValidateCredentials(string userName, string password, out string msg)
        {
            userName = (userName ?? "").Trim();
            var slash = userName.IndexOf('\\');
            var at = userName.LastIndexOf('@');
            string domain = slash >= 0 ? userName.Substring(0, slash) : at >= 0 ? userName.Substring(at + 1) : System.Environment.UserDomainName;
            string name = slash >= 0 ? userName.Substring(slash + 1) : at >= 0 ? userName.Substring(0, at) : userName;
            if (name == "" || string.IsNullOrEmpty(password))
            {
                msg = "User name and password are required";
                return false;
            }
            bool valid = WS.Login.WindowsLogonValid(domain, name, password);
            msg = valid ? "" : "The user name or password is incorrect";
            return valid;
        }
    }
}
