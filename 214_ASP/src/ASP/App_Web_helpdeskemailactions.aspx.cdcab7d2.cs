#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///helpdeskemailactions_aspx 的类型封装程序
    ///</summary>
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : configuration_HelpdeskEmail_HelpdeskEmailActions, global::System.Web.IHttpHandler {

        /// <summary>
        /// Creates the auto-close rule form, whose whole body is one literal of static HTML, so it
        /// produces the same markup on every request. Its id attribute values are the names later
        /// markup and scripts must use. The tables "tstates" and "ttypes" start empty, and the
        /// hidden inputs "selectedactypes", "shownstates" and "showntypes" start with empty values.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlautoclosefrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
#line 246 "C:\inetpub\helpdesk2\configuration\HelpdeskEmail\helpdeskemailactions.aspx"
            // Stores the form in the page field before its properties are set, so page code
            // reaches this same instance through the field.
            this.autoclosefrm = @__ctrl;
#line default
#line hidden
            // The ID is what the form renders as its id, so it must stay "autoclosefrm" for
            // anything that looks the form up by that name.
            @__ctrl.ID = "autoclosefrm";
            @__ctrl.Method = "post";
            // A multipart encoding lets the posted fields arrive as multipart form data instead of
            // URL-encoded pairs.
            @__ctrl.Enctype = "multipart/form-data";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "min-width: 610px;");
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        <table>\r\n            <tr>\r\n                <td valign=\"top\"><label for=\"autoclosename\">Name:</la" +
                    "bel></td>\r\n                <td valign=\"top\"><input type=\"text\" id=\"autoclosename\" name=\"autoclose" +
                    "name\" style=\"width: 200px;\" class=\"required\"/></td>\r\n            </tr>\r\n        </" +
                    "table>\r\n        <table class=\"autocloseMainTbl\" cellpadding=\"2\">\r\n            <tr>\r\n  " +
                    "              <td valign=\"top\"><div style=\"width: 75px;\">Ticket states:</div></td>" +
                    "\r\n                <td valign=\"top\">\r\n                    <table class=\"autocloseTbl\"" +
                    " id=\"tstates\"></table>\r\n                </td>\r\n                <td valign=\"top\" cla" +
                    "ss=\"autoclosetypes\" style=\"display: none;\"><div style=\"width: 75px;\">Ticke" +
                    "t types:</div></td>\r\n                <td valign=\"top\" class=\"autoclosetypes\" style=\"dis" +
                    "play: none;\"><table class=\"autocloseTbl\" id=\"ttypes\"></table></td>\r\n            </t" +
                    "r>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n                <td><a class=\"btn\"" +
                    " id=\"selectallstates\" style=\"margin-left: 10px;\" rel=\"1\">Select all available st" +
                    "ates</a></td>\r\n                <td class=\"autoclosetypes\" style=\"display: none;\">&nbsp;<" +
                    "/td>\r\n                <td class=\"autoclosetypes\" style=\"display: none;\"><a class=" +
                    "\"btn\" id=\"selectalltypes\" style=\"margin-left: 10px;\" rel=\"1\">Select all available types</a><" +
                    "/td>\r\n            </tr>\r\n        </table>\r\n        <table cellpadding=\"2\">\r\n            <tr>\r\n " +
                    "               <td valign=\"top\"><label for=\"time1a\" style=\"white-space: nowrap;\">Ti" +
                    "me until first follow-up:</label></td>\r\n                <td><input type=\"text\" class=\"num" +
                    "ber\" id=\"time1a\" name=\"time1a\" style=\"width: 50px;\" value=\"14\"/>&nbsp;<select id=\"ti" +
                    "me1b\" name=\"time1b\" style=\"width: 60px; margin-left: 5px;\"><option value=\"0\">hour" +
                    "s</option><option value=\"1\" selected=\"selected\">days</option></select></td>\r\n           " +
                    " </tr>\r\n            <tr>\r\n                <td valign=\"top\">&nbsp;</td>\r\n                " +
                    "<td><label><input type=\"checkbox\" id=\"mail1\" name=\"mail1\" style=\"margin-top: 1px;\"/" +
                    ">&nbsp;Send mail</label></td>\r\n            </tr>\r\n            <tr>\r\n                <td" +
                    " valign=\"top\"><label for=\"message1\">First message:</label></td>\r\n                <td>" +
                    "\r\n                    <textarea id=\"message1\" name=\"message1\" rows=\"7\" cols=\"50\" style" +
                    "=\"display: none;\"></textarea>\r\n                    <span id=\"m1placeholder\">None</spa" +
                    "n>\r\n                </td>\r\n            </tr>\r\n            <tr><td>&nbsp;</td><td>Add t" +
                    "ag:&nbsp;<a href=\"\" class=\"closependingtag\" title=\"Time until close pending\">[closepen" +
                    "dingtime]</a>&nbsp;<a href=\"\" class=\"closependingtag\" title=\"Time until closed\">[clos" +
                    "etime]</a></td></tr>\r\n            <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            " +
                    "<tr>\r\n                <td valign=\"top\"><label for=\"time2a\" style=\"white-space: nowrap;\">" +
                    "Time until close pending:</label></td>\r\n                <td><input type=\"text\" class=\"" +
                    "number\" id=\"time2a\" name=\"time2a\" style=\"width: 50px;\" value=\"7\"/>&nbsp;<select id=\"" +
                    "time2b\" name=\"time2b\" style=\"width: 60px; margin-left: 5px;\"><option value=\"0\">ho" +
                    "urs</option><option value=\"1\" selected=\"selected\">days</option></select>&nbsp;after fi" +
                    "rst follow-up</td>\r\n            </tr>\r\n            <tr>\r\n                <td valign=" +
                    "\"top\">&nbsp;</td>\r\n                <td><label><input type=\"checkbox\" id=\"mail2\" name=\"m" +
                    "ail2\" style=\"margin-top: 1px;\"/>&nbsp;Send mail</label></td>\r\n            </tr>\r\n       " +
                    "     <tr>\r\n                <td valign=\"top\"><label for=\"message2\" name=\"message2\">Sec" +
                    "ond message:</label></td>\r\n                <td>\r\n                    <textarea id=" +
                    "\"message2\" name=\"message2\" rows=\"7\" cols=\"50\" style=\"display: none;\"></textarea>\r\n  " +
                    "                  <span id=\"m2placeholder\">None</span>\r\n                </td>\r\n     " +
                    "       </tr>\r\n            <tr><td>&nbsp;</td><td>Add tag:&nbsp;<a href=\"\" class=\"closepen" +
                    "dingtag\" title=\"Time until close pending\">[closependingtime]</a>&nbsp;<a href=\"\" class=" +
                    "\"closependingtag\" title=\"Time until closed\">[closetime]</a></td></tr>\r\n            <tr>" +
                    "<td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr>\r\n                <td valign=\"top\"" +
                    "><label for=\"time3a\">Time until closed:</label></td>\r\n                <td><input type=" +
                    "\"text\" class=\"number\" id=\"time3a\" name=\"time3a\" style=\"width: 50px;\" value=\"1\"/>&nb" +
                    "sp;<select id=\"time3b\" name=\"time3b\" style=\"width: 60px; margin-left:5px;\"><option v" +
                    "alue=\"0\">hours</option><option value=\"1\" selected=\"selected\">days</option></select>&n" +
                    "bsp;after close pending</td>\r\n            </tr>\r\n        </table>\r\n        <input ty" +
                    "pe=\"hidden\" id=\"selectedactypes\" name=\"selectedactypes\" value=\"\"/>\r\n        <input t" +
                    "ype=\"hidden\" id=\"shownstates\" name=\"shownstates\" value=\"\"/>\r\n        <input type=\"hi" +
                    "dden\" id=\"showntypes\" name=\"showntypes\" value=\"\"/>\r\n    "));
            // In each delay selector, option value 0 means hours and 1 means days, and days is
            // preselected. The defaults are 14 days to the first follow-up, then 7 days to close
            // pending and 1 day to closed. The later two labels say each delay counts from the
            // previous step, so with the defaults the closed step falls 14 + 7 + 1 = 22 days after
            // the point the first delay is counted from.
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the form that shows an existing rule's types and states. It has no parsed
        /// children; its content comes from a render delegate, so the database reads run when the
        /// form renders, not when the tree is built.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlautoclosetypesfrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
#line 494 "C:\inetpub\helpdesk2\configuration\HelpdeskEmail\helpdeskemailactions.aspx"
            // Keeps the instance reachable through the page field, as with the first form.
            this.autoclosetypesfrm = @__ctrl;
#line default
#line hidden
            @__ctrl.ID = "autoclosetypesfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // Once this delegate is set, rendering the form's body calls __Renderautoclosetypesfrm
            // with the writer instead of rendering child controls.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Renderautoclosetypesfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the form's body in four steps: read the rule's linked types and states, write the
        /// state and type table layout, join the ids into comma-separated strings, and write those
        /// strings into hidden inputs. This order matters because the hidden values depend on both
        /// query results.
        /// </summary>
        private void @__Renderautoclosetypesfrm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            
#line 1 "C:\inetpub\helpdesk2\configuration\HelpdeskEmail\helpdeskemailactions.aspx"
 
            // Joins ticket types to the rule's link table and keeps only the rows whose
            // autocloseid matches the "id" value read from the request. The value is passed as the
            // parameter @p1 rather than pasted into the SQL text. The icon and typename columns
            // are selected, but only tickettypeid is used below.
            System.Data.DataTable dataTable2 = LS.DB.ExecuteDataset("SELECT htbltickettypes.tickettypeid, htbltickettypes.typename,\r\n                 " +
                            "                               htbltickettypes.icon FROM htbltickettypes INNER JOIN" +
                            " htblautomaticclosetickettypes ON \r\n                                          " +
                            "      htbltickettypes.tickettypeid = htblautomaticclosetickettypes.tickettypei" +
                            "d\r\n                                                WHERE htblautomaticclosetick" +
                            "ettypes.autocloseid=@p1", new System.Data.IDbDataParameter[] { LS.DB.NewDBParameter("@p1", this.Request["id"]) }) ;
            // Reads only the state ids linked to the same rule, with the same "id" value bound as
            // @p1.
            System.Data.DataTable dataTable3 = LS.DB.ExecuteDataset("SELECT ticketstateid FROM htblautomaticcloseticketstates WHERE autocloseid" +
                            " = @p1", new System.Data.IDbDataParameter[] { LS.DB.NewDBParameter("@p1", this.Request["id"]) }) ;
            
#line default
#line hidden
            // Unlike the first form, the type column cells here have no display:none, so the
            // ticket types header, the empty type table and its select-all button are visible. The
            // select-all links carry rel="1", as in the first form.
            __w.Write("\r\n        <table class=\"autocloseMainTbl\" cellpadding=\"2\">\r\n            <tr>\r\n    " +
                    "            <td valign=\"top\"><div style=\"width: 75px;\">Ticket states:</div></td>" +
                    "\r\n                <td valign=\"top\">\r\n                    <table class=\"autocloseTbl\"" +
                    " id=\"tstates\"></table>\r\n                </td>\r\n                <td valign=\"top\"" +
                    "><div style=\"width: 75px;\">Ticket types:</div></td>\r\n            " +
                    "    <td valign=\"top\"><table class=\"autocloseTbl\" id=\"ttypes\"><" +
                    "/table></td>\r\n            </tr>\r\n            <tr>\r\n                <td>&nbsp;</td>\r\n " +
                    "               <td><a class=\"btn\" id=\"selectallstates\" style=\"margin-left: 10px;\" rel=" +
                    "\"1\">Select all available states</a></td>\r\n                <td" +
                    ">&nbsp;</td>\r\n                <td><a class=\"btn\" id=\"selectallty" +
                    "pes\" style=\"margin-left: 10px;\" rel=\"1\">Select all available types</a></td>\r\n         " +
                    "   </tr>\r\n        </table>\r\n        ");
            
#line 26 "C:\inetpub\helpdesk2\configuration\HelpdeskEmail\helpdeskemailactions.aspx"
 
            // Builds a comma-separated list of type ids and skips any row whose id converts to an
            // empty string, which is what DBNull.ToString returns. For example, rows with ids 3,
            // DBNull and 7 give "3,7". With no rows the result stays "".
            string shownTypes = "" ;
            foreach (System.Data.DataRow ticketType in dataTable2.Rows)
            {
                if (ticketType["tickettypeid"].ToString() != "")
                {
                    // A comma goes in only once the string already holds an id, so the list never
                    // starts or ends with a separator.
                    if (shownTypes != "") shownTypes += "," ;
                    // Appending the object calls its ToString, so the id is written in its default
                    // text form.
                    shownTypes += ticketType["tickettypeid"] ;
                }
            }
            // Builds the state id list the same way: empty ids are skipped, and a rule with no
            // linked states gives "".
            string shownStates = "" ;
            foreach (System.Data.DataRow ticketState in dataTable3.Rows)
            {
                if (ticketState["ticketstateid"].ToString() != "")
                {
                    if (shownStates != "") shownStates += "," ;
                    shownStates += ticketState["ticketstateid"] ;
                }
            }
            
#line default
#line hidden
            // The id strings go into the value attributes of "showntypes" and "shownstates". The
            // empty "selectedactypes" input follows them.
            __w.Write("\r\n        <input type=\"hidden\" id=\"showntypes\" name=\"showntypes\" value=\"");
            
#line 40 "C:\inetpub\helpdesk2\configuration\HelpdeskEmail\helpdeskemailactions.aspx"
__w.Write(shownTypes);

#line default
#line hidden
            __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"shownstates\" name=\"shownstates\" value" +
                    "=\"");
            
#line 41 "C:\inetpub\helpdesk2\configuration\HelpdeskEmail\helpdeskemailactions.aspx"
__w.Write(shownStates);

#line default
#line hidden
            __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"selectedactypes\" name=\"selectedactype" +
                    "s\" value=\"\"/>\r\n    ");
            
#line 43 "C:\inetpub\helpdesk2\configuration\HelpdeskEmail\helpdeskemailactions.aspx"
 
        }
        
        #line default
        #line hidden
        /// <summary>
        /// Sets the page options first, then attaches every form as a child of the page, then sets
        /// the page's render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_helpdeskemail_helpdeskemailactions_aspx @__ctrl) {
            // Sets UTF-8 as the encoding of the page's response.
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, no control state is written into the page, so values are not
            // kept across posts unless the posted fields themselves carry them.
            @__ctrl.EnableViewState = false;
            // With event validation off, posted values are not checked against the values the page
            // rendered.
            @__ctrl.EnableEventValidation = false;
            // Runs the page's culture setup before any form builder is called, so builders run
            // with whatever culture it applies.
            this.InitializeCulture();
            // Each form goes in as a parsed child of the page, and the order of these calls is the
            // order of the page's child forms. The two auto-close forms are attached last.
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControladdemailaccountfrm();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            configuration_helpdeskemail_helpdeskemailactions_aspx @__ctrl2 = @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl3 = this.@__BuildControlForm2();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl2)).AddParsedSubObject(@__ctrl3);
            configuration_helpdeskemail_helpdeskemailactions_aspx @__ctrl4 = @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl5 = this.@__BuildControladdtemplatefrm();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl4)).AddParsedSubObject(@__ctrl5);
            configuration_helpdeskemail_helpdeskemailactions_aspx @__ctrl6 = @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl7 = this.@__BuildControlfrmchangetemplatetext();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl6)).AddParsedSubObject(@__ctrl7);
            configuration_helpdeskemail_helpdeskemailactions_aspx @__ctrl8 = @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl9 = this.@__BuildControlfrmchangetemptt();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl8)).AddParsedSubObject(@__ctrl9);
            configuration_helpdeskemail_helpdeskemailactions_aspx @__ctrl10 = @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl11 = this.@__BuildControlfrmAddRule();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl10)).AddParsedSubObject(@__ctrl11);
            configuration_helpdeskemail_helpdeskemailactions_aspx @__ctrl12 = @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl13 = this.@__BuildControleditrulefrm();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl12)).AddParsedSubObject(@__ctrl13);
            configuration_helpdeskemail_helpdeskemailactions_aspx @__ctrl14 = @__ctrl;
            // The auto-close rule form is built here, so its page field is set before the page
            // renders.
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl15 = this.@__BuildControlautoclosefrm();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl14)).AddParsedSubObject(@__ctrl15);
            configuration_helpdeskemail_helpdeskemailactions_aspx @__ctrl16 = @__ctrl;
            // The types form is attached without being rendered; its queries run only when the
            // page renders it.
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl17 = this.@__BuildControlautoclosetypesfrm();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl16)).AddParsedSubObject(@__ctrl17);
            // Sets the delegate that renders the page's own content. It receives the page as its
            // container, along with the nine forms attached above.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
    }
}

#pragma warning restore 1591
