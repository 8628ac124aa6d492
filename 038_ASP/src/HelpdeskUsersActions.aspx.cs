/*
 * Handles one request whose "action" value picks one helpdesk-user task. The task is to show a
 * form for adding a team, changing teams, adding permissions or adding a client, or to apply a
 * team update or a permission update. The form tasks hide the shared user-selection controls,
 * switch off client caching, show a single form panel and set a body onload script. The update
 * tasks write through the DB helper, call helpdeskUtils.UpdateHelpdeskPermissions after their own
 * writes, and then inject a script that points the parent page's ifContentConfig iframe at
 * HelpdeskUsers.aspx with a status. New agent rows are weighed against the license's agent count
 * and are inserted without the active flag once the seat limit is reached outside a trial.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Runtime.InteropServices;
using MiletraComponent_Client;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics.Contracts;
using LS;
using LS.Controllers;
using LS.Models;
using System.Collections.Generic;
using System.Linq;


public partial class configuration_HelpdeskUsers_HelpdeskUsersActions : _pageBase {
    /// <summary>
    /// Sets the general context from the current HttpContext before any branch runs; a missing or
    /// unrecognised action leaves the page as its markup renders it.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        LS.General.SetGeneralContext(HttpContext.Current);
        string action = Request["action"];
        string text = action;
        // A request with no action value skips every branch below.
        if (text != null) {
            // Shows the add-team form and hands the agent's current team ids to the client as
            // inputs placed before the end of the body.
            if (text == "addteam_form") {
                userdata2.Visible = false;
                userSelect.Visible = false;
                submitbtns.Visible = false;
                this.Master.bodyelem.Attributes["onload"] = "document.getElementById('teamname').focus();adddatatoconfig();";
                // No-cache, an expiry one hour in the past and no-store together make the browser
                // fetch the form again each time, so the team list it carries is current.
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.Cache.SetExpires(DateTime.UtcNow.AddHours(-1));
                Response.Cache.SetNoStore();
                // The id value is matched against agentid in htblagentteam, so the caller passes
                // an agent id here.
                DataTable dt = DB.ExecuteDataset("SELECT teamid FROM htblagentteam WHERE agentid = @p1", DB.NewDBParameter("@p1", Request["id"]));
                configAction.Visible = false;
                frmaddteam.Visible = true;
                string ids = "";
                ids += "<div id='datainput' style='margin: 0;'>";
                foreach (DataRow dr in dt.Rows) {
                    // Writes one text input with class rules per team row; an agent with no teams
                    // yields an empty datainput div.
                    ids += "<input type='text' name='typeid' class='rules' value='" + dr["teamid"].ToString() + "'>";
                }
                ids += "</div>";
                // The item is an object, so += concatenates as strings and a null item counts as
                // empty text.
                HttpContext.Current.Items["HTMLBeforeBodyEnd"] += ids;
            } else if (text == "changeteams_form") {
                userdata2.Visible = false;
                userSelect.Visible = false;
                submitbtns.Visible = false;
                // The focus call is wrapped in try so a page without a teams element still runs
                // adddatatoconfig.
                this.Master.bodyelem.Attributes["onload"] = "try{document.getElementById('teams').focus();}catch(ex){}adddatatoconfig();";
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.Cache.SetExpires(DateTime.UtcNow.AddHours(-1));
                Response.Cache.SetNoStore();
                configAction.Visible = false;
                frmchangeteams.Visible = true;
                // When agent=1 the form posts back with agent=1, so updateteams takes the path
                // that creates the agent row if the user has none.
                if (Request["agent"] != null && Request["agent"].ToString() == "1") {
                    frmchangeteams.Action = "?action=updateteams&agent=1";
                }
            } else if (string.Equals(text, "updateteams", StringComparison.OrdinalIgnoreCase)) {
                // The promote path needs type=promote and a non-empty id, which is treated as a
                // user id; it inserts an agent row without first looking for an existing one.
                if (Request["type"] != null && Request["type"].ToString() == "promote" && Request["id"] != null && Request["id"].ToString() != "") {
                    if (Request["email"] != null && Request["email"].ToString() != "") {
                        // Email is overwritten only when a non-empty value is posted.
                        DB.ExecuteNonQuery("UPDATE htblusers SET email = @p1 WHERE userid = @p2", DB.NewDBParameter("@p1", Request["email"]), DB.NewDBParameter("@p2", Request["id"]));
                    }
                    // An empty or "0" agentrole leaves the user's current role unchanged.
                    if (Request["agentrole"] != null && Request["agentrole"].ToString() != "" && Request["agentrole"].ToString() != "0") {
                        DB.ExecuteNonQuery("UPDATE htblusers SET roleid = @p1 WHERE userid = @p2", DB.NewDBParameter("@p1", Request["agentrole"]), DB.NewDBParameter("@p2", Request["id"]));
                    }
                    int licagents = license.LicensedAgents;
                    int activeagents = 0;
                    // TryParse leaves activeagents at 0 if the count text is not an integer; only
                    // users with userid above 0 and agents with active = 1 are counted.
                    int.TryParse(DB.ExecuteScalar("SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblusers.userid > 0 AND active = 1").ToString(), out activeagents);
                    // Example: with 10 licensed agents and 10 already active outside a trial, the
                    // row is inserted without the active column; with 9 active it is inserted with
                    // active = 1. In a trial the row is always inserted active.
                    if (!license.AgentTrial && activeagents >= licagents) {
                        DB.ExecuteScalar("INSERT INTO htblagents (userid) VALUES(@p1)", DB.NewDBParameter("@p1", Request["id"]));
                    } else {
                        DB.ExecuteScalar("INSERT INTO htblagents (userid, active) VALUES(@p1, 1)", DB.NewDBParameter("@p1", Request["id"]));
                    }
                } else if (Request["agent"] != null && Request["agent"].ToString() == "1") {
                    int tmpid = 0;
                    // Any failure in the lookup or the parse is swallowed and leaves tmpid at 0,
                    // which leads to the insert below.
                    try {
                        tmpid = int.Parse(DB.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @p1", DB.NewDBParameter("@p1", Request["id"])).ToString());
                    } catch {
                    }
                    if (tmpid == 0) {
                        int licagents = license.LicensedAgents;
                        int activeagents = 0;
                        // Same seat check as the promote path: the row is inserted active unless
                        // the limit is reached outside a trial.
                        int.TryParse(DB.ExecuteScalar("SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblusers.userid > 0 AND (active = 1)").ToString(), out activeagents);
                        if (!license.AgentTrial && activeagents >= licagents) {
                            DB.ExecuteScalar("INSERT INTO htblagents (userid) VALUES(@p1)", DB.NewDBParameter("@p1", Request["id"]));
                        } else {
                            DB.ExecuteScalar("INSERT INTO htblagents (userid, active) VALUES(@p1, 1)", DB.NewDBParameter("@p1", Request["id"]));
                        }
                    }
                }

                // agentid stays an empty string when no id was posted.
                string agentid = "";
                if (Request["id"] != null && Request["id"].ToString() != "") {
                    agentid = DB.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @p1", DB.NewDBParameter("@p1", Request["id"])).ToString();
                }

                // A lookup result of "0" triggers an insert without the active column, followed by
                // a second lookup for the new agentid.
                if (agentid == null || agentid.ToString() == "0") {
                    DB.ExecuteScalar("INSERT INTO htblagents (userid) VALUES(@p1)", DB.NewDBParameter("@p1", Request["id"]));
                    agentid = DB.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @p1", DB.NewDBParameter("@p1", Request["id"])).ToString();
                }
                // Team membership is replaced rather than merged: all of this agent's rows are
                // deleted and the posted list is inserted again, so an empty teams value leaves
                // the agent in no team.
                DB.ExecuteNonQuery("DELETE FROM htblagentteam WHERE agentid = @p1", DB.NewDBParameter("@p1", agentid));
                // adsync is set to 0 for this agent each time its teams are saved here.
                DB.ExecuteNonQuery("UPDATE htblagents SET adsync = 0 WHERE agentid = @p1", DB.NewDBParameter("@p1", agentid));
                if (Request["teams"] != null && Request["teams"].ToString() != "") {
                    // Empty entries are dropped, so "3,,5" gives the two ids "3" and "5".
                    string[] teamids = Request["teams"].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    string[] leaders = new string[0];
                    if (Request["leaders"] != null) {
                        leaders = Request["leaders"].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    for (int x = 0; x < teamids.Length; x++) {
                        int leadval = 0;
                        // Leader ids are matched as exact strings. Example: teams "3,5" with
                        // leaders "5" inserts team 3 with webroleid 0 and team 5 with webroleid 2.
                        foreach (string lead in leaders) {
                            if (lead == teamids[x]) {
                                leadval = 2;
                                break;
                            }
                        }
                        // A failed insert for one team is ignored and the loop goes on with the
                        // next team id.
                        try {
                            DB.ExecuteScalar("INSERT INTO htblagentteam (teamid, agentid, webroleid) VALUES(@p1, @p2, @p3)", DB.NewDBParameter("@p3", leadval), DB.NewDBParameter("@p1", teamids[x]), DB.NewDBParameter("@p2", agentid));
                        } catch {
                        }
                    }
                }
                // Permissions are recomputed after the team rows change, and then the parent's
                // iframe is sent to HelpdeskUsers.aspx with action=updated.
                helpdeskUtils.UpdateHelpdeskPermissions();
                HttpContext.Current.Items["JSAfterBodyEnd"] += "<script type='text/javascript'>parent.jQuery('#ifContentConfig')[0].contentWindow.location.href=\"HelpdeskUsers.aspx?action=updated\";</script>";
            }

            // This starts a new if chain, not an else-if of the one above; because each branch
            // tests a different action value, at most one branch in the whole method runs.
            if (text == "addpermission_form") {
                userdata2.Visible = false;
                userSelect.Visible = false;
                submitbtns.Visible = false;
                // The onload script also calls changeuserpage(1) after adddatatoconfig.
                this.Master.bodyelem.Attributes["onload"] = "try{document.getElementById('useradded').focus();}catch(ex){}adddatatoconfig();changeuserpage(1);";
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.Cache.SetExpires(DateTime.UtcNow.AddHours(-1));
                Response.Cache.SetNoStore();
                configAction.Visible = false;
                frmaddpermission.Visible = true;

                String SqlUserDoms = "SELECT Userdomain FROM tblADUsers GROUP BY Userdomain";
                DataTable UserDoms = DB.ExecuteDataset(SqlUserDoms);
                // With no domains in tblADUsers the request is redirected to AssetView.aspx with
                // an error flag, and the user list below is never loaded.
                if (UserDoms.Rows.Count == 0) {
                    Response.Redirect("AssetView.aspx?app=requireupdateuser&error=1");
                } else {
                    // Builds the domain dropdown, with one option per distinct Userdomain; the
                    // domain text is used as both the value and the label.
                    LiteralUserdomains.Text += "<select id=\"domselect\">";
                    foreach (DataRow dt in UserDoms.Rows) {
                        LiteralUserdomains.Text += "<option value=\"" + dt["Userdomain"] + "\">" + dt["Userdomain"] + "</option>";
                    }
                    LiteralUserdomains.Text += "</select>";

                    // Loads every AD user row and keeps it in data, alongside the domain table in
                    // userdoms.
                    String SqlData = "SELECT Username, Userdomain, LogonName, DisplayName FROM tblADUsers";
                    DataTable Data = DB.ExecuteDataset(SqlData);
                    data = Data;
                    userdoms = UserDoms;
                }
            } else if (text == "updatepermissions") {
                // count is declared outside the try block so the failure redirect can still report
                // it.
                int count = 0;
                bool permerr = false;
                if (Request["perms"] != null) {
                    try {
                        // permCount adds two counts: HD users holding any of permission ids 2, 3
                        // or 4, and user rows linked to the permission named 'No rights at all'.
                        DataTable dt = DB.ExecuteDataset("SELECT COUNT(A.*) FROM (SELECT Count(htblhduserpermissions.HDUserID) AS PermissionCount FROM htblhduserpermissions WHERE htblhduserpermissions.HDPermissionID IN (2,3,4) GROUP BY htblhduserpermissions.HDUserID ) AS A");
                        DataTable dt2 = DB.ExecuteDataset("SELECT COUNT(htblhduserpermissions.hduserid) FROM htblhduserpermissions, htblhdpermissions WHERE (htblhduserpermissions.hdpermissionid = htblhdpermissions.hdpermissionid AND htblhdpermissions.name = 'No rights at all')");
                        int permCount = int.Parse(dt.Rows[0][0].ToString()) + int.Parse(dt2.Rows[0][0].ToString());
                        int licagents = license.LicensedAgents;
                        int activeagents = 0;
                        int.TryParse(DB.ExecuteScalar("SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblusers.userid > 0 AND active = 1").ToString(), out activeagents);
                        // count is the number of seats left, or 10000 when the license reports 0
                        // agents. Example: 5 licensed and 3 active gives 2, and the update runs; 5
                        // licensed and 5 active gives 0, and the update is skipped.
                        count = licagents == 0 ? 10000 : licagents - activeagents;
                        // When the update is skipped, no permission rows change and the request
                        // still ends with the updated redirect.
                        if ((licagents == 0 && permCount == 0) || count > 0) {
                            var names = new List<string>();
                            var domains = new List<string>();
                            var users = new List<string>();
                            var guids = new List<string>();

                            if (Request["name"] != null && Request["name"].ToString() != "") {
                                // The four lists are split on "||??||" and read in parallel by
                                // position: names[i], users[i] and domains[i] describe the same
                                // user.
                                names = Request["name"].Split(new string[] { "||??||" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            }
                            if (Request["domain"] != null && Request["domain"].ToString() != "") {
                                domains = Request["domain"].Split(new string[] { "||??||" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            }
                            if (Request["username"] != null && Request["username"].ToString() != "") {
                                users = Request["username"].Split(new string[] { "||??||" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            }
                            if (Request["GUID"] != null && Request["GUID"].ToString() != "") {
                                guids = Request["GUID"].Split(new string[] { "||??||" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            }

                            names = names.Where(x => x != "").ToList();
                            domains = domains.Where(x => x != "").ToList();
                            users = users.Where(x => x != "").ToList();
                            guids = guids.Where(x => x != "").ToList();

                            var filterSelectedAgents = new List<FilteredDataTable>();
                            // Three filters are built from the submitted domains, usernames and
                            // GUID values; GUID values are matched against the logonname column. A
                            // filter takes part only when its raw value is non-empty and it holds
                            // at least one item.
                            filterSelectedAgents.Add(new FilteredDataTable { Column = "userdomain", Filter = Request["domain"] != null ? Request["domain"] : "", FilterValue = Request["domain"] != null ? domains : new List<string>() });
                            filterSelectedAgents.Add(new FilteredDataTable { Column = "username", Filter = Request["username"] != null ? Request["username"] : "", FilterValue = Request["username"] != null ? users : new List<string>() });
                            filterSelectedAgents.Add(new FilteredDataTable { Column = "logonname", Filter = Request["GUID"] != null ? Request["GUID"] : "", FilterValue = Request["GUID"] != null ? guids : new List<string>() });
                            // Each value gets a named parameter. The filter position plus 1 is
                            // concatenated as text before 1000, so the first filter's second value
                            // is @p11000_1 and the second filter's first value is @p21000_0.
                            // Example: two domains and two usernames give "userdomain in
                            // (@p11000_0,@p11000_1) AND username in (@p21000_0,@p21000_1)".
                            var GetActiveUsers = "select u.userid, a.agentid, u.username, u.userdomain, u.email from htblusers u left join htblagents a on a.userid = u.userid where " + string.Join(" AND ", filterSelectedAgents.Where(x => x.Filter != "" && x.Filter != null && x.FilterValue.Count() > 0).Select(x => x.Column + " in (" + string.Join(",", x.FilterValue.Select((value, index) => new { value, index }).Select(m => "@p" + (filterSelectedAgents.IndexOf(x) + 1) + 1000 + "_" + m.index)) + ")"));
                            var parameterslist = new List<IDbDataParameter>();
                            // Builds the parameters with the same names, from the same filters in
                            // the same order, so every placeholder in the query gets a value.
                            filterSelectedAgents.Where(x => x.Filter != "" && x.Filter != null && x.FilterValue.Count() > 0)
                                .Select(x => x.FilterValue.Select((value, index) => new { value, index })
                                .Select(m => DB.NewDBParameter("@p" + (filterSelectedAgents.IndexOf(x) + 1) + 1000 + "_" + m.index, m.value)))
                                .ToList()
                                .ForEach(x => parameterslist.AddRange(x.Select(t => t).ToArray()));

                            // The result holds htblusers rows for the submitted users, with a null
                            // agentid for users who have no agent row.
                            DataTable activeUsers = DB.ExecuteDataset(GetActiveUsers, parameterslist.ToArray());
                            List<int> currentUsers = new List<int>();
                            // A non-empty reset value removes permission ids 1 and 2 and category
                            // permission 2 for every user, instead of removing them per user.
                            if (Request["reset"] != null && Request["reset"].ToString() != "") {
                                DB.ExecuteNonQuery("DELETE FROM htblhduserpermissions WHERE hdpermissionid IN (1,2)");
                                DB.ExecuteNonQuery("DELETE FROM htblhdcatuserpermissions WHERE hdpermissionid = 2");
                            } else {
                                for (int i = 0; i < names.Count; i++) {
                                    // Resolves each submitted user to a tblADUsers userid. A pair
                                    // with no match, or a users or domains list shorter than
                                    // names, throws an exception; the catch below then marks the
                                    // whole update as failed.
                                    int userid = int.Parse(DB.ExecuteDataset("SELECT userid FROM tblADUsers WHERE username = @p1 AND userdomain = @p2", new IDbDataParameter[] { DB.NewDBParameter("@p1", users[i]), DB.NewDBParameter("@p2", domains[i]) }).Rows[0]["userid"].ToString());
                                    currentUsers.Add(userid);
                                }
                                foreach (int id in currentUsers) {
                                    bool remove = true;
                                    foreach (DataRow row in activeUsers.Rows) {
                                        if (row["userid"].ToString() == id.ToString()) {
                                            remove = false;
                                            break;
                                        }
                                    }
                                    // A submitted user who is missing from activeUsers loses
                                    // permission ids 1 and 2 and the matching category rows.
                                    if (remove) {
                                        DB.ExecuteDataset("DELETE FROM htblhduserpermissions WHERE hdpermissionid = 2 AND hduserid = @p1", DB.NewDBParameter("@p1", id));
                                        DB.ExecuteDataset("DELETE FROM htblhdcatuserpermissions WHERE hdpermissionid = 2 AND userid = @p1", DB.NewDBParameter("@p1", id));
                                        DB.ExecuteDataset("DELETE FROM htblhduserpermissions WHERE hdpermissionid = 1 AND hduserid = @p1", DB.NewDBParameter("@p1", id));
                                    }
                                }
                            }

                            for (int i = 0; i < names.Count; i++) {
                                int userid = int.Parse(DB.ExecuteDataset("SELECT userid FROM tblADUsers WHERE username = @p1 AND userdomain = @p2", new IDbDataParameter[] { DB.NewDBParameter("@p1", users[i]), DB.NewDBParameter("@p2", domains[i]) }).Rows[0]["userid"].ToString());

                                currentUsers.Add(userid);
                                // Rows for permission 1 or 2 decide which admin sub-branch runs
                                // below.
                                DataTable dt1 = DB.ExecuteDataset("SELECT * FROM htblhduserpermissions WHERE hduserid = @p1 AND (hdpermissionid = 1 OR hdpermissionid = 2)", DB.NewDBParameter("@p1", userid));
                                string defperm = Request["perms"].ToString();
                                string[] Perms;
                                string permissions;
                                Perms = Request["perms"].ToString().Split(new char[] { ',' });
                                bool admin = false;
                                // admin is overwritten on each pass, so it ends up true only when
                                // the last entry is "1". Example: "5,1" gives true and "1,5" gives
                                // false.
                                for (int ii = 0; ii < Perms.Length; ii++) {

                                    if (Perms[ii].ToString() == "1") {
                                        admin = true;
                                    } else {
                                        admin = false;
                                    }
                                }

                                // Not admin with "5" in the list: permission 1 is removed and the
                                // user's category rows for permission 2 are replaced by a single
                                // row with categorieid 0.
                                if ((admin == false && defperm != "") && Perms.Contains("5")) {
                                    DB.ExecuteDataset("DELETE FROM htblhduserpermissions WHERE hdpermissionid = 1 AND hduserid = @p1", DB.NewDBParameter("@p1", userid));
                                    DataTable dt4 = DB.ExecuteDataset("SELECT * FROM htblhdcatuserpermissions WHERE hdpermissionid = 2 AND userid = @p1", DB.NewDBParameter("@p1", userid));
                                    DB.ExecuteDataset("DELETE FROM htblhdcatuserpermissions WHERE hdpermissionid = 2 AND userid = @p1", DB.NewDBParameter("@p1", userid));

                                    DB.ExecuteDataset("INSERT INTO htblhdcatuserpermissions (userid, categorieid, hdpermissionid) VALUES (@p1, 0, 2)", DB.NewDBParameter("@p1", userid));
                                } else if (admin == true && defperm != "") {
                                    // With no existing permission 1 or 2 rows, this adds
                                    // permission 2 through the table and through
                                    // AddHelpDeskPermission. It then deletes the user's
                                    // permission-2 row and their category rows for ids 1, 3 and 4,
                                    // plus category rows for permission 2 that are either the
                                    // user's or have categorieid 0 for any user.
                                    if (dt1.Rows.Count == 0) {
                                        DB.ExecuteDataset("INSERT INTO htblhduserpermissions (hduserid,hdpermissionid) VALUES(@p1, 2)", DB.NewDBParameter("@p1", userid));
                                        LS.Models.helpdeskUtils.AddHelpDeskPermission(userid, 2);
                                        DB.ExecuteDataset("DELETE FROM htblhduserpermissions WHERE hdpermissionid = 2 AND hduserid = @p1", DB.NewDBParameter("@p1", userid));
                                        DB.ExecuteDataset("DELETE FROM htblhdcatuserpermissions WHERE hdpermissionid = 2 AND (categorieid = 0 OR (categorieid != 0 AND userid=@p1))", DB.NewDBParameter("@p1", userid));
                                        DB.ExecuteDataset("DELETE FROM htblhdcatuserpermissions WHERE hdpermissionid = 4 AND userid = @p1", DB.NewDBParameter("@p1", userid));
                                        DB.ExecuteDataset("DELETE FROM htblhdcatuserpermissions WHERE hdpermissionid = 3 AND userid = @p1", DB.NewDBParameter("@p1", userid));
                                        DB.ExecuteDataset("DELETE FROM htblhdcatuserpermissions WHERE hdpermissionid = 1 AND userid = @p1", DB.NewDBParameter("@p1", userid));
                                    } else {
                                        // With existing rows, this adds permission 2 and removes
                                        // ids 1, 3 and 4 from the user. It clears the same
                                        // category rows as the branch above, then inserts
                                        // permission 1 through the table and
                                        // AddHelpDeskPermission.
                                        DB.ExecuteDataset("INSERT INTO htblhduserpermissions (hduserid,hdpermissionid) VALUES(@p1, 2)", DB.NewDBParameter("@p1", userid));
                                        LS.Models.helpdeskUtils.AddHelpDeskPermission(userid, 2);
                                        DB.ExecuteDataset("DELETE FROM htblhduserpermissions WHERE hduserid = @p1 AND (hdpermissionid = 1 OR hdpermissionid = 3 OR hdpermissionid = 4)", DB.NewDBParameter("@p1", userid));
                                        DB.ExecuteDataset("DELETE FROM htblhdcatuserpermissions WHERE hdpermissionid = 2 AND (categorieid = 0 OR (categorieid != 0 AND userid=@p1))", DB.NewDBParameter("@p1", userid));
                                        DB.ExecuteDataset("DELETE FROM htblhdcatuserpermissions WHERE hdpermissionid = 4 AND userid = @p1", DB.NewDBParameter("@p1", userid));
                                        DB.ExecuteDataset("DELETE FROM htblhdcatuserpermissions WHERE hdpermissionid = 3 AND userid = @p1", DB.NewDBParameter("@p1", userid));
                                        DB.ExecuteDataset("INSERT INTO htblhduserpermissions (hduserid,hdpermissionid) VALUES(@p1, 1)", DB.NewDBParameter("@p1", userid));
                                        LS.Models.helpdeskUtils.AddHelpDeskPermission(userid, 1);
                                    }
                                } else if (defperm != "") {
                                    if (Request["perms"] != null) {
                                        permissions = Request["perms"].ToString();
                                        Perms = permissions.Split(new char[] { ',' });
                                        DB.ExecuteDataset("DELETE FROM htblhduserpermissions WHERE hdpermissionid = 1 AND hduserid = @p1", DB.NewDBParameter("@p1", userid));
                                        for (int ii = 0; ii < Perms.Count(); ii++) {
                                            // A non-numeric entry throws an exception here; the
                                            // catch marks the update as failed, and any rows
                                            // already written stay in place.
                                            int PermissionId = int.Parse(Perms[ii]);
                                            DataTable result = DB.ExecuteDataset("SELECT hduserid FROM htblhduserpermissions WHERE hdpermissionid = @p1 AND hduserid = @p2", DB.NewDBParameter("@p1", PermissionId), DB.NewDBParameter("@p2", userid));
                                            if (result.Rows.Count == 0) {
                                                // Each new row is also passed to
                                                // AddHelpDeskPermission, as in the admin branches.
                                                DB.ExecuteDataset("INSERT INTO htblhduserpermissions (hduserid, hdpermissionid) VALUES (@p1, @p2)", DB.NewDBParameter("@p1", userid), DB.NewDBParameter("@p2", PermissionId));
                                                LS.Models.helpdeskUtils.AddHelpDeskPermission(userid, PermissionId);
                                            }
                                        }
                                    }
                                    DataTable dt4 = DB.ExecuteDataset("SELECT * FROM htblhdcatuserpermissions WHERE hdpermissionid = 2 AND userid = @p1", DB.NewDBParameter("@p1", userid));
                                }
                            }
                        }
                    } catch (Exception ex) {
                        // Any exception from the steps above stops processing of the remaining
                        // users and switches the redirect to updatefailed.
                        permerr = true;
                    }
                }
                // Permissions are recomputed even when perms was absent or the update failed
                // part-way.
                helpdeskUtils.UpdateHelpdeskPermissions();
                if (permerr) {
                    // The failure redirect carries count so the list page receives the number of
                    // seats computed before the failure.
                    HttpContext.Current.Items["JSAfterBodyEnd"] += "<script type='text/javascript'>parent.jQuery('#ifContentConfig')[0].contentWindow.location.href=\"HelpdeskUsers.aspx?action=updatefailed&c=" + count + "\";</script>";
                } else {
                    HttpContext.Current.Items["JSAfterBodyEnd"] += "<script type='text/javascript'>parent.jQuery('#ifContentConfig')[0].contentWindow.location.href=\"HelpdeskUsers.aspx?action=updated\";</script>";
                }
            }

            // Shows the add-client form, prefilled from an AD user when a uid is given.
            if (text == "addclient_form") {
                userdata2.Visible = false;
                userSelect.Visible = false;
                submitbtns.Visible = false;
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.Cache.SetExpires(DateTime.UtcNow.AddHours(-1));
                Response.Cache.SetNoStore();
                configAction.Visible = false;
                if (Request["uid"] != null && Request["uid"].ToString() != "") {
                    // uid must parse as an integer; a non-numeric value throws an exception here,
                    // because this branch has no catch.
                    int userid = int.Parse(Request["uid"].ToString());
                    String SqlUserInfo = "SELECT email, displayname FROM tblAdusers WHERE userid = @p1";
                    DataTable UserInfo = DB.ExecuteDataset(SqlUserInfo, DB.NewDBParameter("@p1", userid));

                    if (UserInfo.Rows.Count > 0) {
                        // Values are JavaScript-string encoded because they are inserted between
                        // single quotes in the onload script.
                        string mail = HttpUtility.JavaScriptStringEncode(UserInfo.Rows[0]["email"].ToString());
                        string name = HttpUtility.JavaScriptStringEncode(UserInfo.Rows[0]["displayname"].ToString());

                        this.Master.bodyelem.Attributes["onload"] = "try{document.getElementById('email').value='" + mail + "';document.getElementById('name').value='" + name + "';document.getElementById('name').focus();}catch(ex){}";
                    }
                }

                // The form is shown even without a uid or a matching row, and its fields are then
                // left blank.
                addclientfrm.Visible = true;
            }
        }
    }
}
