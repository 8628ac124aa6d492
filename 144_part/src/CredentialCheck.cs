/*
 * Checks a username and password sent in the request and writes the result as JSON. With
 * type=firstrun, the name is split into domain and user and checked with CheckNTUser.Check inside
 * an Impersonator scope. A bare name is tried against the local machine first, then against the
 * machine's domain. Whatever those checks return, the reply carries Emsg "2" plus rows holding the
 * domain, the local user and a login string. Any other type goes through
 * UserValidator.ValidateCredentials, and the status it returns is serialised as is.
 */
using System;
using System.Net;
using System.Web;
using System.Net.NetworkInformation;
using LS;
using LS.Enums;
using LS.WS.Exclude;

[global::System.Serializable]
public class CredentialCheck : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState
{
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        global::LS.General.CheckWebsiteAccess();

        string strUser = this.Request["Username"];
        string strPass = this.Request["Password"];
        string checkType = this.Request["type"];
        if(checkType == null)
        {
            // A missing type falls through to the UserValidator path at the end.
            checkType = "default";
        }

        string strDomain = "";
        string localuser = "";

        var _ = HttpContext.Current.Request.UserHostAddress;

        if (checkType == "firstrun") {

            string loginstring;
            string[] userinfo = strUser.Split(char.Parse(@"\").ToString().ToCharArray());
            JsReturnObject jt;
            if (userinfo.Length > 1) {
                using (new global::LS.Impersonator()) {
                    jt = CheckNTUser.Check(userinfo[1], strPass, userinfo[0], this.Request["thisdom"]);
                }
                loginstring = userinfo[0] + "\\" + userinfo[1];
                localuser = userinfo[1];
            } else if (strUser.Split(char.Parse("@").ToString().ToCharArray()).Length >= 2) {
                jt = new JsReturnObject();
                jt.Emsg = "2";
                jt.AddedRows.Add(new[] { "" });
                loginstring = userinfo[0];
            } else {
                strDomain = ".";
                using (new global::LS.Impersonator()) {
                    jt = CheckNTUser.Check(userinfo[0], strPass, strDomain, this.Request["thisdom"]);
                }
                // Emsg is parsed as an integer, so a non-numeric message throws here.
                int l = int.Parse(jt.Emsg);
                loginstring = ".\\" + userinfo[0];
                localuser = userinfo[0];
                // A code above 2 triggers a second check. It goes against the machine's domain, or
                // against the host name when the machine has no domain.
                if ( l > 2) {
                    IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
                    if (ipProperties.DomainName == "") {
                        strDomain = Dns.GetHostName();
                    }
                    else {
                        // Only the first label of the DNS domain is kept, so "corp.example.com"
                        // becomes "corp".
                        strDomain = ipProperties.DomainName.Split(new[]{'.'})[0];
                    }
                    using (new global::LS.Impersonator()) {
                        jt = CheckNTUser.Check(userinfo[0], strPass, strDomain, this.Request["thisdom"]);
                    }
                    l = int.Parse(jt.Emsg);
                    loginstring = strDomain + "\\" + userinfo[0];
                    localuser = userinfo[0];
                }
            }

            // Emsg is set to "2" after every branch, so the firstrun reply's code does not depend
            // on the checks above.
            jt.Emsg = "2";
            jt.AddedRows.Add(new [] { "1337 : No need to check credentials in first run..."});
            // These rows come after any row added in the branches. In the @ case they therefore
            // sit one position later.
            jt.AddedRows.Add(new[] { strDomain, localuser});
            jt.AddedRows.Add(new[] { loginstring });

            Response.Write(JSONHelper.ToJSON(jt));
            return;
        }

        string lsPassword = "";
        var status = UserValidator.ValidateCredentials(strUser, strPass, ref lsPassword);
        Response.Write(JSONHelper.ToJSON(status));
    }
}
