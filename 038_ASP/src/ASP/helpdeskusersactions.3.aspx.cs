/*
 * Renders the popup forms of a helpdesk agent and team settings page: one picks a team's ticket
 * types, one picks an agent to copy configuration from, one picks an agent whose data is
 * transferred, and one edits client data. Each builder creates an HtmlForm, stores it in a page
 * field and attaches a render delegate, so the form's inner HTML comes from the matching render
 * method. The render methods query the database through LS.DB, using Request["id"] as a bound
 * parameter, and write the markup straight to the writer. That request id is matched against a
 * team id in the ticket-type query but against a user id in the agent queries.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

namespace ASP
{
    public partial class configuration_helpdeskusers_helpdeskusersactions_aspx : global::configuration_HelpdeskUsers_HelpdeskUsersActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// Builds the ticket-type form and points its field at it, so page code can reach the same
        /// instance that is rendered.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetypes()
        {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }

            this.frmchangetypes = @__ctrl;
            @__ctrl.ID = "frmchangetypes";
            @__ctrl.Method = "post";
            // Multipart encoding is set on every form here, even though the fields shown are plain
            // inputs.
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // The delegate replaces the form's child rendering, so everything inside the tag comes
            // from __Renderfrmchangetypes and not from a Controls collection.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangetypes));
            return @__ctrl;
        }

        /// <summary>
        /// Writes one checkbox row per ticket type, pre-checked when the type already belongs to
        /// the team named by Request["id"].
        /// </summary>
        private void __Renderfrmchangetypes(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write(" \r\n        ");
            
            // The union returns types linked to no team with checked 0, plus types linked to team
            // @p1 with checked 1. A type linked only to other teams matches neither branch and is
            // not listed. UNION also drops duplicate rows, and the outer ORDER BY sorts the merged
            // set by name.
            DataTable availablettypes = LS.DB.ExecuteDataset(@"SELECT tickettypeid, typename, icon, checked FROM 
                                                (SELECT tickettypeid, typename, icon, 0 AS checked
                                                FROM htbltickettypes WHERE (tickettypeid NOT IN (SELECT tickettypeid FROM htbltickettypeteams))
                                                UNION
                                                SELECT htbltickettypes_1.tickettypeid, htbltickettypes_1.typename, htbltickettypes_1.icon, 1 AS checked
                                                FROM htbltickettypes AS htbltickettypes_1 INNER JOIN
                                                htbltickettypeteams AS htbltickettypeteams_1 ON htbltickettypes_1.tickettypeid = htbltickettypeteams_1.tickettypeid
                                                WHERE     (htbltickettypeteams_1.teamid = @p1)) AS P
                                            ORDER BY typename", LS.DB.NewDBParameter("@p1", Request["id"]));

            
            // The table scrolls once its content passes 250px, and its negative top margin lifts
            // it up beside the "Select ticket types" text.
            __w.Write(" \r\n        <p>Select ticket types:</p>\r\n        <table id=\"ttypes\" style=\"display: block; margin-left: 120px; max-height: 250px; overflow-y: auto; margin-top: -32px;\">\r\n            ");
            
            foreach (DataRow r in availablettypes.Rows)
            {
                
            __w.Write("\r\n                <tr>\r\n                    <td><input type=\"checkbox\" ");
            
                    // The flag is compared as text, so an integer 1 from the query gives "1" and
                    // adds the checked attribute, while 0 leaves the box unchecked.
                    if (r["checked"].ToString() == "1")
                    {
                        
            __w.Write("checked=\"checked\"");
            
                    }
                    
            // The checkbox id "type" plus the type id matches the label's for attribute below, so
            // clicking the icon or name toggles the box; data-tid carries the bare id.
            __w.Write(" id=\"type");
            __w.Write(HttpUtility.HtmlEncode(r["tickettypeid"]));
            __w.Write("\" data-tid=\"");
            __w.Write(HttpUtility.HtmlEncode(r["tickettypeid"]));
            __w.Write("\"/></td>\r\n                    <td><label for=\"type");
            __w.Write(HttpUtility.HtmlEncode(r["tickettypeid"]));
            __w.Write("\"><img alt=\"\" src=\"");
            // The icon URL is the path prefix followed by helpdesk/icons/ and the encoded file
            // name stored for the type.
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/icons/");
            __w.Write(HttpUtility.HtmlEncode(r["icon"]));
            __w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;<span>");
            __w.Write(HttpUtility.HtmlEncode(r["typename"]));
            __w.Write("</span></label></td>\r\n                </tr>  \r\n            ");
            
            }
            
            // The hidden typeids field is written with no value; nothing in this method fills it.
            __w.Write("\r\n        </table>\r\n        <input type=\"hidden\" id=\"typeids\" name=\"typeids\"/>\r\n    ");
            
        }

        /// <summary>
        /// Builds the copy-from-agent form in the same way as the ticket-type form, wiring its
        /// content to __Rendercopyfromagentfrm.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlcopyfromagentfrm()
        {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }

            this.copyfromagentfrm = @__ctrl;
            @__ctrl.ID = "copyfromagentfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendercopyfromagentfrm));
            return @__ctrl;
        }

        /// <summary>
        /// Lists every other agent so the user can choose whose configuration to copy, and echoes
        /// id and senddata back as hidden fields for the post.
        /// </summary>
        private void __Rendercopyfromagentfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n        <p style=\"margin-left: 5px;\">\r\n            Select the agent whose configuration you want to copy to ");
            // Only senddata equal to "1" gives the plural wording. For example, "1" gives "these
            // agents", while "0" or a missing value gives "this agent".
            __w.Write(HttpUtility.HtmlEncode(Request["senddata"] == null || Request["senddata"] != "1" ? "this agent" : "these agents"));
            __w.Write(".\r\n        </p>\r\n        <div id=\"agentsearch\">\r\n            <input id=\"agentsearchtxt\" type=\"text\"/>\r\n        </div>\r\n        ");
            
            // Lists agents joined to their user names, leaving out the current user id and any
            // user id of 0 or below. When id is absent, "-1" is bound, which excludes no extra row
            // because the userid > 0 filter already removes it.
            DataTable copyAgents = LS.DB.ExecuteDataset("SELECT htblagents.agentid, htblusers.name FROM htblagents INNER JOIN\r\n                                                    htblusers ON htblagents.userid = htblusers.userid \r\n                                                    WHERE htblusers.userid <> @p1 AND htblusers.userid > 0 ORDER BY name", LS.DB.NewDBParameter("@p1", Request["id"] == null ? "-1" : Request["id"].ToString()));
            
            // The list is marked required and shows 15 rows, capped at 160px high.
            __w.Write("\r\n        <select class=\"required\" name=\"agentselect\" id=\"agentselect\" size=\"15\" style=\"float: left; margin-right: 20px; max-height: 160px; margin-left: 35px; width: 230px; position: relative; margin-bottom: 5px;\">\r\n            ");
            
            foreach (DataRow r in copyAgents.Rows)
            {
                
            // The option value is the agent id, not the user id used to filter the list.
            __w.Write("\r\n                <option value=\"");
            __w.Write(HttpUtility.HtmlEncode(r["agentid"]));
            __w.Write("\">\r\n                    ");
            __w.Write(HttpUtility.HtmlEncode(r["name"]));
            __w.Write("\r\n                </option>\r\n            ");
            
            }
            
            // Round-tripping id and senddata in hidden inputs lets the posted form carry the same
            // target and singular or plural mode that this request had.
            __w.Write("\r\n        </select>\r\n        <input type=\"hidden\" id=\"id\" name=\"id\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(Request["id"]));
            __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"senddata\" name=\"senddata\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(Request["senddata"]));
            __w.Write("\" />\r\n    ");
            
        }

        /// <summary>
        /// Builds the transfer form with the same post, multipart and class settings, rendered
        /// through __Rendertransferfromagentfrm.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlForm __BuildControltransferfromagentfrm()
        {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }

            this.transferfromagentfrm = @__ctrl;
            @__ctrl.ID = "transferfromagentfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendertransferfromagentfrm));
            return @__ctrl;
        }

        /// <summary>
        /// Shows a warning that the transfer cannot be undone, then the same agent picker as the
        /// copy form, with a taller 225px list.
        /// </summary>
        private void __Rendertransferfromagentfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n        <p style=\"margin-left: 5px;\">Select the agent whose data you want to transfer to this agent.</p>\r\n        <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 5px;\">\r\n            <tr>\r\n                <td valign=\"top\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                <td valign=\"top\"><p style=\"width: 360px; margin: 0px 0px 0px 5px;\">This action will transfer dispatching rules, assign exclusion, default agent, tickets, notes, subscriptions and all history created for the agent. This also includes user data. <br/> This action is irreversible!</p></td>\r\n            </tr>\r\n        </table>\r\n        \r\n        <div id=\"agentsearch\">\r\n            <input id=\"agentsearchtxt\" type=\"text\"/>\r\n        </div>\r\n        ");
            
            // Uses the same agent and user filter as the copy form, but binds Request["id"]
            // directly, with no "-1" substitute when it is absent.
            DataTable copyAgents = LS.DB.ExecuteDataset("SELECT htblagents.agentid, htblusers.name FROM htblagents INNER JOIN\r\n                                                    htblusers ON htblagents.userid = htblusers.userid  \r\n                                                    WHERE htblusers.userid <> @p1 AND htblusers.userid > 0 ORDER BY name", LS.DB.NewDBParameter("@p1", Request["id"]));

            
            __w.Write("\r\n        <select class=\"required\" name=\"agentselect\" id=\"agentselect\" size=\"15\" style=\"float: left; margin-right: 20px; max-height: 225px; margin-left: 35px; width: 230px; position: relative; margin-bottom: 5px;\">\r\n            ");
            
            foreach (DataRow r in copyAgents.Rows)
            {
                
            __w.Write("\r\n                <option value=\"");
            // The option value is the agent id of the row.
            __w.Write(r["agentid"]);
            __w.Write("\">\r\n                    ");
            __w.Write(HttpUtility.HtmlEncode(r["name"]));
            __w.Write("\r\n                </option>\r\n            ");
            
            }
            
            // Only id is posted back here; this form has no senddata field.
            __w.Write("\r\n        </select>\r\n        <input type=\"hidden\" id=\"id\" name=\"id\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(Request["id"]));
            __w.Write("\"/>\r\n    ");
            
        }

        /// <summary>
        /// Builds the client-data form with the same settings as the others and delegates its
        /// content to __Renderfrmeditclientdata.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmeditclientdata()
        {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }

            this.frmeditclientdata = @__ctrl;
            @__ctrl.ID = "frmeditclientdata";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmeditclientdata));
            return @__ctrl;
        }
    }
}
