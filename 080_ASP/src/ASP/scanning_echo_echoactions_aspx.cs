#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Linq;
    
    
    /// <summary>
    /// scanning_echo_echoactions_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.PageBuildProvider", "2.0.0.0")]
    [System.Web.Compilation.FileLevelPageControlBuilderAttribute(typeof(global::Scanning_Echo_EchoActions))]
    [System.Web.UI.WebPageVirtualPathAttribute("/Scanning/Echo/EchoActions.aspx")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class scanning_echo_echoactions_aspx : global::Scanning_Echo_EchoActions, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public scanning_echo_echoactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Scanning/Echo/EchoActions.aspx";
            if ((scanning_echo_echoactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/Echo/EchoActions.aspx";
                dependencies[1] = "~/Scanning/Echo/EchoActions.aspx.cs";
                scanning_echo_echoactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                scanning_echo_echoactions_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmselectgroupurls() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmselectgroupurls = @__ctrl;
            @__ctrl.ID = "frmselectgroupurls";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderfrmselectgroupurls));
            return @__ctrl;
        }
        
        private void @__Renderfrmselectgroupurls(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        ");
            
            #line 30 "T:\esd42\Scanning\Echo\EchoActions.aspx"
            if (ViewModel.Urls.Count > 0) {
                
            
            #line default
            #line hidden
            @__w.Write("\r\n            <table id=\"addurltogrouptbl\">\r\n                ");
            
            #line 32 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                foreach (var u in ViewModel.Urls) {
                    
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td>\r\n                            <input type=\"checkbox\" data-id=\"");
            
            #line 35 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(u.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\" id=\"selecturl");
            
            #line 35 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(u.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n                        </td>\r\n                        <td>\r\n                            <label for=\"selecturl");
            
            #line 38 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(u.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\" title=\"");
            
            #line 38 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(u.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 38 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                   @__w.Write(System.Web.HttpUtility.HtmlEncode(u.ServerName));
            
            #line default
            #line hidden
            @__w.Write("</label>\r\n                        </td>\r\n                    </tr>\r\n                ");
            
            #line 41 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                }
                
            
            #line default
            #line hidden
            @__w.Write("\r\n            </table>\r\n            ");
            
            #line 44 "T:\esd42\Scanning\Echo\EchoActions.aspx"
            }
            else {
                
            
            #line default
            #line hidden
            @__w.Write(" \r\n                <span style=\"font-style: italic\">No extra scanservers available.</span>\r\n            ");
            
            #line 46 "T:\esd42\Scanning\Echo\EchoActions.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write(" \r\n        <input type=\"hidden\" id=\"selectedexistingurls\" name=\"selectedexistingurls\"/>\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmdeleteasset() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmdeleteasset = @__ctrl;
            @__ctrl.ID = "frmdeleteasset";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table>\r\n            <tr>\r\n                <td colspan=\"2\">\r\n                    This will delete " +
                        "the echo asset.\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form1 = @__ctrl;
            @__ctrl.ID = "Form1";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <label style=\"margin-right: 15px;\">Group name</label>\r\n    <input type=\"tex" +
                        "t\" name=\"echogroupname\" style=\"width: 250px;\" class=\"nospecialsigns\"/>\r\n"));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControldelgrpfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.delgrpfrm = @__ctrl;
            @__ctrl.ID = "delgrpfrm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            Are you sure you want to delete this group?\r\n            <input type=\"hi" +
                        "dden\" name=\"newgroupid\" id=\"newgroupid\" value=\"\"/>\r\n        "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControldelgrpfrm2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.delgrpfrm2 = @__ctrl;
            @__ctrl.ID = "delgrpfrm2";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderdelgrpfrm2));
            return @__ctrl;
        }
        
        private void @__Renderdelgrpfrm2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n            <p style=\"font-style: italic\">Select a replacement group for the LsAg" +
                    "ent assets in this group</p>\r\n            <table id=\"othergroupselection\">\r\n   " +
                    "             <tbody>\r\n                    ");
            
            #line 110 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                    foreach (var g in ViewModel.Groups) {
                        if (g.LsAgentGroupID != Guid.Parse(Request["groupid"])) {
                    
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr>\r\n                            <td>\r\n                " +
                    "                <input type=\"radio\" name=\"newgroupid\" id=\"newgrp");
            
            #line 113 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(g.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" value=\"");
            
            #line 113 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(g.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n                            </td>\r\n                            <td>\r\n     " +
                    "                           <label for=\"newgrp");
            
            #line 116 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(g.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 116 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(g.Name));
            
            #line default
            #line hidden
            @__w.Write("</label>\r\n                            </td>\r\n                        </tr>\r\n    " +
                    "                ");
            
            #line 119 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                        }
                    }
                    
            
            #line default
            #line hidden
            @__w.Write("\r\n                </tbody>\r\n            </table>\r\n        ");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form2 = @__ctrl;
            @__ctrl.ID = "Form2";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderForm2));
            return @__ctrl;
        }
        
        private void @__RenderForm2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n            ");
            
            #line 205 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                var groupId = Guid.Parse(Request["groupId"] ?? Guid.Empty.ToString());
                var otherGroups = ViewModel.Groups.Where(x => x.LsAgentGroupID != groupId).ToList();
            
            #line default
            #line hidden
            
            #line 207 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                if (otherGroups.Count > 0) {
            
            #line default
            #line hidden
            @__w.Write("\r\n                <select id=\"targetGroupId\" name=\"targetGroupId\" style=\"width: 20" +
                    "0px;\">\r\n                    ");
            
            #line 209 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                        foreach (var group in otherGroups) {
                            if (groupId != group.LsAgentGroupID) {
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <option value=\"");
            
            #line 211 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                            @__w.Write(group.LsAgentGroupID);
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 211 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(group.Name));
            
            #line default
            #line hidden
            @__w.Write("</option>\r\n                            ");
            
            #line 212 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                            }
                        }
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                </select>\r\n            ");
            
            #line 214 "T:\esd42\Scanning\Echo\EchoActions.aspx"
            }
            else {
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                <script>\r\n                    $(\"#dialogOK\").remove();\r\n   " +
                    "             </script>\r\n                <span>There are no other groups to mov" +
                    "e these assets to.</span>\r\n            ");
            
            #line 219 "T:\esd42\Scanning\Echo\EchoActions.aspx"
            }
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(scanning_echo_echoactions_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            
            #line 5 "T:\esd42\Scanning\Echo\EchoActions.aspx"
this.InitializeCulture();

            
            #line default
            #line hidden
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.@__BuildControlfrmselectgroupurls();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlfrmdeleteasset();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.@__BuildControlForm1();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            @__ctrl4 = this.@__BuildControldelgrpfrm();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5;
            @__ctrl5 = this.@__BuildControldelgrpfrm2();
            @__parser.AddParsedSubObject(@__ctrl5);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl6;
            @__ctrl6 = this.@__BuildControlForm2();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "T:\esd42\Scanning\Echo\EchoActions.aspx"
this.Response.CacheControl = "no-cache";

            
            #line default
            #line hidden
            
            #line 2 "T:\esd42\Scanning\Echo\EchoActions.aspx"
this.Response.AddHeader("Pragma", "no-cache");

            
            #line default
            #line hidden
            
            #line 3 "T:\esd42\Scanning\Echo\EchoActions.aspx"
this.Response.Expires = -1;

            
            #line default
            #line hidden
            
            #line 15 "T:\esd42\Scanning\Echo\EchoActions.aspx"
    if (!IsPostBack && Request["action"] == "GroupInfo") {

            
            #line default
            #line hidden
            @__w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n      " +
                    "      makeUrlsSortable();\r\n        });\r\n    </script>\r\n    <div class=\"echoG" +
                    "roupPanel\" data-groupid=\"");
            
            #line 21 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n        <div class=\"echoGroupContent\">\r\n                ");
            
            #line 23 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                if (!ViewModel.Group.Default) {
            
            #line default
            #line hidden
            @__w.Write("\r\n                <div class=\"configBlock\">\r\n                        <div class" +
                    "=\"infoBlock\">\r\n                            <table><tr><td><img src=\"");
            
            #line 25 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                              @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/lightbulb_new.png\" alt=\"info\"/></td><td d style=\"white-space: normal\">Ch" +
                    "anging the status of a group will also enable\\disable all LsAgent clients curre" +
                    "ntly in that group.</td></tr></table>\r\n                        </div>\r\n       " +
                    "         </div>\r\n                <div  class=\"configBlock\">\r\n                   " +
                    " <label for=\"enableGroup");
            
            #line 28 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">Enable group status:</label>\r\n                    <input type=\"checkbox\" clas" +
                    "s=\"enableGroup\" id=\"enableGroup");
            
            #line 29 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" data-groupid=\"");
            
            #line 29 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                         @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 29 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                        if (ViewModel.Group.Status == LS.Enums.LsAgentGroupState.Enabled) { 
            
            #line default
            #line hidden
            @__w.Write("checked=\"checked\"");
            
            #line 29 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                                                                                                                     } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                </div>\r\n                ");
            
            #line 31 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                }
            
            #line default
            #line hidden
            this.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&id=LsAgentScheduleInfoBlock&type=" + ((int)LS.Enums.InfoBlockType.InfoContainer).ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.LsAgentSchedule.InfoBlockId.ToString());
            
            #line 33 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                @__w.Write("\r\n                <div class=\"configBlock\" style=\"margin-bottom: 16px;\">\r\n       " +
                    "                 <span>Scan Schedule:</span>\r\n                        <select" +
                    " class=\"echoSchedule stylish\" name=\"echoschedule\" data-groupid=\"");
            
            #line 36 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                            <option value=\"0\">None selected...</option>\r\n  " +
                    "                          ");
            
            #line 38 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                            foreach (System.Data.DataRow row in ViewModel.Schedules.Rows) {
                
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <option value=\"");
            
            #line 40 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"]));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 40 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                         if (row["ScheduleID"] != DBNull.Value && ViewModel.Group.ScheduleID == (int)row["ScheduleID"]) { 
            
            #line default
            #line hidden
            @__w.Write("selected");
            
            #line 40 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                          } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                                ");
            
            #line 41 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleName"]));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                </option>               \r\n                " +
                    "            ");
            
            #line 43 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                            }
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                        </select>\r\n                        <a class=\"scheduleL" +
                    "ink\" href=\"");
            
            #line 45 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("deployment/deploymentSchedules.aspx\">Adjust schedules</a>\r\n                </di" +
                    "v>\n                ");
            this.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.InfoContainer).ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.LsAgentExclusive.InfoBlockId.ToString());
            
            #line 47 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                @__w.Write("\r\n                <div class=\"configBlock\" style=\"margin-bottom: 16px;\">\r\n     " +
                    "               <input type=\"checkbox\" class=\"lsAgentExclusive\" id=\"lsAgentExcl" +
                    "usive");
            
            #line 48 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" data-groupid=\"");
            
            #line 48 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 48 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                      if (ViewModel.Group.IsExclusive.GetValueOrDefault()) { 
            
            #line default
            #line hidden
            @__w.Write("checked=\"checked\"");
            
            #line 48 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                                            } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    <label for=\"lsAgentExclusive");
            
            #line 49 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">LsAgent only</label>\n                </div>\n\n                ");
            
            #line 52 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                this.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.InfoContainer).ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.LsAgentAllowPerformanceScanning.InfoBlockId.ToString());
            
            #line default
            #line hidden
            @__w.Write("\n                <div class=\"configBlock\" style=\"margin-bottom: 16px;\">\r\n         " +
                    "           <input type=\"checkbox\" class=\"lsAgentAllowPerformanceScanning\" id=\"l" +
                    "sAgentAllowPerformanceScanning");
            
            #line 53 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" data-groupid=\"");
            
            #line 53 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 53 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                            if ((ViewModel.Group.AllowPerformanceScanning.HasValue ? ViewModel.Group.AllowPerformanceScanning.Value : true)) { 
            
            #line default
            #line hidden
            @__w.Write("checked=\"checked\"");
            
            #line 53 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                                                                                                                              } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    <label for=\"lsAgentAllowPerformanceScanning");
            
            #line 54 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">Allow performance scanning</label>\n                </div>\n\n                ");
            
            #line 57 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                this.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.InfoContainer).ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.LsAgentScanserverUpdate.InfoBlockId.ToString());
            
            #line default
            #line hidden
            @__w.Write("\n                <div class=\"configBlock\">\r\n                    <input type=\"checkb" +
                    "ox\" class=\"toggleLsAgentScanserverUpdate\" id=\"toggleLsAgentScanserverUpdate");
            
            #line 58 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" data-groupid=\"");
            
            #line 58 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 58 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                 if (ViewModel.Group.ScanserverUpdate.HasValue && ViewModel.Group.ScanserverUpdate.Value) { 
            
            #line default
            #line hidden
            @__w.Write("checked=\"checked\"");
            
            #line 58 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                                                                                               } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    <label for=\"toggleLsAgentScanserverUpdate");
            
            #line 59 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">Update scanserver from direct LsAgent scans</label>\r\n                </div>" +
                    "\n                <br />\n\n                ");
            
            #line 63 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                    if (ViewModel.Scanservers.Rows.Count > 1) {
                    
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <div class=\"infoBlock\" style=\"margin-top: 10px;\">\r\n        " +
                    "                <table><tr><td><img src=\"");
            
            #line 65 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/lightbulb_new.png\" alt=\"info\"/></td><td style=\"white-space: normal\">You " +
                    "can configure which scanning servers LsAgent clients should try sending scanned d" +
                    "ata to and in which order. Drag the scanning servers up or down to change the or" +
                    "der.</td></tr></table>\r\n                    </div>\r\n                    <div>" +
                    "\r\n                        <label for=\"echogroupurl\" style=\"white-space: nowrap;" +
                    "\">\r\n                            Linked Scanservers:\r\n                        </l" +
                    "abel>\r\n                        <a href=\"#\" id=\"groupurladd\" class=\"groupActi" +
                    "on btn\">\r\n                            <img src=\"");
            
            #line 71 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plusbl.png\" width=\"12\" height=\"12\"/>&nbsp;\r\n                            <" +
                    "span>Link Scanserver</span>\r\n                        </a>\r\n                  " +
                    "      <ul id=\"groupurls\" style=\" padding: 0px; list-style: none; width: 300px; mar" +
                    "gin: 5px 0 0 0;\">\r\n                            ");
            
            #line 76 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                            foreach (LS.Models.LsAgent.LsAgentGroupUrl url in ViewModel.Group.Urls) {
                
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <li data-id=\"");
            
            #line 78 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(url.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"draggable\" style=\"padding: 2px 0;\">\r\n                                  " +
                    "  <img alt=\"drag\" src=\"");
            
            #line 79 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/drag.png\" style=\"vertical-align: middle\" width=\"12\" height=\"12\"/>\r\n    " +
                    "                                <span class=\"addgroupurl\" title=\"");
            
            #line 80 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(url.ServerName));
            
            #line default
            #line hidden
            @__w.Write("\" style=\"vertical-align: middle\">");
            
            #line 80 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(url.ServerName));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n                                    ");
            
            #line 81 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                    if (url.ServerName != ViewModel.Group.Urls[0].ServerName) { 
            
            #line default
            #line hidden
            @__w.Write("<a href=\"#\" class=\"delgroupurl\"><img alt=\"\" width=\"10\" height=\"10\" src=\"");
            
            #line 81 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                                                                                          @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete.png\" style=\"vertical-align: middle; margin-top: -1px;\"/></a>");
            
            #line 81 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                                                                                                                                                                                    } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                </li>\r\n                            ");
            
            #line 83 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                            }
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                        </ul>\r\n                        <input type=\"hidden\" id=" +
                    "\"selectedgroupurls\" name=\"selectedgroupurls\"/>\r\n                </div>\r\n    " +
                    "            ");
            
            #line 86 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                    }
                if (Miletra.FeatureToggles.FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled)
                {
            
            #line default
            #line hidden
            @__w.Write("\n                <br />\r\n                ");
            
            #line 88 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                this.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.InfoContainer).ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.LsAgentAutoUpdate.InfoBlockId.ToString());
            
            #line default
            #line hidden
            @__w.Write("\r\n                <div class=\"configBlock autoUpdateBlock\">\r\n                    <" +
                    "input type=\"checkbox\" class=\"toggleAutoUpdateInGroup\" id=\"toggleAutoUpdateInGro" +
                    "up");
            
            #line 90 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" data-groupid=\"");
            
            #line 90 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\" ");
            
            #line 90 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                   if (ViewModel.Group.AutoUpdate) { 
            
            #line default
            #line hidden
            @__w.Write("checked=\"checked\"");
            
            #line 90 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                                                                                                                                                                                                                      } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    <label for=\"toggleAutoUpdateInGroup");
            
            #line 91 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">Enable Auto-Update for Windows clients</label>\r\n                </div>\n        " +
                    "        <div class=\"configBlock versionBlock\">\r\n                    <a href=\"http" +
                    "s://www.miletra.com/changelog/\" target=\'_blank\' class=\"changeLogLink\">Change" +
                    "log</a>\r\n                </div>\r\n                <div class=\"configBlock versio" +
                    "nBlock\">\r\n                    <span>Min. Windows client version in this group: ");
            
            #line 95 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(!String.IsNullOrWhiteSpace(ViewModel.MinVersion) ? ViewModel.MinVersion : "Unknown"));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n                </div>\r\n                <div class=\"configBlock versio" +
                    "nBlock\">\r\n                    <span>\r\n                         Version provide" +
                    "d by the scan server: ");
            
            #line 99 "T:\esd42\Scanning\Echo\EchoActions.aspx"
   @__w.Write(System.Web.HttpUtility.HtmlEncode(!String.IsNullOrWhiteSpace(ViewModel.CurrentVersion) ? ViewModel.CurrentVersion : "Unknown"));
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </span>\r\n                </div>\r\n            ");
            
            #line 101 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                }
            
            #line default
            #line hidden
            @__w.Write("\r\n        </div>\r\n    </div>\r\n");
            
            #line 104 "T:\esd42\Scanning\Echo\EchoActions.aspx"
    }
    else if (!IsPostBack && Request["action"] == "GroupAssets") {

            
            #line default
            #line hidden
            @__w.Write("\r\n    <div class=\"echoGroupPanel\" data-groupid=\"");
            
            #line 106 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Group.LsAgentGroupID));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n        ");
            
            #line 107 "T:\esd42\Scanning\Echo\EchoActions.aspx"
            if (ViewModel.Group.Default) {
                this.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Enums.InfoBlockType.InfoContainer).ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.LsAgentDefaultGroup.InfoBlockId.ToString());
            }
            this.Server.Execute(LS.General.PathPrefix() + "Scanning/Echo/EchoAssets.aspx?groupid=" + ViewModel.Group.LsAgentGroupID.ToString() + "&sort=2&order=ASC");
            
            #line 111 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                @__w.Write("\r\n    </div>\r\n");
            
            #line 113 "T:\esd42\Scanning\Echo\EchoActions.aspx"
    }
    else if (!IsPostBack && Request["action"] == "AddGroupUrls") {

            
            #line default
            #line hidden
            @__w.Write("\r\n    <style type=\"text/css\">\r\n        #addurltogrouptbl label {\r\n         " +
                    "   width: 210px;\r\n            overflow: hidden;\r\n            text-overflow: e" +
                    "llipsis;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n      " +
                    "  function featureNotAllowed() {\r\n            ");
            
            #line 122 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                if (!License.HasAccessToFeatures()) {
            
            #line default
            #line hidden
            @__w.Write("\r\n            CustomAlert(\"This feature is disabled for your license type.\", \"War" +
                    "ning\", \"warning\");\r\n            ");
            
            #line 124 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                } else { 
            
            #line default
            #line hidden
            @__w.Write(" return true; ");
            
            #line 124 "T:\esd42\Scanning\Echo\EchoActions.aspx"
                            } 
            
            #line default
            #line hidden
            @__w.Write("\r\n        }\r\n\r\n        $(document).off(\'change\', \'#addurltogrouptbl input\');\r\n " +
                    "       $(document).on(\'change\', \'#addurltogrouptbl input\', function () {\r\n      " +
                    "      var selected = \'\';\r\n            $(\'#addurltogrouptbl input:checked\').ea" +
                    "ch(function () {\r\n                if (selected != \'\') selected += \',\';\r\n       " +
                    "         selected += $(this).attr(\'data-id\');\r\n                $(\'#selectedexist" +
                    "ingurls\').val(selected);\r\n            });\r\n        });\r\n    </script>\r\n    ");
            
            #line 137 "T:\esd42\Scanning\Echo\EchoActions.aspx"
     parameterContainer.Controls[0].RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
            #line 138 "T:\esd42\Scanning\Echo\EchoActions.aspx"
    }
    else if (!IsPostBack && Request["action"] == "DeleteAsset") {

            
            #line default
            #line hidden
            
            #line 139 "T:\esd42\Scanning\Echo\EchoActions.aspx"
     parameterContainer.Controls[1].RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
            #line 140 "T:\esd42\Scanning\Echo\EchoActions.aspx"
    }
    else if (!IsPostBack && Request["action"] == "AddGroup") {

            
            #line default
            #line hidden
            
            #line 142 "T:\esd42\Scanning\Echo\EchoActions.aspx"
     parameterContainer.Controls[2].RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
            #line 154 "T:\esd42\Scanning\Echo\EchoActions.aspx"
    }
    
            #line default
            #line hidden
            
            #line 156 "T:\esd42\Scanning\Echo\EchoActions.aspx"
    if (!IsPostBack && Request["action"] == "DeleteGroup") {
        if (ViewModel.GroupAssets.Count == 0) {

            
            #line default
            #line hidden
            @__w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function" +
                    " () {\r\n                $(\'#dialogOK span\').html(\'Yes\');\r\n                $(\'#" +
                    "dialogCancel span\').html(\'No\');\r\n            });\r\n        </script>\r\n        ");
            
            #line 162 "T:\esd42\Scanning\Echo\EchoActions.aspx"
 parameterContainer.Controls[3].RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n    ");
            
            #line 163 "T:\esd42\Scanning\Echo\EchoActions.aspx"
        }
        else {

            
            #line default
            #line hidden
            @__w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function" +
                    " () {\r\n                $(\'#othergroupselection tbody tr:first-child input\').p" +
                    "rop(\'checked\', true);\r\n            });\r\n        </script>\r\n        ");
            
            #line 169 "T:\esd42\Scanning\Echo\EchoActions.aspx"
 parameterContainer.Controls[4].RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n    ");
            
            #line 170 "T:\esd42\Scanning\Echo\EchoActions.aspx"
        }
    }
    else if (!IsPostBack && Request["action"] == "MoveToGroup" && License.HasAccessToFeatures()) {

            
            #line default
            #line hidden
            
            #line 172 "T:\esd42\Scanning\Echo\EchoActions.aspx"
    parameterContainer.Controls[5].RenderControl(@__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n");
            
            #line 173 "T:\esd42\Scanning\Echo\EchoActions.aspx"
    }
    
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(scanning_echo_echoactions_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -71335207;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
