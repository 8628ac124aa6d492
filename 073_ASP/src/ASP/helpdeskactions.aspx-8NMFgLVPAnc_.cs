/*
 * Renders the HTML for three popup forms on the helpdesk actions page: an asset picker for a new
 * ticket, a user picker, and a list of a ticket's CC users to remove. Each builder method creates
 * an HtmlForm, stores it in the matching page field, sets its ID and attributes, and attaches a
 * render method as its render delegate. Each render method runs parameterized database queries
 * keyed by request values ("cid", "uc", "tid", "action") and writes markup straight to the
 * HtmlTextWriter. Database text placed in the markup is HTML-encoded.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS;
using LS.CustomControls;

namespace ASP {
    
    
    /// <summary>
    /// helpdesk_helpdeskactions_aspx 的类
    /// </summary>
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Writes the asset picker for a ticket. The request value "cid" is the user id, and "uc"
        /// is a URL-encoded computer name. The method builds two tables, assets related to the user
        /// and assets the user has logged on to. It then writes a tab control and one panel per
        /// non-empty table. It always writes the "All assets" panel, with filter box, paging links,
        /// an empty selectagent list and a hidden agentid field.
        /// </summary>
        private void __Renderaddassetnewticketfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            // Loads up to 200 distinct assets linked to the user through asset-user relation rows,
            // with the relation's reverse name and both icons. Row 0 of the cached "hdsetup" table
            // decides the extra join. When "selectunrelated" is false, an INNER JOIN to
            // htblshownclientrelations keeps only relation types listed there. When it is true,
            // every relation type is kept.
            DataTable userrelatedassets = LS.DB.ExecuteDataset(@"SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon, tblAssets.Domain,
                                                    tsysAssetRelationTypes.ReverseName, tsysAssetRelationTypes.RelationTypeIcon10 AS ricon FROM tblAssetUserRelations INNER JOIN
                                                    tsysAssetRelationTypes ON tblAssetUserRelations.Type = tsysAssetRelationTypes.RelationTypeID INNER JOIN
                                                    tblAssets ON tblAssetUserRelations.AssetID = tblAssets.AssetID INNER JOIN
                                                    htblusers ON tblAssetUserRelations.Username = htblusers.username AND tblAssetUserRelations.Userdomain = htblusers.userdomain INNER JOIN
                                                    tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType" + ((bool)((DataTable)Application["hdsetup"]).Rows[0]["selectunrelated"] ? "" : " INNER JOIN htblshownclientrelations ON tsysAssetRelationTypes.RelationTypeID = htblshownclientrelations.RelationTypeID") + @" WHERE htblusers.userid = @userId ",
                DB.NewDBParameter("@userId", Request["cid"]));

            // Only agents get this query. The inner select lists the distinct asset IDs where the
            // user's name and domain appear in the logon info. The outer query adds the name,
            // domain and icon, capped at 200 and sorted by name. A non-empty "uc" adds a filter
            // that excludes the asset matching the decoded value. Non-agents get an empty,
            // column-less table, so the loggedonusers checks below see zero rows.
            DataTable loggedonusers = LS.User.Current().IsAgent() ? DB.ExecuteDataset(@"SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM
                                                                            (SELECT DISTINCT tblCPlogoninfo.AssetID FROM tblCPlogoninfo
                                                                            INNER JOIN htblusers ON htblusers.userdomain = tblCPlogoninfo.Domain AND htblusers.username = tblCPlogoninfo.Username
                                                                            WHERE htblusers.userid = @userId) aaa
                                                                            INNER JOIN tblAssets ON tblAssets.AssetID = aaa.AssetID
                                                                            LEFT OUTER JOIN tsysOS ON tblAssets.OScode = tsysOS.OScode  
                                                                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType " + (Request["uc"] == "" ? "" : "WHERE tblAssets.Domain + '' + tblAssets.AssetName <> @p2 ") + @"GROUP BY tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10
                                                                            ORDER BY tblAssets.AssetName ASC",
                DB.NewDBParameter("@userId", Request["cid"]),
                DB.NewDBParameter("@p2", HttpUtility.UrlDecode(Request["uc"]))
                ) : new DataTable();
            // When "uc" is given and "cid" is the signed-in user's own id, the computer named by
            // "uc" is looked up and placed at the top of the logged-on list.
            if (Request["uc"] != "")
            {
                if (LS.User.Current().UserId.ToString() == Request["cid"])
                {
                    // Matches the decoded "uc" against domain, backslash and asset name. For
                    // example, "CORP%5CPC01" decodes to "CORP\PC01" and matches the asset PC01 in
                    // domain CORP. The columns come in the same order as the logged-on query:
                    // AssetID, Domain, AssetName, icon.
                    DataTable usercomp = DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM tblAssets 
                                                INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType
                                                WHERE tblAssets.Domain + '\' + tblAssets.AssetName = @p1", DB.NewDBParameter("@p1", HttpUtility.UrlDecode(Request["uc"])));

                    if (usercomp.Rows.Count > 0)
                    {
                        if (LS.User.Current().IsAgent())
                        {
                            // ItemArray is assigned by position, so this copy works only while
                            // both queries return their columns in the same order.
                            DataRow dr = loggedonusers.NewRow();
                            dr.ItemArray = usercomp.Rows[0].ItemArray.Clone() as object[];
                            loggedonusers.Rows.InsertAt(dr, 0);
                            // Inserting at index 0 and then keeping the first row per AssetID
                            // removes a later duplicate and keeps the current computer on top.
                            // LINQ GroupBy yields groups in order of first appearance. For
                            // example, IDs [3, 7, 3] become [3, 7].
                            loggedonusers = loggedonusers.AsEnumerable().GroupBy(r => r.Field<int>("AssetID")).Select(g => g.First()).CopyToDataTable();
                        }
                        else
                        {
                            // Non-agents have no logon list, so their own computer becomes the
                            // only entry.
                            loggedonusers = usercomp;
                        }
                    }
                }
            }
            // The tab bar and both lists are written only when at least one table has rows.
            // Otherwise only the all-assets panel below is shown.
            if (userrelatedassets.Rows.Count > 0 || loggedonusers.Rows.Count > 0)
            {
                __w.Write("\r\n    <div class=\"scanningblock\" style=\"width:100%; padding: 0px; margin-top: 6px;\">" +
                          "\r\n        <div id=\"SelectServerTab\" style=\"margin-left: -9px; margin-top: 0px;width:100%\">" +
                          "\r\n            <div class=\"menubar\" style=\"margin-left: 6px; position: relative; padding-top: 6px;\">" +
                          "\r\n                <div id=\"menuheader\">" +
                          "\r\n                    <div>\r\n                        ");
                // These three lists run in parallel: index i in each gives the caption, icon and
                // element id of one tab. The order is related, logged on, all.
                var tabs = new List<string>();
                var icons = new List<string>();
                var ids = new List<string>();

                if (userrelatedassets.Rows.Count > 0)
                {
                    tabs.Add(Tr.Do("User related assets"));
                    icons.Add("assetuserrelation.png");
                    ids.Add("userrelatedassets");
                }
                if (loggedonusers.Rows.Count > 0)
                {
                    tabs.Add(Tr.Do("User logged on assets"));
                    icons.Add("status_online.png");
                    ids.Add("loggedonassets");
                }

                tabs.Add(Tr.Do("All assets"));
                icons.Add("block.png");
                ids.Add("allassets");

                // The first tab in the list is selected. That is the related-assets tab when it
                // exists, otherwise logged-on, otherwise "All assets".
                __w.Write(new LsTabsControl
                {
                    ID = "selectserverd",
                    Selected = tabs.First(),
                    CustomStyle = "float: left;",
                    Names = tabs,
                    Icons = icons,
                    Ids = ids,
                });
                __w.Write("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <br />" +
                          "\r\n    <div id=\"allloggedonassets\" style=\"width: 440px; float: left;");
                // The logged-on panel starts visible only when it has rows and there are no
                // related assets. This matches the tab selected above.
                if (loggedonusers.Rows.Count == 0 || userrelatedassets.Rows.Count > 0)
                {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">" +
                          "\r\n            <input id=\"loggedonassetfilter\" type=\"text\" style=\"width: 430px\" />" +
                          "\r\n        </div>\r\n        <dl id=\"selectloggedon\">\r\n            ");
                foreach (DataRow row in loggedonusers.Rows)
                {
                    __w.Write("\r\n                <dd ");
                    // Only users with the sensitive-info permission get the popup class and the
                    // rel asset id. Every entry carries data-aid.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.ViewWindowAssetSensitiveInfo))
                    {
                        __w.Write("class=\"popup\" rel=\"");
                        __w.Write(row["AssetID"]);
                        __w.Write("\"");
                    }
                    __w.Write(" data-aid=\"");
                    __w.Write(row["AssetID"]);
                    __w.Write("\"><img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(HttpUtility.HtmlEncode(row["icon"].ToString()));
                    __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"margin-top: 15px;\">");
                    __w.Write(HttpUtility.HtmlEncode(row["AssetName"].ToString()));
                    __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
                    __w.Write(HttpUtility.HtmlEncode(row["Domain"].ToString()));
                    __w.Write(")</span>\r\n                </dd>\r\n            ");
                }
                // The related panel is hidden only when it is empty. When it has rows it is the
                // selected first tab.
                __w.Write("\r\n        </dl>\r\n    </div>\r\n    <div id=\"alluserassets\" style=\"width: 440px; float: left;");
                if (userrelatedassets.Rows.Count == 0)
                {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">" +
                          "\r\n            <input id=\"userassetfilter\" type=\"text\" style=\"width: 430px\" />" +
                          "\r\n        </div>\r\n        <dl id=\"selectuserasset\">\r\n            ");
                foreach (DataRow row in userrelatedassets.Rows)
                {
                    __w.Write("\r\n                <dd ");
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.ViewWindowAssetSensitiveInfo))
                    {
                        __w.Write("class=\"popup\" rel=\"");
                        __w.Write(row["AssetID"]);
                        __w.Write("\"");
                    }
                    __w.Write(" data-aid=\"");
                    __w.Write(row["AssetID"]);
                    __w.Write("\">\r\n                    \r\n                    <img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/");
                    // Each related entry shows the relation-type icon, the relation's reverse
                    // name, and then the asset icon, name and domain.
                    __w.Write(HttpUtility.HtmlEncode(row["ricon"].ToString()));
                    __w.Write("\" alt=\"\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"margin-top: 15px;\">");
                    __w.Write(HttpUtility.HtmlEncode(row["ReverseName"].ToString()));
                    __w.Write("</span>\r\n                    <span style=\"margin-left: 5px;\">&nbsp;</span>\r\n                    <img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(HttpUtility.HtmlEncode(row["icon"].ToString()));
                    __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"margin-top: 15px;\">");
                    __w.Write(HttpUtility.HtmlEncode(row["AssetName"].ToString()));
                    __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
                    __w.Write(HttpUtility.HtmlEncode(row["Domain"].ToString()));
                    __w.Write(")</span>\r\n                </dd>\r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n    </div>\r\n");
            }
            __w.Write("\r\n<div id=\"allpossibleassets\" style=\"width: 440px; float: left;");
            // The all-assets panel starts visible only when neither list has rows. In that case
            // "All assets" is the only tab.
            if (userrelatedassets.Rows.Count > 0 || loggedonusers.Rows.Count > 0)
            {
                __w.Write("display: none;");
            }
            // The selectagent list and the assetfrmtotals span are written empty. This method puts
            // no assets in them. The hidden agentid field is posted with the form.
            __w.Write("\">\r\n    <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">" +
                      "\r\n        <input id=\"assetfilter\" type=\"text\" style=\"width: 430px;\" /><br />" +
                      "\r\n        <div style=\"float: left; margin-top: 10px; width: 390px; padding-left: 5px; position: relative;\">" +
                      "\r\n            <a href=\"#\" id=\"prevpa\" style=\"float: left;\" class=\"prevbtn\"><img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>&nbsp;");
            __w.Write(Tr.Do("Previous"));
            __w.Write("</a>\r\n            <span id=\"assetfrmtotals\" style=\"position: absolute; left: 150px; top: 0px;\"></span>" +
                      "\r\n            <a href=\"#\" id=\"nextpa\" style=\"float: right;\" class=\"nextbtn\">");
            __w.Write(Tr.Do("Next"));
            __w.Write("&nbsp;<img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("css/images/forward_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/></a>" +
                      "\r\n        </div>\r\n    </div>\r\n    <dl id=\"selectagent\">\r\n    </dl>\r\n</div>" +
                      "\r\n<input type=\"hidden\" id=\"agentid\" name=\"agentid\" />\r\n");
        }
        
        /// <summary>
        /// Creates the user picker form, assigns it to the selectclientfrm field, and sets its ID,
        /// popup class and 500px width. It attaches __Renderselectclientfrm so the form's content
        /// is written when it renders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlselectclientfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.selectclientfrm = @__ctrl;
            @__ctrl.ID = "selectclientfrm";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            @__ctrl.Attributes["style"] = "width: 500px; overflow-x: hidden;";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderselectclientfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the user picker. The request's "action" value picks a warning banner, decides
        /// whether the add-user link appears, and for "addccclient" adds suggested users. The
        /// hidden ticketid field carries "tid".
        /// </summary>
        private void __Renderselectclientfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");
            // For a merge, the banner states that tickets, notes and history move to the Active
            // Directory or workgroup user, and that the other user is deleted.
            if (Request["action"] == "mergewithaduser")
            {
                __w.Write("\r\n        <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 5px;\">" +
                          "\r\n            <tr>\r\n                <td valign=\"top\"><img alt=\"\" src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                <td valign=\"top\">" +
                          "\r\n                    <p style=\"margin: 0px 0px 0px 5px;\">This action will transfer all tickets, notes and history from the user to this Active Directory or workgroup user and delete the non-Active Directory user. This action is irreversible!<br />If the Active Directory user does not have an E-mail address the non-Active Directory user's E-mail address will be copied.</p>" +
                          "\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
            }
            if (Request["action"] == "transferfromuser")
            {
                __w.Write("\r\n        <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 5px;\">" +
                          "\r\n            <tr>\r\n                <td valign=\"top\"><img alt=\"\" src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                <td valign=\"top\">" +
                          "\r\n                    <p style=\"margin: 0px 0px 0px 5px;\">This action will transfer all tickets, notes and history from the user to this user. This action is irreversible!.</p>" +
                          "\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
            }
            // Writes the filter box, previous/next links and an empty selectthclient list. No user
            // rows are written into this list here.
            __w.Write("\r\n<div>\r\n    <div id=\"Div2\" style=\"padding-top: 5px;height: 50px; width: 485px;\">" +
                      "\r\n        <input id=\"clientfilter\" type=\"text\" style=\"width: 485px;\" />" +
                      "\r\n            <a href=\"#\" id=\"prevpa\" class=\"prevbtn\" style=\"margin-top: 0px;\">" +
                      "\r\n                <img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-left: -1px; margin-right: 5px;\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("css\\images\\back_enabled.png\"/>&nbsp;");
            __w.Write(Tr.Do("Previous"));
            __w.Write("</a>\r\n            <a href=\"#\" id=\"nextpa\" class=\"nextbtn\" style=\"float: right; margin-top: 0px; margin-right: 15px;\">\r\n                ");
            __w.Write(Tr.Do("Next"));
            __w.Write("&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin-left: 5px;\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("css\\images\\forward_enabled.png\"/></a>\r\n    </div>" +
                      "\r\n    <dl id=\"selectthclient\" style=\"height: 365px; margin: 0; overflow-x: hidden;overflow-y: auto; border-top: 1px solid #E7E7E7;\">" +
                      "\r\n    </dl>\r\n    ");
            // The add-user link is written only outside merge and transfer actions, and only for
            // users allowed to add, modify and delete users.
            if (Request["action"] != "mergewithaduser" && Request["action"] != "transferfromuser" && LS.User.Current().IsInRole(LS.Enums.Permission.AddModifyandDeleteUser))
            {
                __w.Write("\r\n    <div style=\"margin-top: 5px; width: 485px;\">\r\n        <a id=\"addclient\" href=\"");
                __w.Write(General.PathPrefix());
                __w.Write("configuration/helpdeskusers/HelpdeskUsersActions.aspx?action=addclient\" class=\"btn\" title=\"");
                __w.Write(Tr.Do("Add user"));
                __w.Write("\">\r\n            <img src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&nbsp;");
                __w.Write(Tr.Do("Add user"));
                __w.Write("</a> \r\n    </div>\r\n    ");
            }
            __w.Write("\r\n</div>\r\n");

            // Suggests CC users for ticket "tid": users who wrote notes on it, minus those already
            // on the ticket.
            if (Request["action"] == "addccclient")
            {
                // Lists each note author once, with name and email, through the GROUP BY.
                var ccclients = DB.ExecuteDataset(@"SELECT userid, htblusers.name AS uname, htblusers.email uemail
                                                    FROM htblusers 
                                                    WHERE htblusers.userid IN (SELECT userid FROM htblnotes WHERE ticketid = @p1)
                                                    GROUP BY htblusers.userid, htblusers.name, htblusers.email", DB.NewDBParameter("@p1", Request["tid"]));
                // Excludes users related to the ticket, the ticket's fromuserid, and every agent.
                // UNION takes its column name from the first select, so all three sources are read
                // as "userid" below.
                var alreadyclients = DB.ExecuteDataset(@"SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1 UNION SELECT fromuserid FROM htblticket WHERE ticketid = @p1 UNION SELECT userid FROM htblagents", DB.NewDBParameter("@p1", Request["tid"]));
                var dictclients = new Dictionary<int, DataRow>();
                foreach (DataRow row in ccclients.Rows)
                {
                    // Indexes the author rows by id so each suggestion can get its name and email.
                    // Dictionary.Add throws if a userid repeats.
                    dictclients.Add(int.Parse(row["userid"].ToString()), row);
                }
                var aaa = ccclients.AsEnumerable().Select(c => c.Field<int>("userid"));
                var bbb = alreadyclients.AsEnumerable().Select(c => c.Field<int>("userid"));
                // Except is a distinct set difference that keeps the order of the note authors.
                // For example, authors 4, 9 and 12, with 9 related and 12 an agent, leave [4]. The
                // query is lazy, so Count() and the foreach each evaluate it again.
                var notadded = aaa.Except(bbb);
                if (notadded.Count() > 0)
                {
                    __w.Write("\r\n       <div style=\"float: left; border: solid 1px #ccc; box-shadow: 1px 1px 1px #ccc; margin: 10px 10px 5px 20px;" +
                              "\r\n                                                                                                    padding: 5px; width: 425px;\">" +
                              "\r\n            <p style=\"margin-top: 0px;\">\r\n                <b>\r\n                    ");
                    __w.Write(Tr.Do("Suggested"));
                    __w.Write(":</b></p>\r\n            <ul style=\"list-style: none; width: 400px; padding-left: 10px;\" id=\"selectulclient\">\r\n                ");
                    foreach (var clientid in notadded)
                    {
                        __w.Write("\r\n                <li data-cid=\"");
                        // The same user id goes into data-cid and into the "hdu||" popup rel.
                        __w.Write(dictclients[clientid]["userid"]);
                        __w.Write("\" class=\"popup\" rel=\"hdu||");
                        __w.Write(dictclients[clientid]["userid"]);
                        __w.Write("\" style=\"width: 400px;\">\r\n                    <span style=\"margin-top: 15px;\">\r\n                        ");
                        __w.Write(HttpUtility.HtmlEncode(dictclients[clientid]["uname"]));
                        __w.Write("</span> \r\n                    <br />\r\n                    <span class=\"selectclientemail\">\r\n                        ");
                        __w.Write(HttpUtility.HtmlEncode(dictclients[clientid]["uemail"]));
                        __w.Write("</span> </li>\r\n                ");
                    }
                    __w.Write("\r\n            </ul>\r\n        </div>\r\n    ");
                }
            }
            __w.Write("\r\n<input type=\"hidden\" id=\"clientid\" name=\"clientid\" />" +
                      "\r\n<input type=\"hidden\" id=\"adclientid\" name=\"adclientid\" />" +
                      "\r\n<input type=\"hidden\" id=\"ticketid\" name=\"ticketid\" value=\"");
            // Echoes the request's ticket id, encoded, so the ticket travels with the posted form.
            __w.Write(HttpUtility.HtmlEncode(Request["tid"]));
            __w.Write("\" />\r\n");
        }
        
        /// <summary>
        /// Creates the remove-CC form, assigns it to the removeccclientfrm field, and attaches
        /// __Renderremoveccclientfrm. Unlike the picker form, it sets no inline style.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlremoveccclientfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.removeccclientfrm = @__ctrl;
            @__ctrl.ID = "removeccclientfrm";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderremoveccclientfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Lists every user linked to ticket "tid" through htblticketuserrelation. Each entry
        /// carries the user id in rel ("hdu||" prefix) and in data-id. A hidden "clients" field is
        /// written empty, and this method puts no value in it.
        /// </summary>
        private void __Renderremoveccclientfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            var ccclients = DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.email, htblusers.name, htblusers.userdomain FROM htblticketuserrelation INNER JOIN 
                                                htblusers ON htblticketuserrelation.userid = htblusers.userid WHERE htblticketuserrelation.ticketid = @p1", DB.NewDBParameter("@p1", Request["tid"]));
            __w.Write("\r\n<ul>\r\n    ");
            foreach (DataRow row in ccclients.Rows)
            {
                __w.Write("\r\n    <li class=\"popup\" rel=\"hdu||");
                __w.Write(HttpUtility.HtmlEncode(row["userid"]));
                __w.Write("\" data-id=\"");
                __w.Write(HttpUtility.HtmlEncode(row["userid"]));
                __w.Write("\"><span\r\n        style=\"margin-top: 15px;\">\r\n        ");
                __w.Write(HttpUtility.HtmlEncode(row["name"]));
                __w.Write("&nbsp;");
                // The domain appears in parentheses only when it is non-empty. It is encoded
                // inside the added span.
                __w.Write(row["userdomain"].ToString() == "" ? "" : "<span style=\"font-size: 11px;\">(" + HttpUtility.HtmlEncode(row["userdomain"]) + ")</span>");
                __w.Write("</span><br />\r\n        <span class=\"clientemail\">\r\n            ");
                __w.Write(HttpUtility.HtmlEncode(row["email"]));
                __w.Write("</span> </li>\r\n    ");
            }
            __w.Write("\r\n</ul>\r\n<input type=\"hidden\" id=\"clients\" name=\"clients\" />\r\n");
        }
        
        /// <summary>
        /// Creates the subscriber-selection form, assigns it to the frmSelectSubscriber field, and
        /// sets its ID and popup class. It attaches __RenderfrmSelectSubscriber as the delegate
        /// that writes its content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmSelectSubscriber() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmSelectSubscriber = @__ctrl;
            @__ctrl.ID = "frmSelectSubscriber";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmSelectSubscriber));
            return @__ctrl;
        }
    }
}

#pragma warning restore 1591
