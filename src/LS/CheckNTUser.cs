// The first run's check of a Windows account (CredentialCheck.aspx?type=firstrun): the account name, its password and the domain
// (or "." for an account of this machine) are checked as the login page checks them. Emsg is the result's code: 1 the account
// logs on, 3 it does not (the page then tries the machine's own domain or host name).
using LS.WS.Exclude;

namespace LS
{
    public static class CheckNTUser
    {
        public const string Valid = "1";
        public const string LogonFailed = "3";

        /// <param name="thisDomain">the domain the first run page was opened in (not needed for the check)</param>
        public static JsReturnObject Check(string userName, string password, string domain, string thisDomain)
        {
            bool valid = !string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password) && WS.Login.WindowsLogonValid(domain, userName, password);
            var result = new JsReturnObject { Emsg = valid ? Valid : LogonFailed };
            result.AddedRows.Add(new object[] { domain + "\\" + userName });
            return result;
        }
    }
}
