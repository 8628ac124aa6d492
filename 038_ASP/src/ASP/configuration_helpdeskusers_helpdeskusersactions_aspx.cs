/*
 * Renders the edit form for the helpdesk user whose id comes in the request. One query loads that
 * htblusers row with a computed agent-state flag, and a second loads the matching tblADusers row
 * by username and domain. The HTML is then written straight to the supplied writer, top to bottom.
 * Whether that tblADusers row exists decides which fields get the required class, which picture
 * URLs are built and whether a second panel of its values is written. Active agents also get a
 * team table whose checkboxes and select-all buttons come from a grouped team query, and two
 * builder methods create the upload controls stored in the page's FileText and btnOK2 fields.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.IO;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.Caching;
    using Miletra;
    using MiletraExtensions;
    using LS;
    using LS.FeatureToggles;
    
    
    public partial class configuration_helpdeskusers_helpdeskusersactions_aspx : global::configuration_HelpdeskUsers_HelpdeskUsersActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// The order of the Write calls is the order of the markup, so moving a call moves its text
        /// in the page; parameterContainer is never read. Database values placed in attributes or
        /// textarea bodies go through HtmlEncode, and most values placed in Thumbnail.aspx query
        /// strings go through UrlEncode. Every read uses Rows[0] of the two tables, so later rows
        /// are ignored.
        /// </summary>
        private void __Renderfrmeditclientdata(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write(" \r\n        ");
            
            // isagent has three values. It is 1 when the joined htblagents row has active = 1, and
            // -1 when active is NULL, which covers both a user with no htblagents row (the LEFT
            // OUTER JOIN yields NULL) and an agent row whose active column is NULL. Any other
            // active value gives 0. An id with no htblusers row leaves Rows empty, so the Rows[0]
            // read on the next line throws before any form markup is written.
            DataTable dtUserDetails = DB.ExecuteDataset("SELECT htblusers.*, CASE WHEN htblagents.active = 1 THEN 1 WHEN htblagents.active IS NULL THEN -1 ELSE 0 END AS isagent FROM htblusers LEFT OUTER JOIN htblagents ON htblagents.userid = htblusers.userid WHERE htblusers.userid = @userId", DB.NewDBParameter("@userId", Request["id"]));
            
            // Looks up the tblADusers row by the exact username and userdomain of the loaded user.
            // Zero rows means the user has no counterpart there, and that count is tested again
            // and again below to switch required markers, picture URLs and the side panel.
            DataTable dtADuser = DB.ExecuteDataset("SELECT * FROM tblADusers WHERE Username=@p1 AND Userdomain=@p2", DB.NewDBParameter("@p1", dtUserDetails.Rows[0]["username"]), DB.NewDBParameter("@p2", dtUserDetails.Rows[0]["userdomain"]));
            
            // The file name uses the id of the user viewing the page, not the id of the user being
            // edited. A viewer with id 7 maps to the physical path of
            // "~/helpdesk/pictures/7(temp).jpg", whichever user the form is opened for.
            string strfile = Server.MapPath("~/helpdesk/pictures/" + LS.User.Current().UserId.ToString() + "(temp).jpg");
            
            // The check comes first so a viewer with no staged picture skips the delete. When a
            // file does exist, a temporary picture left by this viewer's earlier use of the form
            // is removed, so each rendering starts with no staged image.
            if (System.IO.File.Exists(strfile)) {
                System.IO.File.Delete(strfile);
            }
            
            __w.Write("\r\n        <div style=\"float: left;\">\r\n            <div style=\"font-weight: bold; width: 250px; height: 30px;\">\r\n                <img alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" src=\"");
            
            

__w.Write(LS.General.PathPrefix());

            
            
            

__w.Write("images/");

            
            
            

// Picks the icon file name from isagent. For example, 1 gives "images/agent.png", -1 gives
// "images/user.png" and 0 gives "images/agent_disabled.png", each prefixed with the PathPrefix
// result.
__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["isagent"].ToString() == "1" ? "agent" : dtUserDetails.Rows[0]["isagent"].ToString() == "-1" ? "user" : "agent_disabled"));

            
            
            

__w.Write(".png\"/>&nbsp;Helpdesk info ");

            
            // Adds a text suffix to the heading only for agents: 1 writes "(agent)" and 0 writes a
            // red "(inactive agent)" span. A plain user (-1) gets no suffix.
            if (dtUserDetails.Rows[0]["isagent"].ToString() == "1"){
                
                
                __w.Write("(agent)");
                
            }
            else if (dtUserDetails.Rows[0]["isagent"].ToString() == "0"){
                
                
                __w.Write("<span class=\"rred\">(inactive agent)</span>");
                
            }
            
            __w.Write("\r\n            </div>\r\n            <br/>\r\n            <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif; font-size:12px;\">\r\n                <tr>\r\n                    ");
            
            
            // When IsBuiltInAdmin returns true for this domain and username, both the name input
            // and its namelock checkbox are written with disabled. Browsers leave disabled fields
            // out of a form post, so displayname and namelock are missing from the submission for
            // that account.
            bool nameLock = LS.General.IsBuiltInAdmin(dtUserDetails.Rows[0]["userdomain"].ToString(), dtUserDetails.Rows[0]["username"].ToString());
            
            __w.Write("\r\n                    <td valign=\"top\">Name:</td>\r\n                    <td>\r\n                        <input type=\"text\" value=\"");
            
            

__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["name"]));

            
            
            

__w.Write("\" class=\"nohtmltags");

            
            // The required marker is added only when no tblADusers row exists. A user with no such
            // row gets class "nohtmltags required"; a user with one gets just "nohtmltags".
            if ((dtADuser.Rows.Count == 0)){
                
                
                __w.Write(" required");
                
            }
            
            
            

__w.Write("\" id=\"displayname\" name=\"displayname\"\r\n                            ");

            
            if (nameLock){
                
                
                __w.Write("disabled=\"disabled\"");
                
            }
            
            __w.Write("/>\r\n                    </td>\r\n                    <td valign=\"top\">\r\n                        <div style=\"width: 50px;\">\r\n                            <input name=\"namelock\" id=\"namelock\" type=\"checkbox\" style=\"float: left;\" ");
            
            // The column value is cast straight to bool. A DBNull value fails the cast, and a
            // missing nameLock column fails the lookup; either exception is swallowed, leaving the
            // checkbox unchecked. The same pattern repeats for every lock checkbox below.
            try {
                if ((bool)dtUserDetails.Rows[0]["nameLock"]) {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            catch (Exception ) {
            }
            
            if (nameLock){
                
                
                __w.Write("disabled=\"disabled\"");
                
            }
            
            
            __w.Write("/>\r\n                            <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            
            __w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">E-mail:</td>\r\n                    <td><input type=\"text\" value=\"");
            
            

__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["email"]));

            
            
            

__w.Write("\" class=\"");

            
            // Mirrors the name field. Without a tblADusers row the class becomes "required email",
            // and with one it is just "email", so the email marker is always present.
            if ((dtADuser.Rows.Count == 0)){
                
                
__w.Write("required ");

                
            }
            
            
            

__w.Write("email\" id=\"email\" name=\"email\"/></td>\r\n                    <td valign=\"top\">\r\n                        <div style=\"width: 50px;\">\r\n                            <input name=\"emaillock\" id=\"emaillock\" type=\"checkbox\" style=\"float: left;\" ");
            
            try {
                if ((bool)dtUserDetails.Rows[0]["emailLock"]) {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            catch (Exception ) {
            }
            
            __w.Write("  />\r\n                            <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            
            __w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">Username:</td>\r\n                    <td><input type=\"text\" disabled=\"disabled\" value=\"");
            
            

// Shown as domain, a single backslash, then username, in a disabled input that has no name
// attribute, so this value is display only and is never posted.
__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["userdomain"]));

            
            
            

__w.Write("\\");

            
            
            

__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["username"]));

            
            
            

__w.Write("\" /></td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">Picture:</td>\r\n                    <td>\r\n                        <div style=\"width: 255px; float: left;\">\r\n                            ");
            
            // Both branches write the same img element with id "picture", but they build its two
            // URLs differently. With a tblADusers row they use username and domain only. Without
            // one they fall back to the display name when the username is empty, and the src also
            // carries name and uid.
            if ((dtADuser.Rows.Count > 0)){
                
                
                // data-oldsrc carries adforce=1 while the src written afterwards does not, so the
                // element holds two URL variants for the same user at size 100.
                __w.Write("\r\n                                <img id=\"picture\" style=\"float: left;\" width=\"100\" height=\"100\" data-oldsrc=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                
                __w.Write("Thumbnail.aspx?adforce=1&user=");
                
                
                __w.Write(System.Web.HttpUtility.UrlEncode(dtUserDetails.Rows[0]["username"].ToString()));
                
                
                __w.Write("&amp;domain=");
                
                
                __w.Write(System.Web.HttpUtility.UrlEncode(dtUserDetails.Rows[0]["userdomain"].ToString()));
                
                
                __w.Write("&amp;size=100");
                
                
                if ((Application["UserThumbnailVersions"] != null)){
                    
                    if (((System.Collections.Generic.Dictionary<string,int>)Application["UserThumbnailVersions"]).ContainsKey(((string)(dtUserDetails.Rows[0]["userdomain"] + "\\" + dtUserDetails.Rows[0]["username"])))){
                        Response.Write("&imageversion=" + ((System.Collections.Generic.Dictionary<string,int>)Application["UserThumbnailVersions"])[((string)(dtUserDetails.Rows[0]["userdomain"] + "\\" + dtUserDetails.Rows[0]["username"]))]);
                    }
                    
                }
                
                __w.Write("\" class=\"avatar\" alt=\"\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                
                __w.Write("Thumbnail.aspx?user=");
                
                
                __w.Write(System.Web.HttpUtility.UrlEncode(dtUserDetails.Rows[0]["username"].ToString()));
                
                
                __w.Write("&amp;domain=");
                
                
                __w.Write(System.Web.HttpUtility.UrlEncode(dtUserDetails.Rows[0]["userdomain"].ToString()));
                
                
                __w.Write("&amp;size=100");
                
                
                if ((Application["UserThumbnailVersions"] != null)){
                    
                    if (((System.Collections.Generic.Dictionary<string,int>)Application["UserThumbnailVersions"]).ContainsKey(((string)(dtUserDetails.Rows[0]["userdomain"] + "\\" + dtUserDetails.Rows[0]["username"])))){
                        Response.Write("&imageversion=" + ((System.Collections.Generic.Dictionary<string,int>)Application["UserThumbnailVersions"])[((string)(dtUserDetails.Rows[0]["userdomain"] + "\\" + dtUserDetails.Rows[0]["username"]))]);
                    }
                    
                }
                
                __w.Write("\"/>\r\n                            ");
                
            }
            else {
                
                // Used when no tblADusers row exists, for example for a user known only to the
                // helpdesk tables.
                __w.Write("\r\n                                <img id=\"picture\" style=\"float: left;\" width=\"100\" height=\"100\" data-oldsrc=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                
                __w.Write("Thumbnail.aspx?adforce=1&user=");
                
                
                // If username is null or empty the display name is sent as the user parameter
                // instead. An empty username with name "Help Desk" gives "user=Help+Desk", because
                // UrlEncode turns the space into a plus sign.
                __w.Write(System.Web.HttpUtility.UrlEncode(string.IsNullOrEmpty(dtUserDetails.Rows[0]["username"].ToString())?dtUserDetails.Rows[0]["name"].ToString():dtUserDetails.Rows[0]["username"].ToString()));
                
                
                __w.Write("&amp;domain=");
                
                
                __w.Write(System.Web.HttpUtility.UrlEncode(dtUserDetails.Rows[0]["userdomain"].ToString()));
                
                
                __w.Write("&amp;size=100");
                
                
                if ((Application["UserThumbnailVersions"] != null)){
                    
                    if (((System.Collections.Generic.Dictionary<string,int>)Application["UserThumbnailVersions"]).ContainsKey(((string)(dtUserDetails.Rows[0]["userdomain"] + "\\" + dtUserDetails.Rows[0]["username"])))){
                        Response.Write("&imageversion=" + ((System.Collections.Generic.Dictionary<string,int>)Application["UserThumbnailVersions"])[((string)(dtUserDetails.Rows[0]["userdomain"] + "\\" + dtUserDetails.Rows[0]["username"]))]);
                    }
                    
                }
                
                __w.Write("\" class=\"avatar\" alt=\"\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                
                __w.Write("Thumbnail.aspx?user=");
                
                
                __w.Write(System.Web.HttpUtility.UrlEncode(string.IsNullOrEmpty(dtUserDetails.Rows[0]["username"].ToString())?dtUserDetails.Rows[0]["name"].ToString():dtUserDetails.Rows[0]["username"].ToString()));
                
                
                __w.Write("&domain=");
                
                
                __w.Write(System.Web.HttpUtility.UrlEncode(dtUserDetails.Rows[0]["userdomain"].ToString()));
                
                
                // Only this src, the one without a tblADusers row, adds name and uid. The name is
                // URL-encoded, while the userid value goes through HtmlEncode, not UrlEncode.
                __w.Write("&name=");
                
                
                __w.Write(System.Web.HttpUtility.UrlEncode(dtUserDetails.Rows[0]["name"].ToString()));
                
                
                __w.Write("&size=100&uid=");
                
                
                __w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["userid"]));
                
                
                if ((Application["UserThumbnailVersions"] != null)){
                    
                    if (((System.Collections.Generic.Dictionary<string,int>)Application["UserThumbnailVersions"]).ContainsKey(((string)(dtUserDetails.Rows[0]["userdomain"] + "\\" + dtUserDetails.Rows[0]["username"])))){
                        Response.Write("&imageversion=" + ((System.Collections.Generic.Dictionary<string,int>)Application["UserThumbnailVersions"])[((string)(dtUserDetails.Rows[0]["userdomain"] + "\\" + dtUserDetails.Rows[0]["username"]))]);
                    }
                    
                }
                
                __w.Write("\"/>\r\n                            ");
                
            }
            
            // The hidden text input named "picture" is always written with an empty value, and
            // nothing in this method fills it. The "New picture" link has id newuserpic and href
            // "#".
            __w.Write("\r\n                            <input type=\"text\" id=\"pictureHidden\" name=\"picture\" value=\"\" style=\"display: none;\"/>\r\n                            <table style=\"float: left;\">\r\n                                <tr>\r\n                                    <td align=\"top\"></td>\r\n                                    <td align=\"top\"><a class=\"btn\" id=\"newuserpic\" href=\"#\"><img width=\"16\" height=\"16\" src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            
            __w.Write("images/108.png\" border=\"0\" style=\"margin-left: -3px;\" align=\"absbottom\"/>&nbsp;New picture</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">Description:</td>\r\n                    <td><textarea id=\"description\" name=\"description\" rows=\"3\" cols=\"40\" class=\"nohtmltags\">");
            
            

// Description, address, company and department are textareas or inputs carrying the nohtmltags
// class. Telephone, mobile, fax and info below are written without that class.
__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["description"]));

            
            
            

__w.Write("</textarea></td>\r\n                    <td valign=\"top\">\r\n                        <div style=\"width: 50px;\">\r\n                            <input name=\"descriptionlock\" id=\"descriptionlock\" type=\"checkbox\" style=\"float: left;\" ");
            
            try {
                if ((bool)dtUserDetails.Rows[0]["descriptionLock"]) {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            catch (Exception ) {
            }
            
            __w.Write("  />\r\n                            <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            
            __w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">Address:</td>\r\n                    <td><textarea id=\"address\" name=\"address\" rows=\"3\" cols=\"40\" class=\"nohtmltags\">");
            
            

__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["address"]));

            
            
            

__w.Write("</textarea></td>\r\n                    <td valign=\"top\">\r\n                        <div style=\"width: 50px;\">\r\n                            <input name=\"addresslock\" id=\"addresslock\" type=\"checkbox\" style=\"float: left;\" ");
            
            try {
                if ((bool)dtUserDetails.Rows[0]["addressLock"]) {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            catch (Exception ) {
            }
            
            __w.Write("  />\r\n                            <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            
            __w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>Telephone:</td>\r\n                    <td><input type=\"text\" id=\"telephone\" name=\"telephone\" value=\"");
            
            

__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["telephone"]));

            
            
            

__w.Write("\"/></td>\r\n                    <td valign=\"top\">\r\n                        <div style=\"width: 50px;\">\r\n                            <input name=\"telephonelock\" id=\"telephonelock\" type=\"checkbox\" style=\"float: left;\" ");
            
            try {
                if ((bool)dtUserDetails.Rows[0]["telephoneLock"]) {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            catch (Exception ) {
            }
            
            __w.Write("  />\r\n                            <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            
            __w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>Mobile:</td>\r\n                    <td><input type=\"text\" id=\"mobile\" name=\"mobile\" value=\"");
            
            

__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["mobile"]));

            
            
            

__w.Write("\"/></td>\r\n                    <td valign=\"top\">\r\n                        <div style=\"width: 50px;\">\r\n                            <input name=\"mobilelock\" id=\"mobilelock\" type=\"checkbox\" style=\"float: left;\" ");
            
            try {
                if ((bool)dtUserDetails.Rows[0]["mobileLock"]) {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            catch (Exception ) {
            }
            
            __w.Write("  />\r\n                            <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            
            __w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>Fax:</td>\r\n                    <td><input type=\"text\" id=\"fax\" name=\"fax\" value=\"");
            
            

__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["fax"]));

            
            
            

__w.Write("\"/></td>\r\n                    <td valign=\"top\">\r\n                        <div style=\"width: 50px;\">\r\n                            <input name=\"faxlock\" id=\"faxlock\" type=\"checkbox\" style=\"float: left;\" ");
            
            try {
                if ((bool)dtUserDetails.Rows[0]["faxLock"]) {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            catch (Exception ) {
            }
            
            __w.Write("  />\r\n                            <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            
            __w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>Company:</td>\r\n                    <td><input type=\"text\" id=\"company\" name=\"company\" class=\"nohtmltags\" value=\"");
            
            

__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["company"]));

            
            
            

__w.Write("\"/></td>\r\n                    <td valign=\"top\">\r\n                        <div style=\"width: 50px;\">\r\n                            <input name=\"companylock\" id=\"companylock\" type=\"checkbox\" style=\"float: left;\" ");
            
            try {
                if ((bool)dtUserDetails.Rows[0]["companyLock"]) {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            catch (Exception ) {
            }
            
            __w.Write("  />\r\n                            <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            
            __w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">Department:</td>\r\n                    <td><textarea id=\"department\" name=\"department\" rows=\"2\" cols=\"40\" class=\"nohtmltags\">");
            
            

__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["department"]));

            
            
            

__w.Write("</textarea></td>\r\n                    <td valign=\"top\">\r\n                        <div style=\"width: 50px;\">\r\n                            <input name=\"departmentlock\" id=\"departmentlock\" type=\"checkbox\" style=\"float: left;\" ");
            
            try {
                if ((bool)dtUserDetails.Rows[0]["departmentLock"]) {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            catch (Exception ) {
            }
            
            __w.Write("  />\r\n                            <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            
            __w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">Info:</td>\r\n                    <td><textarea id=\"info\" name=\"info\" rows=\"4\" cols=\"40\">");
            
            

// Info is the only profile field here with no lock checkbox beside it.
__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["info"]));

            
            
            

__w.Write("</textarea></td>\r\n                </tr>\r\n                ");
            
            // The team block is written only for an active agent (isagent "1"). Inactive agents
            // and plain users get no Teams row at all.
            if (dtUserDetails.Rows[0]["isagent"].ToString() == "1"){
                
                
                __w.Write("\r\n                    <tr>\r\n                        <td style=\"vertical-align: text-top;\">Teams:</td>\r\n                        <td style=\"max-width: 350px;\">\r\n                            ");
                
                

// Inside this block an htblagents row for the user is known to exist, so ExecuteScalar returns an
// agent id whose text is parsed to int. When the id parameter is absent the query is skipped and 0
// is used.
var AgentId = Request["id"] == null ? 0 : int.Parse(((object)DB.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @p1", DB.NewDBParameter("@p1", Request["id"]))).ToString());
							
								// Lists every team exactly once, because of the GROUP BY on the
								// team columns, left-joined to this agent's memberships. agentid
								// is NULL for teams the agent is not in. webroleid is the highest
								// role the agent holds in that team, so an agent with roles 1 and
								// 2 in team 5 yields 2 for team 5.
								DataTable teams = DB.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid, MAX(AT.webroleid) AS webroleid
                                                                    FROM htblteams LEFT OUTER JOIN (SELECT htblagentteam.agentid, htblagentteam.teamid, htblagentteam.webroleid
                                                                    FROM htblagentteam INNER JOIN htblagents ON htblagentteam.agentid = htblagents.agentid
                                                                    WHERE (htblagentteam.agentid = @p1)) AS AT ON htblteams.teamid = AT.teamid
                                                                    GROUP BY htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid", DB.NewDBParameter("@p1", AgentId));
                
                __w.Write("\r\n                            <table style=\"float: left; min-width: 400px\" id=\"agentteamstbl\">\r\n                                ");
                
                
                // Starts false and turns true as soon as any team is not a membership with role 2.
                // It therefore stays false only when the agent is a member and leader of every
                // listed team, and also when no teams exist.
                bool exclusive = false;
                
                foreach (DataRow team in teams.Rows) {
                    
                    
                    // A NULL column reads as an empty string through ToString. So a non-member
                    // team has agentid "" and webroleid "", and either test alone sets exclusive.
                    // A member with role 1 sets it through the first test.
                    if (team["webroleid"].ToString() != "2" || team["agentid"].ToString() == ""){
                        
                        exclusive = true;
                        
                    }
                    
                    
                    __w.Write("\r\n                                    <tr>\r\n                                        <td>\r\n                                            <label><input type=\"checkbox\" value=\"");
                    
                    

__w.Write(System.Web.HttpUtility.HtmlEncode(team["teamid"]));

                    
                    
                    

__w.Write("\" class=\"team\" style=\"margin-top: 1px;\" ");

                    
                    // The team checkbox is pre-checked exactly when the left join found a
                    // membership row, meaning agentid is not empty.
                    if (team["agentid"].ToString() != ""){
                        
                        
                        __w.Write("checked=\"checked\"");
                        
                    }
                    
                    
                    __w.Write(" /><span style=\"float: left; font-size: 6px; width: 12px; height: 12px; border-radius: 1px; background-color: ");
                    
                    

// The same colour fills the swatch background and its ".." text, so the text blends into the 12px
// square.
__w.Write(System.Web.HttpUtility.HtmlEncode(team["color"]));

                    
                    
                    __w.Write("; color:  ");
                    
                    

__w.Write(System.Web.HttpUtility.HtmlEncode(team["color"]));

                    
                    
                    

__w.Write("; margin-top: 1px;\">..</span>&nbsp;");

                    
                    
                    

__w.Write(System.Web.HttpUtility.HtmlEncode(team["teamname"]));

                    
                    
                    __w.Write("</label>\r\n                                        </td>\r\n                                        <td></td>\r\n                                        <td>\r\n                                            <label class=\"leaderlbl\" style=\"margin-left: 7px; ");
                    
                    
                    // For teams the agent does not belong to, the leader label is written in grey
                    // (#aaa).
                    if (team["agentid"].ToString() == ""){
                        
                        
                        __w.Write("color: #aaa;");
                        
                    }
                    
                    
                    __w.Write("\"><input type=\"checkbox\" class=\"leader\" value=\"");
                    
                    

__w.Write(System.Web.HttpUtility.HtmlEncode(team["teamid"]));

                    
                    
                    

__w.Write("\" ");

                    
                    
                    // The leader box is checked only when the highest role for that team is
                    // exactly 2. Non-members have an empty webroleid and stay unchecked.
                    if (team["webroleid"].ToString() == "2"){
                        
                        
                        __w.Write("checked=\"checked\"");
                        
                    }
                    
                    
                    

__w.Write(System.Web.HttpUtility.HtmlEncode(team["agentid"].ToString()!=""?"":"disabled=\"disabled\""));

                    
                    
                    

__w.Write(" style=\"margin-top: 1px;\"/>Is a teamleader</label>\r\n                                        </td>\r\n                                        <td></td>\r\n                                    </tr>\r\n                                ");
                    
                }
                
                
                __w.Write("\r\n                                <tr>\r\n                                    <td colspan=\"2\"  style=\"min-width: 175px;\">\r\n                                        <div><a color: #0084B4;\" class=\"btn\" href=\"#\" id=\"selectallteams\" data-all=\"");
                
                

// data-all is "1" when the agent already leads every team, and "0" otherwise. The same exclusive
// flag drives the leader button below, so both buttons always show the same state.
__w.Write(!exclusive?"1":"0");

                
                
                

__w.Write("\">");

                
                
                

// With three teams all led by the agent, exclusive stays false and the red-cross "Deselect all
// teams" label is written. If one team is missing, the tick "Select all teams" label is written
// instead.
__w.Write(!exclusive?"<img src='" + LS.General.PathPrefix() + "images/red_cross.png' width='16' height='16'/>&nbsp; Deselect all teams":"<img src='" + LS.General.PathPrefix() + "images/tick.png' />&nbsp; Select all teams");

                
                
                __w.Write("</a></div>\r\n                                    </td>\r\n                                    <td colspan=\"2\"  style=\"min-width: 175px;\">\r\n                                        <div><a style=\"margin-left: 7px;\" class=\"btn\" href=\"#\" id=\"selectallleader\" data-all=\"");
                
                

__w.Write(!exclusive?"1":"0");

                
                
                

__w.Write("\">");

                
                
                

__w.Write(!exclusive?"<img src='" + LS.General.PathPrefix() + "images/red_cross.png' width='16' height='16'/>&nbsp; Deselect all leaders":"<img src='" + LS.General.PathPrefix() + "images/tick.png' />&nbsp; Select all leaders");

                
                
                __w.Write("</a></div>\r\n                                    </td>\r\n                                </tr>\r\n\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                ");
                
            }
            
            
            __w.Write("\r\n            </table>\r\n        </div>\r\n        ");
            
            // The second panel appears only when a tblADusers row was found. Its fields show the
            // stored directory values beside the helpdesk values for comparison.
            if ((dtADuser.Rows.Count > 0)){
                
                
                __w.Write("\r\n            <div style=\"float: left; margin-left: 5px; padding-left: 5px; border-left: dashed 1px #ccc;\" id=\"addata\">\r\n                <div style=\"font-weight: bold; width: 250px; height: 30px;\">\r\n                    <img alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" src=\"");
                
                __w.Write(LS.General.PathPrefix());
                
                
                __w.Write("images/activedirectory.png\"/>&nbsp;Active directory info\r\n                </div>\r\n                <br/>\r\n                <table id=\"edituseradtable\" cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif; font-size:12px;\">\r\n                    <tr>\r\n                        <td valign=\"top\">Name:</td>\r\n                        <td><input type=\"text\" value=\"");
                
                

// These inputs and textareas have no name attribute, so browsers do not post them. Editing them
// changes nothing on submit; only the left-hand helpdesk fields and the hidden inputs are posted.
__w.Write(System.Web.HttpUtility.HtmlEncode(dtADuser.Rows[0]["Displayname"]));

                
                
                

__w.Write("\"/></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td valign=\"top\">E-mail:</td>\r\n                        <td><input type=\"text\" value=\"");
                
                

__w.Write(System.Web.HttpUtility.HtmlEncode(dtADuser.Rows[0]["email"]));

                
                
                

__w.Write("\"/></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td valign=\"top\">Username:</td>\r\n                        <td><input type=\"text\" disabled=\"disabled\" value=\"");
                
                

__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["userdomain"]));

                
                
                

__w.Write("\\");

                
                
                

__w.Write(System.Web.HttpUtility.HtmlEncode(dtUserDetails.Rows[0]["username"]));

                
                
                

__w.Write("\" /></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td valign=\"top\">Picture:</td>\r\n                        <td>\r\n                            ");
                
                
                // An empty or NULL picture column writes a 105px "None" placeholder instead of an
                // image. When a picture exists, the URL uses adforce=1 with the helpdesk username
                // and domain.
                if (dtADuser.Rows[0]["picture"].ToString() != "") {
                    
                    
                    __w.Write("\r\n                                <img width=\"100\" height=\"100\" class=\"avatar\" alt=\"\" src=\"");
                    
                    __w.Write(LS.General.PathPrefix());
                    
                    
                    __w.Write("Thumbnail.aspx?adforce=1&amp;user=");
                    
                    
                    __w.Write(System.Web.HttpUtility.UrlEncode(dtUserDetails.Rows[0]["username"].ToString()));
                    
                    
                    __w.Write("&amp;domain=");
                    
                    
                    __w.Write(System.Web.HttpUtility.UrlEncode(dtUserDetails.Rows[0]["userdomain"].ToString()));
                    
                    
                    __w.Write("&amp;size=100");
                    
                    
                    if ((Application["UserThumbnailVersions"] != null)){
                        
                        if (((System.Collections.Generic.Dictionary<string,int>)Application["UserThumbnailVersions"]).ContainsKey(((string)(dtUserDetails.Rows[0]["userdomain"] + "\\" + dtUserDetails.Rows[0]["username"])))){
                            Response.Write("&imageversion=" + ((System.Collections.Generic.Dictionary<string,int>)Application["UserThumbnailVersions"])[((string)(dtUserDetails.Rows[0]["userdomain"] + "\\" + dtUserDetails.Rows[0]["username"]))]);
                        }
                        
                    }
                    
                    __w.Write("\"/>\r\n                            ");
                    
                }
                else {
                    
                    __w.Write("\r\n                                <div style=\"height: 105px;\">None</div>\r\n                            ");
                    
                }
                
                __w.Write("\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td valign=\"top\">Description:</td>\r\n                        <td><textarea rows=\"3\" cols=\"40\">");
                
                

__w.Write(System.Web.HttpUtility.HtmlEncode(dtADuser.Rows[0]["Description"]));

                
                
                

__w.Write("</textarea></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td valign=\"top\">Address:</td>\r\n                        <td><textarea rows=\"3\" cols=\"40\">");
                
                

// Street, Zip and City are joined with single spaces into one textarea. Street "Main St 1", Zip
// "1234" and City "Town" give "Main St 1 1234 Town". Empty parts still leave their separating
// spaces.
__w.Write(System.Web.HttpUtility.HtmlEncode(dtADuser.Rows[0]["Street"]));

                
                
                __w.Write(" ");
                
                

__w.Write(System.Web.HttpUtility.HtmlEncode(dtADuser.Rows[0]["Zip"]));

                
                
                __w.Write(" ");
                
                

__w.Write(System.Web.HttpUtility.HtmlEncode(dtADuser.Rows[0]["City"]));

                
                
                __w.Write("</textarea></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>Telephone:</td>\r\n                        <td><input type=\"text\" value=\"");
                
                

__w.Write(System.Web.HttpUtility.HtmlEncode(dtADuser.Rows[0]["Telephone"]));

                
                
                

__w.Write("\"/></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>Mobile:</td>\r\n                        <td><input type=\"text\" value=\"");
                
                

__w.Write(System.Web.HttpUtility.HtmlEncode(dtADuser.Rows[0]["Mobile"]));

                
                
                

__w.Write("\"/></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>Fax:</td>\r\n                        <td><input type=\"text\" value=\"");
                
                

__w.Write(System.Web.HttpUtility.HtmlEncode(dtADuser.Rows[0]["Fax"]));

                
                
                

__w.Write("\"/></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>Company:</td>\r\n                        <td><input type=\"text\" value=\"");
                
                

__w.Write(System.Web.HttpUtility.HtmlEncode(dtADuser.Rows[0]["Company"]));

                
                
                

__w.Write("\"/></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td valign=\"top\">Department:</td>\r\n                        <td><textarea rows=\"2\" cols=\"40\">");
                
                

__w.Write(System.Web.HttpUtility.HtmlEncode(dtADuser.Rows[0]["Department"]));

                
                
                

__w.Write("</textarea></td>\r\n                    </tr>\r\n                </table>\r\n            </div>\r\n        ");
                
            }
            
            
            // teams and leaders are written empty and delimg starts at "0"; this method never sets
            // them, so any value they carry on submit is put in after rendering.
            __w.Write("\r\n        <input type=\"hidden\" id=\"teams\" name=\"teams\"/>\r\n        <input type=\"hidden\" id=\"leaders\" name=\"leaders\"/>\r\n        <input type=\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\"/>\r\n    ");

        }
    
        /// <summary>
        /// Builds the file input: it creates a FileUpload, publishes it through the page's FileText
        /// field, applies the page skin, then sets its ID and the size and name attributes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.FileUpload __BuildControlFileText() {
System.Web.UI.WebControls.FileUpload __ctrl;
if (false) { // Mono has no HttpRuntime.WebObjectActivator
    __ctrl = (System.Web.UI.WebControls.FileUpload)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.FileUpload)));
}
else {
    __ctrl = new System.Web.UI.WebControls.FileUpload();
}
// The field is assigned before the control is configured, so page code using FileText refers to
// this same instance.
this.FileText = __ctrl;
// Applies the page's theme skin before the ID and attributes are set, so the values set below are
// the ones the control keeps.
__ctrl.ApplyStyleSheetSkin(this);
__ctrl.ID = "FileText";
((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("size", "35");
((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("name", "FileText");

            return __ctrl;
        }

        /// <summary>
        /// Builds the submit button stored in btnOK2, with ID "btnOK2", the text "Upload" and the
        /// CSS class "btn", following the same create, publish, skin and configure order as the
        /// file input.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button __BuildControlbtnOK2() {
System.Web.UI.WebControls.Button __ctrl;
if (false) { // Mono has no HttpRuntime.WebObjectActivator
    __ctrl = (System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button)));
}
else {
    __ctrl = new System.Web.UI.WebControls.Button();
}
this.btnOK2 = __ctrl;
__ctrl.ApplyStyleSheetSkin(this);
__ctrl.ID = "btnOK2";
// Only the caption and the class attribute are set here. No click handler is attached in this
// method.
__ctrl.Text = "Upload";
((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "btn");

            
            return __ctrl;
        }
    }
}
