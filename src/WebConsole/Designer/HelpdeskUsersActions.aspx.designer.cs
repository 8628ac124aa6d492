// WR-7: the parts of configuration/HelpdeskUsers/HelpdeskUsersActions.aspx's generated class (038
// configuration_helpdeskusers_helpdeskusersactions_aspx, in fragments) that no fragment holds: its constructor, the file
// dependencies FrameworkInitialize (038 .3.cs) adds, and __BuildControlTree, whose 16 forms __Render__control1 (038 .2.cs)
// renders by index in the order the code-behind (038 configuration_HelpdeskUsers_HelpdeskUsersActions.aspx.cs) declares them.
// The forms with a builder in a fragment use it (frmchangetypes, copyfromagentfrm, transferfromagentfrm, frmeditclientdata;
// FileText and btnOK2 in frmUploadImg); frmaddteam, addclientfrm, selectuserfrm and frmchangeteams are built from the page's
// markup (038 ASP/HelpdeskUsersActions.aspx, another version of the page with these forms; frmaddpermission is empty there).
// The other forms' views are lost from the first commit (frmchangepermission's and frmaddpermission's renders stand in
// fragments left out, see README): they are built empty under their ids.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using LS.Models;

namespace ASP
{
    public partial class configuration_helpdeskusers_helpdeskusersactions_aspx
    {
        private static object __fileDependencies;

        public configuration_helpdeskusers_helpdeskusersactions_aspx()
        {
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskUsers/HelpdeskUsersActions.aspx";
        }

        private void __BuildControlTree(configuration_helpdeskusers_helpdeskusersactions_aspx __ctrl)
        {
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            IParserAccessor parser = __ctrl;
            parser.AddParsedSubObject(frmaddteam = Form("frmaddteam", new LiteralControl(AddTeamForm)));
            parser.AddParsedSubObject(addclientfrm = Form("addclientfrm", null, __Renderaddclientfrm));
            parser.AddParsedSubObject(selectuserfrm = Form("selectuserfrm", null, __Renderselectuserfrm));
            selectuserfrm.Attributes["style"] = "position: relative;";
            parser.AddParsedSubObject(frmchangeteams = Form("frmchangeteams", null, __Renderfrmchangeteams));
            frmchangeteams.Name = "frmchangeteams";
            parser.AddParsedSubObject(frmaddpermission = Form("frmaddpermission"));
            frmaddpermission.Attributes["style"] = "width: 730px;";
            parser.AddParsedSubObject(frmchangepermission = Form("frmchangepermission"));
            parser.AddParsedSubObject(this.__BuildControlfrmchangetypes());
            parser.AddParsedSubObject(this.__BuildControlcopyfromagentfrm());
            parser.AddParsedSubObject(this.__BuildControltransferfromagentfrm());
            parser.AddParsedSubObject(this.__BuildControlfrmeditclientdata());
            parser.AddParsedSubObject(frmUploadImg = Form("frmUploadImg", this.__BuildControlFileText()));
            ((IParserAccessor)frmUploadImg).AddParsedSubObject(this.__BuildControlbtnOK2());
            parser.AddParsedSubObject(Form3 = Form("Form3"));
            parser.AddParsedSubObject(oldwebrolesfrm = Form("oldwebrolesfrm"));
            parser.AddParsedSubObject(changemembersfrm = Form("changemembersfrm"));
            parser.AddParsedSubObject(Form1 = Form("Form1"));
            parser.AddParsedSubObject(changewebsiteaccessfrm = Form("changewebsiteaccessfrm"));
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
        }

        /// <summary>A popup form as the markup declares them: posted, multipart, class frmConfigPopup.</summary>
        private static HtmlForm Form(string id, Control child = null, RenderMethod render = null)
        {
            var form = new HtmlForm { ID = id, Method = "post", Enctype = "multipart/form-data" };
            form.Attributes["class"] = "frmConfigPopup";
            if (child != null) ((IParserAccessor)form).AddParsedSubObject(child);
            if (render != null) form.SetRenderMethodDelegate(render);
            return form;
        }

        private const string AddTeamForm = @"
    <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px"">
        <tr>
            <td>Name:</td>
            <td><input type=""text"" id=""teamname"" name=""teamname"" class=""required""/></td>
        </tr>
        <tr>
            <td>Color:</td>
            <td><input type=""text"" id=""colorSelect1"" class=""colorSelect"" style=""background-color: #000000; color: #000000; width: 23px; cursor: pointer;""/></td>
        </tr>
    </table>
    <input type=""hidden"" id=""typeids"" name=""typeids""/>
    <input type=""hidden"" id=""color"" name=""color"" value=""#000000""/>
";

        private void __Renderaddclientfrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write(@"
    <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px"">
        <tr>
            <td>Name:</td>
            <td><input type=""text"" id=""name"" name=""name"" class=""required nohtmltags"" style=""width: 275px;""/></td>
        </tr>
        <tr>
            <td>E-mail:</td>
            <td><input type=""text"" id=""email"" name=""email"" class=""required email"" style=""width: 275px;""/></td>
        </tr>
        <tr>
            <td>Picture:</td>
            <td>
                <img id=""picture"" width=""100"" height=""100"" class=""avatar"" alt="""" src=""");
            __w.Write(LS.General.PathPrefix());
            __w.Write(@"Thumbnail.aspx?user=&domain=&name=&size=100""/>
                <input type=""text"" id=""pictureHidden"" name=""picture"" style=""display: none;""/>
            </td>
        </tr>
        <tr>
            <td></td>
            <td><a class=""btn"" id=""newuserpic"" href=""");
            __w.Write(LS.General.PathPrefix());
            __w.Write(@"configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage""><img width=""16"" height=""16"" src=""");
            __w.Write(LS.General.PathPrefix());
            __w.Write(@"images/108.png"" border=""0"" style=""margin-left: -3px;"" align=""absbottom""/>&nbsp;New picture</a></td>
        </tr>
        <tr>
            <td valign=""top"">Description:</td>
            <td><textarea id=""description"" name=""description"" rows=""3"" cols=""40"" class=""nohtmltags"" style=""width: 275px;""></textarea></td>
        </tr>
        <tr>
            <td valign=""top"">Address:</td>
            <td><textarea id=""address"" name=""address"" rows=""3"" cols=""40"" class=""nohtmltags"" style=""width: 275px;""></textarea></td>
        </tr>
        <tr>
            <td>Telephone:</td>
            <td><input type=""text"" id=""telephone"" name=""telephone"" style=""width: 275px;""/></td>
        </tr>
        <tr>
            <td>Mobile:</td>
            <td><input type=""text"" id=""mobile"" name=""mobile"" style=""width: 275px;""/></td>
        </tr>
        <tr>
            <td>Fax:</td>
            <td><input type=""text"" id=""fax"" name=""fax"" style=""width: 275px;""/></td>
        </tr>
        <tr>
            <td>Company:</td>
            <td><input type=""text"" id=""company"" name=""company"" class=""nohtmltags"" style=""width: 275px;""/></td>
        </tr>
        <tr>
            <td valign=""top"">Department:</td>
            <td><textarea id=""department"" name=""department"" rows=""2"" cols=""40"" class=""nohtmltags"" style=""width: 275px;""></textarea></td>
        </tr>
        <tr>
            <td valign=""top"">Info:</td>
            <td><textarea id=""info"" name=""info"" rows=""4"" cols=""40"" style=""width: 275px;""></textarea></td>
        </tr>
    </table>
");
        }

        private void __Renderselectuserfrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write(@"
        <div style=""width: 360px; float: left;"">
            <div style=""width: 210px; float: left;"">
                All Users 
                <span id=""totalusers"">(1-");
            if (data.Rows.Count < 250) __w.Write(HttpUtility.HtmlEncode(data.Rows.Count)); else __w.Write("250");
            __w.Write("/");
            __w.Write(HttpUtility.HtmlEncode(data.Rows.Count));
            __w.Write(@")</span>
            </div>
            <div style=""float: left;"">
                <label>Display:</label>
                <select class=""required"" name=""displayUsersSelect"" id=""displayUsersSelect"" style=""float: left; margin-right: 0px; margin-left: 5px; width: 65px; position: relative; margin-top: -6px;"">
                    <option value=""250"">250</option>
                    <option value=""500"">500</option>
                    <option value=""1000"">1000</option>
                    <option value=""2500"">2500</option>
                    <option value=""5000"">5000</option>
                </select>
            </div>
            <div id=""userPages"" style=""float: left; height: 20px; margin-bottom: 15px; width: 100%;"">
                ");
            var pages = Math.Ceiling(data.Rows.Count / 250d);
            __w.Write("previous - <b>1/");
            __w.Write(pages);
            __w.Write("</b> - ");
            __w.Write(pages > 1 ? "<a class='changeuserpage' href='2'>next page</a>" : "next page");
            __w.Write(@"
            </div>
            <div style=""margin-left: 35px;"">
                <label for=""domselect"">User domain: </label>
                <select id=""domselect"" style=""margin-left: 5px; width: 220px;"">
");
            foreach (DataRow dt in userdoms.Rows)
            {
                __w.Write("                            <option value=\"");
                __w.Write(HttpUtility.HtmlEncode(dt["Userdomain"]));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(dt["Userdomain"]));
                __w.Write("</option>\r\n");
            }
            __w.Write(@"                </select>
            </div>

            <input id=""usertxt"" type=""text"" style=""float: left; margin-right: 20px; max-height: 160px; margin-left: 35px; width: 300px;""/>
            <select class=""required style"" multiple=""multiple"" name=""userSelect"" id=""userSelect"" size=""15"" style=""float: left; margin-right: 20px; max-height: 250px; margin-left: 35px; width: 300px; position: relative;"">
");
            int uus = 0;
            foreach (DataRow dz in data.Rows)
            {
                if (uus == 250) break;
                var user = dz["Userdomain"] + "\\" + dz["Username"];
                __w.Write("                        <option value=\"");
                __w.Write(HttpUtility.HtmlEncode(dz["Username"].ToString()));
                __w.Write("|||");
                __w.Write(HttpUtility.HtmlEncode(dz["Userdomain"].ToString()));
                __w.Write("\" title=\"");
                __w.Write(HttpUtility.HtmlEncode(dz["Displayname"] + " (" + user + ")"));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(dz["Displayname"] + " (" + user + ")"));
                __w.Write("</option>\r\n");
                uus++;
            }
            __w.Write(@"            </select>
        </div>
");
        }

        private void __Renderfrmchangeteams(HtmlTextWriter __w, Control parameterContainer)
        {
            if (Request["type"] != null && Request["type"].ToString() == "promote" && Request["uid"] != null)
            {
                int licagents = license.LicensedAgents;
                int activeagents = 0;
                int.TryParse(DB.ExecuteScalar("SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblusers.userid > 0 AND (active = 1)").ToString(), out activeagents);
                if (!license.AgentTrial && activeagents >= licagents)
                {
                    __w.Write(@"
                <table style=""background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 5px;"">
                    <tr>
                        <td valign=""top""><img alt="""" src=""");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write(@"images/p2.gif"" align=""absbottom"" width=""20"" height=""20""/></td>
                        <td valign=""top"">
                            <p style=""margin: 0px 0px 0px 5px;"">There are no more agent licenses left.<br />Any agents you add now will be inactive.</p>
                        </td>
                    </tr>
                </table>
");
                }
            }
            __w.Write(@"
        <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px"">
            <tr>
                <td style=""vertical-align: text-top;"">Teams:</td>
                <td style=""max-width: 350px;"">
");
            int agentid = Request["id"] == null ? 0 : int.Parse(DB.ExecuteScalar("SELECT agentid FROM htblagents WHERE userid = @p1", DB.NewDBParameter("@p1", Request["id"])).ToString());
            DataTable dt = DB.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid, MAX(AT.webroleid) AS webroleid
                                                            FROM htblteams LEFT OUTER JOIN (SELECT htblagentteam.agentid, htblagentteam.teamid, htblagentteam.webroleid
                                                            FROM htblagentteam INNER JOIN htblagents ON htblagentteam.agentid = htblagents.agentid
                                                            WHERE (htblagentteam.agentid = @p1)) AS AT ON htblteams.teamid = AT.teamid
                                                            GROUP BY htblteams.teamid, htblteams.teamname, htblteams.color, AT.agentid", DB.NewDBParameter("@p1", agentid));
            __w.Write(@"                    <table style=""float: left; min-width: 350px"" id=""agentteamstbl"">
");
            bool notall = false;
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["webroleid"].ToString() != "2" || dr["agentid"].ToString() == "")
                {
                    notall = true;
                }
                __w.Write(@"                            <tr>
                                <td>
                                    <label><input type=""checkbox"" value=""");
                __w.Write(HttpUtility.HtmlEncode(dr["teamid"]));
                __w.Write(@""" class=""team"" style=""margin-top: 1px;"" ");
                if (dr["agentid"].ToString() != "") __w.Write(@"checked=""checked""");
                __w.Write(@" /><span style=""float: left; font-size: 6px; width: 12px; height: 12px; border-radius: 1px; background-color: ");
                __w.Write(HttpUtility.HtmlEncode(dr["color"]));
                __w.Write("; color:  ");
                __w.Write(HttpUtility.HtmlEncode(dr["color"]));
                __w.Write(@"; margin-top: 1px;"">..</span>&nbsp;");
                __w.Write(HttpUtility.HtmlEncode(dr["teamname"]));
                __w.Write(@"</label>
                                </td>
                                <td></td>
                                <td>
                                    <label class=""leaderlbl"" style=""margin-left: 7px; ");
                if (dr["agentid"].ToString() == "") __w.Write("color: #aaa;");
                __w.Write(@"""><input type=""checkbox"" class=""leader"" value=""");
                __w.Write(HttpUtility.HtmlEncode(dr["teamid"]));
                __w.Write(@""" ");
                if (dr["webroleid"].ToString() == "2") __w.Write(@"checked=""checked""");
                __w.Write(HttpUtility.HtmlEncode(dr["agentid"].ToString() != "" ? "" : "disabled=\"disabled\""));
                __w.Write(@" style=""margin-top: 1px;""/>Is a teamleader</label>
                                </td>
                                <td></td>
                            </tr>
");
            }
            __w.Write(@"                        <tr>
                            <td colspan=""2"" style=""min-width: 175px"">
                                <div><a style=""float: left; color: #0084B4;"" class=""btn"" href=""#"" id=""selectallteams"" data-all=""");
            __w.Write(!notall ? "1" : "0");
            __w.Write(@""">");
            __w.Write(!notall ? "<img src='" + LS.General.PathPrefix() + "images/red_cross.png' width='16' height='16'/>&nbsp; Deselect all teams" : "<img src='" + LS.General.PathPrefix() + "images/tick.png' />&nbsp; Select all teams");
            __w.Write(@"</a></div>
                            </td>
                            <td colspan=""2"" style=""min-width: 175px;"">
                                <div><a style=""margin-left: 7px;"" class=""btn"" href=""#"" id=""selectallleader"" data-all=""");
            __w.Write(!notall ? "1" : "0");
            __w.Write(@""">");
            __w.Write(!notall ? "<img src='" + LS.General.PathPrefix() + "images/red_cross.png' width='16' height='16'/>&nbsp; Deselect all leaders" : "<img src='" + LS.General.PathPrefix() + "images/tick.png' />&nbsp; Select all leaders");
            __w.Write(@"</a></div>
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
            <tr>
                <td>&nbsp;</td>
                <td>&nbsp;</td>
            </tr>
");
            if (Request["type"] != null && Request["type"].ToString() == "promote" && Request["uid"] != null)
            {
                DataTable userdata = DB.ExecuteDataset("SELECT Roleid, email, username, userdomain FROM htblusers WHERE userid = @p1", DB.NewDBParameter("@p1", Request["uid"]));
                Dictionary<int, WebRole> roles = WebroleController.GetCachedWebRoles();
                __w.Write(@"                    <tr>
                    <td style=""vertical-align: text-top;"">Role:</td>
                    <td>
                        <select id=""agentrole"" name=""agentrole"" style=""width: 250px;"">
                            <option value=""0"">None selected...</option>
");
                foreach (KeyValuePair<int, WebRole> role in roles)
                {
                    __w.Write("                                <option value=\"");
                    __w.Write(role.Value.RoleID);
                    __w.Write("\" ");
                    if (userdata.Rows[0]["RoleID"].ToString() == role.Value.RoleID.ToString()) __w.Write("selected=\"selected\"");
                    __w.Write(">");
                    __w.Write(HttpUtility.HtmlEncode(role.Value.Name));
                    __w.Write("</option>\r\n");
                }
                __w.Write(@"                        </select>
                    </td>
                </tr>
");
                if (userdata.Rows[0]["email"].ToString() == "")
                {
                    DataTable adEmailDt = LS.DB.ExecuteDataset("SELECT Email FROM tblAdusers WHERE Username = @p1 AND Userdomain = @p2", LS.DB.NewDBParameter("@p1", userdata.Rows[0]["username"]), LS.DB.NewDBParameter("@p2", userdata.Rows[0]["userdomain"]));
                    __w.Write(@"                    <tr>
                        <td style=""vertical-align: text-top;"">E-mail:</td>
                        <td>
                            <input id=""email"" name=""email"" class=""required stylish email"" value=""");
                    __w.Write(HttpUtility.HtmlEncode(adEmailDt.Rows.Count > 0 ? adEmailDt.Rows[0]["Email"].ToString() : ""));
                    __w.Write(@""" style=""width: 250px;""/>
                        </td>
                    </tr>
");
                }
            }
            __w.Write(@"        </table>
        <input type=""hidden"" id=""teams"" name=""teams""/>
        <input type=""hidden"" id=""leaders"" name=""leaders""/>
");
        }
    }
}
