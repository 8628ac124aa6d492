namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Miletra.FeatureToggles;
    using LS;
    using LS.CustomControls;
    
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        private void __Renderfrmchangetypes(HtmlTextWriter __w, Control parameterContainer) {
            
            __w.Write("\r\n");
            
            System.Data.DataTable teams = LS.DB.ExecuteDataset("SELECT webroleid FROM htblagentteam " + (Request["tid"] == null ? "" : "INNER JOIN htblticketteam ON htblticketteam.teamid = htblagentteam.teamid ") + "WHERE webroleid = 2 AND agentid = @agentId" + (Request["tid"] == null ? "" : " AND htblticketteam.ticketid = @ticketId"), LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId), LS.DB.NewDBParameter("@ticketId", Request["tid"] ?? "0"));
            
            System.Collections.Generic.Dictionary<int, LS.Models.Helpdesk.TicketType> ticketTypes = LS.Controllers.Helpdesk.TicketTypeController.GetClonedCachedTicketTypes();
            
            // Display name in the context language if there is a translation,
            ticketTypes = ticketTypes.OrderBy(kvp => kvp.Value.NameTranslations.ContainsKey(LS.User.Current().Lang) ? kvp.Value.NameTranslations[LS.User.Current().Lang] : kvp.Value.Name).ToDictionary(x => x.Key, x => x.Value);
            
            __w.Write("\r\n<p style=\"margin-top: -10px; margin-bottom: 5px; font-weight: bold;\">");
            __w.Write(LS.Tr.Do("Select new ticket type"));
            __w.Write(":</p>\r\n");
            
            int currentTeam = 0;
            if (Request["tid"] != null) {
                try {
                    currentTeam = int.Parse(((object)(LS.DB.ExecuteScalar("SELECT tickettypeid FROM htblticket WHERE ticketid =  @p1", LS.DB.NewDBParameter("@p1", Request["tid"])))).ToString());
                }
                catch {
                }
            }
            
            __w.Write("\r\n<dl id=\"ttype\" style=\"overflow-y: auto; max-height: ");
            __w.Write(teams.Rows.Count > 0 ? 315 : 365);
            __w.Write("px;\">\r\n    ");
            
            foreach (LS.Models.Helpdesk.TicketType ticketType in ticketTypes.Values) {
                if (ticketType.Enabled) {
                    
                    __w.Write("\r\n            <dd ");
                    if (ticketType.TicketTypeID == currentTeam) {
                        __w.Write("class=\"selectedteam\"");
                    }
                    __w.Write(" data-tid=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ticketType.TicketTypeID));
                    __w.Write("\" style=\"margin-bottom: 4px; cursor: pointer; padding: 3px;\">\r\n            <img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("helpdesk/icons/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ticketType.Icon));
                    __w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\" />&nbsp;");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(ticketType.GetNameTranslation(LS.User.Current().Lang))));
                    __w.Write("\r\n            </dd>\r\n        ");
                }
            }
            __w.Write("\r\n</dl>\r\n<br />\r\n<table style=\"margin-top: -15px;\">\r\n    <tr ");
            if ((teams.Rows.Count == 0 && LS.User.Current().IsInRole(LS.Enums.Permission.AllowChangeTicketTeam) == false)) {
                __w.Write("style=\"display: none;\"");
            }
            __w.Write(">\r\n        <td>\r\n            <label>\r\n                <input type=\"checkbox\" ");
            if ((teams.Rows.Count > 0 || LS.User.Current().IsInRole(LS.Enums.Permission.AllowChangeTicketTeam))) {
                __w.Write("checked=\"checked\" ");
            }
            __w.Write(" id=\"adjustteam\"\r\n                    name=\"adjustteam\" />");
            __w.Write(LS.Tr.Do("Adjust agent team accordingly"));
            __w.Write("</label>\r\n        </td>\r\n    </tr>\r\n    <tr ");
            if ((teams.Rows.Count == 0 && LS.User.Current().IsInRole(LS.Enums.Permission.AllowChangeTicketSLA) == false)) {
                __w.Write("style=\"display: none;\"");
            }
            __w.Write(">\r\n        <td>\r\n            <label>\r\n                <input type=\"checkbox\" ");
            if ((teams.Rows.Count > 0 || LS.User.Current().IsInRole(LS.Enums.Permission.AllowChangeTicketSLA))) {
                __w.Write("checked=\"checked\" ");
            }
            __w.Write(" id=\"recalculatesla\"\r\n                    name=\"recalculatesla\" />");
            __w.Write(LS.Tr.Do("Recalculate SLA"));
            __w.Write("</label>\r\n        </td>\r\n    </tr>\r\n    <tr ");
            if ((teams.Rows.Count == 0 && LS.User.Current().IsInRole(LS.Enums.Permission.AllowChangeTicketSLA) == false)) {
                __w.Write("style=\"display: none;\"");
            }
            __w.Write(">\r\n        <td>\r\n            <label>\r\n                <input type=\"checkbox\" ");
            if ((teams.Rows.Count > 0 | LS.User.Current().IsInRole(LS.Enums.Permission.AllowChangeTicketSLA))) {
                __w.Write("checked=\"checked\" ");
            }
            __w.Write(" id=\"nowdate\"\r\n                    name=\"nowdate\" />");
            __w.Write(LS.Tr.Do("Use now as start date"));
            __w.Write("</label>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<input type=\"hidden\" id=\"typeid\" name=\"typeid\" />\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangepriorities() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmchangepriorities = @__ctrl;
            @__ctrl.ID = "frmchangepriorities";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangepriorities));
            return @__ctrl;
        }
        
        private void __Renderfrmchangepriorities(HtmlTextWriter __w, Control parameterContainer) {
            
            __w.Write("\r\n");
            
            System.Data.DataTable teams = LS.DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE webroleid = 2 AND agentid = @agentId", LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId));
            
            __w.Write("\r\n<p style=\"margin-top: -10px; margin-bottom: 5px; font-weight: bold;\">");
            __w.Write(LS.Tr.Do("Select new ticket priority"));
            __w.Write(":</p>\r\n");
            
            int currentTeam = 0;
            if (Request["tid"] != null) {
                try {
                    currentTeam = int.Parse(((object)(LS.DB.ExecuteScalar("SELECT priority FROM htblticket WHERE ticketid = @p1", LS.DB.NewDBParameter("@p1", Request["tid"])))).ToString());
                }
                catch {
                }
            }
            
            __w.Write("\r\n<dl id=\"ttype\" style=\"overflow-y: auto; max-height: 310px;\">\r\n    ");
            
            foreach (LS.Models.Helpdesk.Priority priority in LS.Controllers.Helpdesk.PriorityController.GetClonedCachedPriorities().Values) {
                
                __w.Write("\r\n        <dd data-tid=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(priority.PriorityID));
                __w.Write("\" style=\"margin-bottom: 4px; cursor: pointer; color: ");
                __w.Write(priority.Color);
                __w.Write(";\" ");
                if (currentTeam == priority.PriorityID) {
                    __w.Write("class=\"selectedteam\"");
                }
                __w.Write(">\r\n            <span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(priority.GetNameTranslation(LS.User.Current().Lang))));
                __w.Write("</span>\r\n        </dd>\r\n    ");
            }
            __w.Write("\r\n</dl>\r\n<br />\r\n<table style=\"margin-top: -15px; ");
            if ((teams.Rows.Count == 0 && LS.User.Current().IsInRole(LS.Enums.Permission.AllowChangeTicketSLA) == false)) {
                __w.Write("display: none;");
            }
            __w.Write("\">\r\n    <tr>\r\n        <td>\r\n            <input type=\"checkbox\" ");
            if ((teams.Rows.Count > 0 || LS.User.Current().IsInRole(LS.Enums.Permission.AllowChangeTicketSLA))) {
                __w.Write(" checked=\"checked\" ");
            }
            __w.Write(" id=\"recalculatesla\"\r\n                name=\"recalculatesla\" />\r\n        </td>\r\n        <td>\r\n            <label for=\"recalculatesla\">\r\n                ");
            __w.Write(LS.Tr.Do("Recalculate SLA"));
            __w.Write("</label>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            <input type=\"checkbox\" ");
            if ((teams.Rows.Count > 0 || LS.User.Current().IsInRole(LS.Enums.Permission.AllowChangeTicketSLA))) {
                __w.Write("checked=\"checked\" ");
            }
            __w.Write(" id=\"nowdate\"\r\n                name=\"nowdate\" />\r\n        </td>\r\n        <td>\r\n            <label for=\"nowdate\">\r\n                ");
            __w.Write(LS.Tr.Do("Use now as start date"));
            __w.Write("</label>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<input type=\"hidden\" id=\"priority\" name=\"priority\" />\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmrenamefilter() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmrenamefilter = @__ctrl;
            @__ctrl.ID = "frmrenamefilter";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmrenamefilter));
            return @__ctrl;
        }
        
        private void __Renderfrmrenamefilter(HtmlTextWriter __w, Control parameterContainer) {
            
            __w.Write("\r\n<p>\r\n    ");
            __w.Write(LS.Tr.Do("This appears to be already a filter. Do you want to rename it?"));
            __w.Write("</p>\r\n");
            
            System.Data.DataTable titlequery = LS.DB.ExecuteDataset("SELECT title FROM htblcustomticketfilters WHERE filterid = @p1", LS.DB.NewDBParameter("@p1", Request["fid"]));
            
            __w.Write("\r\n<table>\r\n    <tr>\r\n        <td>\r\n            <label>\r\n                ");
            __w.Write(LS.Tr.Do("Old title"));
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(titlequery.Rows[0][0]));
            __w.Write("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td>\r\n            <label for=\"newtitle\">\r\n                ");
            __w.Write(LS.Tr.Do("New title"));
            __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <input id=\"newtitle\" name=\"newtitle\" style=\"width: 309px;\" class=\"required nospecialsigns\"/>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdassetfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.addassetfrm = @__ctrl;
            @__ctrl.ID = "addassetfrm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 440px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddassetfrm));
            return @__ctrl;
        }
        
        private void __Renderaddassetfrm(HtmlTextWriter __w, Control parameterContainer) {
            
            __w.Write("\r\n");
            
            System.Data.DataTable users = LS.User.Current().IsAgent() ? LS.DB.ExecuteDataset(@"SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon, tblAssets.Domain,
                                                    tsysAssetRelationTypes.ReverseName, tsysAssetRelationTypes.RelationTypeIcon10 AS ricon FROM tblAssetUserRelations INNER JOIN
                                                    tsysAssetRelationTypes ON tblAssetUserRelations.Type = tsysAssetRelationTypes.RelationTypeID INNER JOIN
                                                    tblAssets ON tblAssetUserRelations.AssetID = tblAssets.AssetID INNER JOIN
                                                    htblusers ON tblAssetUserRelations.Username = htblusers.username AND tblAssetUserRelations.Userdomain = htblusers.userdomain INNER JOIN
                                                    tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE htblusers.userid = @userId AND tblAssets.AssetID NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @tid)", LS.DB.NewDBParameter("@userId", Request["cid"] ?? "-1"), LS.DB.NewDBParameter("@tid", Request["tid"])) : new System.Data.DataTable();
            
            System.Data.DataTable loggedon = LS.User.Current().IsAgent() ? LS.DB.ExecuteDataset(@"SELECT DISTINCT TOP 200 tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM
                                                                            (SELECT DISTINCT tblCPlogoninfo.AssetID FROM tblCPlogoninfo
                                                                            INNER JOIN htblusers ON htblusers.userdomain = tblCPlogoninfo.Domain AND htblusers.username = tblCPlogoninfo.Username
                                                                            WHERE htblusers.userid = @userId) aaa
                                                                            INNER JOIN tblAssets ON tblAssets.AssetID = aaa.AssetID
                                                                            LEFT OUTER JOIN tsysOS ON tblAssets.OScode = tsysOS.OScode  
                                                                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType
                                                                            WHERE tblAssets.AssetID NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @tid)                                                                      
                                                                            GROUP BY tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10
                                                                            ORDER BY tblAssets.AssetName ASC", LS.DB.NewDBParameter("@userId", Request["cid"] ?? "-5"), LS.DB.NewDBParameter("@tid", Request["tid"])) : new System.Data.DataTable();
            
            // Look-up pre-selected asset - if it can be found, make sure it appears in the
            // logged-on list.
            if ((Request["aid"] != null)) {
                System.Data.DataTable aAsset = LS.DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM tblAssets 
                                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType
                                            WHERE tblAssets.AssetID = @p1 AND tblAssets.AssetID NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @tid)", LS.DB.NewDBParameter("@p1", Request["aid"]), LS.DB.NewDBParameter("@tid", Request["tid"]));
                if ((aAsset.Rows.Count > 0)) {
                    if (LS.User.Current().IsAgent()) {
                        System.Data.DataRow row = loggedon.NewRow();
                        row.ItemArray = ((object[])(((ICloneable)(aAsset.Rows[0].ItemArray)).Clone()));
                        loggedon.Rows.InsertAt(row, 0);
                        
                        // Remove any duplicates
                        loggedon = loggedon.AsEnumerable().GroupBy(r => r.Field<int>("AssetID")).Select(
                                        g => g.First()).CopyToDataTable();
                    }
                    else {
                        loggedon = aAsset;
                    }
                }
            }
            
            if ((users.Rows.Count > 0 || loggedon.Rows.Count > 0)) {
                
                __w.Write("\r\n    <div class=\"scanningblock\" style=\"width:100%; padding: 0px;\">\r\n        <div id=\"SelectServerTab\" style=\"margin-left: -9px; margin-top: 0px;width:100%\">\r\n            <div class=\"menubar\" style=\"margin-left: 6px; position: relative;\">\r\n                <div id=\"menuheader\">\r\n                    <div>\r\n                        ");
                
                // Tabs
                System.Collections.Generic.List<string> tabNames = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> tabIcons = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> tabIDs = new System.Collections.Generic.List<string>();
                
                if (users.Rows.Count > 0) {
                    tabNames.Add(LS.Tr.Do("User related assets"));
                    tabIcons.Add("assetuserrelation.png");
                    tabIDs.Add("userrelatedassets");
                }
                
                if (loggedon.Rows.Count > 0) {
                    tabNames.Add(LS.Tr.Do("User logged on assets"));
                    tabIcons.Add("status_online.png");
                    tabIDs.Add("loggedonassets");
                }
                
                tabNames.Add(LS.Tr.Do("All assets"));
                tabIcons.Add("block.png");
                tabIDs.Add("allassets");
                
                __w.Write(new LS.CustomControls.LsTabsControl() {
                        ID = "selectserverd",
                        Selected = tabNames.First(),
                        CustomStyle = "float: left;",
                        Names = tabNames,
                        Icons = tabIcons,
                        Ids = tabIDs});
                
                __w.Write("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <br />\r\n    <div id=\"allloggedonassets\" style=\"width: 440px; float: left;");
                if (loggedon.Rows.Count == 0 || users.Rows.Count > 0) {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n            <input id=\"loggedonassetfilter\" type=\"text\" style=\"width: 430px\" />\r\n        </div>\r\n        <dl id=\"selectloggedon\">\r\n            ");
                
                foreach (System.Data.DataRow row in loggedon.Rows) {
                    
                    __w.Write("\r\n                <dd ");
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.ViewAssets)) {
                        __w.Write("class=\"popup\" rel=\"");
                        __w.Write(row["AssetID"]);
                        __w.Write("\"");
                    }
                    __w.Write(" data-aid=\"");
                    __w.Write(row["AssetID"]);
                    __w.Write("\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["icon"]));
                    __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"margin-top: 15px;\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetName"]));
                    __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["Domain"]));
                    __w.Write(")</span>\r\n                </dd>\r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n    </div>\r\n    <div id=\"alluserassets\" style=\"width: 440px; float: left;");
                if (users.Rows.Count == 0) {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n        <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n            <input id=\"userassetfilter\" type=\"text\" style=\"width: 430px\" />\r\n        </div>\r\n        <dl id=\"selectuserasset\">\r\n            ");
                
                foreach (System.Data.DataRow row in users.Rows) {
                    
                    __w.Write("\r\n                <dd ");
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.ViewAssets)) {
                        __w.Write("class=\"popup\" rel=\"");
                        __w.Write(row["AssetID"]);
                        __w.Write("\"");
                    }
                    __w.Write(" data-aid=\"");
                    __w.Write(row["AssetID"]);
                    __w.Write("\">\r\n                    <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["ricon"]));
                    __w.Write("\" alt=\"\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"margin-top: 15px;\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["ReverseName"]));
                    __w.Write("</span>\r\n                    <span style=\"margin-left: 5px;\">&nbsp;</span>\r\n                    <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["icon"]));
                    __w.Write("\" alt=\"\" class=\"picbox\" width=\"10\" height=\"10\"/>&nbsp;\r\n                    <span style=\"margin-top: 15px;\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetName"]));
                    __w.Write("</span><span style=\"margin-top: 15px; color: grey;\">(");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["Domain"]));
                    __w.Write(")</span>\r\n                </dd>\r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n    </div>\r\n");
            }
            
            __w.Write("\r\n<div id=\"allpossibleassets\" style=\"width: 440px; float: left;");
            if (users.Rows.Count > 0 || loggedon.Rows.Count > 0) {
                __w.Write("display: none;");
            }
            __w.Write("\">\r\n    <div style=\"height: 45px; margin-top: 35px; margin-left: 3px;\">\r\n        <input id=\"assetfilter\" type=\"text\" style=\"width: 430px;\" /><br />\r\n        <div style=\"float: left; margin-top: 10px; width: 380px; padding-right: 5px; position: relative;\">\r\n            <a href=\"#\" id=\"prevpa\" style=\"float: left;\" class=\"prevbtn\"><img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>&nbsp;");
            __w.Write(LS.Tr.Do("Previous"));
            __w.Write("</a>\r\n            <span id=\"assetfrmtotals\" style=\"position: absolute; left: 150px; top: 0px;\"></span>\r\n            <a href=\"#\" id=\"nextpa\" style=\"float: right;\" class=\"nextbtn\">");
            __w.Write(LS.Tr.Do("Next"));
            __w.Write("&nbsp;<img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/images/forward_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/></a>\r\n        </div>\r\n    </div>\r\n    <dl id=\"selectagent\">\r\n    </dl>\r\n</div>\r\n<input type=\"hidden\" id=\"agentid\" name=\"agentid\" />\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControledittickfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.edittickfrm = @__ctrl;
            @__ctrl.ID = "edittickfrm";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 100%; white-space: nowrap");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderedittickfrm));
            return @__ctrl;
        }
    }
}
