/*
 * Applies what the first-run wizard posts, in a fixed order: replacing the login account, creating
 * scanning-target groups, starting an ad-hoc scan of posted ranges, storing the license text, the
 * usage-data setting and the cloud-first completion flag. Each step runs only when its request
 * field is present, and all of them go through the DB helper. A failed credential check returns
 * before any later step runs. Unless the cloud-first branch redirects, the request ends by
 * removing the OpenFirstRunModal session entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS;
using Miletra.Tasks;
using Miletra;
using System.Web.Security;
using System.Web.UI;
using System.Runtime.CompilerServices;
using System.Security.Policy;

public class FirstRun_FirstRunActions : System.Web.UI.Page
{
    /// <summary>
    /// Event validation, view state and request validation are all turned off, so posted values
    /// such as the license text reach Request without request validation rejecting them.
    /// </summary>
    public FirstRun_FirstRunActions()
    {
        EnableEventValidation = false;
        EnableViewState = false;
        ValidateRequestMode = ValidateRequestMode.Disabled;
    }

    private void Page_Load(object sender, EventArgs e)
    {
        bool usingCloudBackend = DB.UsingCloudDb;

        // check user password
        string currentUser = Request["currentUser"] ?? "";
        string newUser = Request["newUser"] ?? "";
        string newPass1 = Request["newPass1"] ?? "";

        // Blanking newUser is what skips the account block below. newPass2 is read afterwards and
        // keeps its posted value, but only that block uses it.
        if (usingCloudBackend)
        {
            // Local accounts don't apply to cloud instances anymore
            currentUser = newUser = newPass1 = "";
        }
        
        string newPass2 = Request["newPass2"] ?? "";
        if (newUser.Length > 0)
        {
            // The posted hash must equal the MD5 of the current user name joined directly to the
            // current password. A mismatch, or a new password that is too short or doesn't match
            // below, returns from Page_Load and skips every later step.
            if (MD5.MD5Str(currentUser + Request["currentPass"]) != Request["currentHash"])
            {
                return;
            }
            if (newPass1.Length > 0)
            {
                if (newPass1.Length < 6)
                    return;
                if (newPass1 != newPass2)
                    return;
                Membership.GetUser(currentUser, false).ChangePassword(Request["currentPass"], newPass1);
                Membership.DeleteUser(currentUser, true);
            }
            Membership.CreateUser(newUser, newPass1);
            Roles.AddUserToRole(newUser, "admin");
            DB.SaveCredentials(newUser, newPass1);
        }

        // update groups
        string newGroups = Request["newGroups"] ?? "";
        if (newGroups.Length > 0)
        {
            // Fetch1 returns text, so the count is compared with "0". Groups are created only
            // while no target exists other than those named with the "special:" prefix.
            if (DB.Fetch1("select count(*) from scanning_targets where not(name like 'special:%')") == "0")
                Computers.CreateScanningTargetsGroups(newGroups);
        }

        // update and start scanning
        string ipRanges = Request["ipRanges"];
        if (ipRanges != null)
        {
            // Any exception here is discarded, so a failure partway keeps the steps already done,
            // and the license step still runs.
            try
            {
                using (DB db = new DB())
                    db.Execute("delete from scanqueue where assetid<0");
                ScanTargets st = new ScanTargets(0);
                st.Enabled = false;
                st.Save();
                st = new ScanTargets(0);
                st.Scope = "adhoc";
                st.Enabled = true;
                st.WindowsServices = true;
                st.Save();
                foreach (string s in ipRanges.Replace(' ', '\n').Split('\n'))
                {
                    string ip = s.Trim();
                    if (ip.Length > 0)
                        st.AddRange(ip, "Adhoc", "");
                }
                st.PopulateScanQueue();
            }
            catch { }
        }
            

        // store licence
        string license = Request["license"];
        if (license != null)
        {
            // Single quotes are doubled so the key stays inside the SQL literal, and carriage
            // returns are dropped, so "ab'c\r\nd" goes into the statement as ab''c followed by a
            // newline and d.
            DB.Execute("update settings set setting='*', value='" + license.Replace("'", "''").Replace("\r", "") + "'");
        }

        // store use usage data
        if (Request["lsupd"] == "1")
        {
            DB.Execute("update settings set setting='disablelsupd', value=''");
        }

        if (Request["cloudfirst"] == "1")
        {
            DB.Execute("update settings set setting='firstruncompleted', value='true'");
            // Passing true ends the response, so on this path the session entry below is never
            // removed.
            Response.Redirect("Welcome.aspx", true);
            return;
        }

        Session.Remove("OpenFirstRunModal");
    }
}
