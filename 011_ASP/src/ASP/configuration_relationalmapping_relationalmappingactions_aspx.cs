/*
 * Builds two admin pages for relation types. The first class assembles a popup form with four text
 * boxes: name, reverse name, and the 10x10 and 16x16 icon file names. At render time it checks the
 * ConfigureSite permission, sends no-cache headers, and writes the form only for a first,
 * non-postback request with action=addrelationtype. The second class fills the master page's
 * HeadContent and MainContent slots with a script block and a table with one row per relation
 * type, read from the relationTypes table its base page loads in Page_Load before rendering. Both
 * classes register their markup, code-behind and master files as dependencies once, on first
 * construction, through static fields.
 */
namespace ASP
{
    using System;
    using System.Configuration;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// configuration_relationalmapping_relationalmappingactions_aspx
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_relationalmapping_relationalmappingactions_aspx : global::configuration_RelationalMapping_RelationalMappingActions, System.Web.IHttpHandler {
        
        #line hidden
        
        /// <summary>
        /// Creates the Name text box and stores it in the inherited name field so the code-behind
        /// can read it. It gets the ID "name" and the CSS class "required".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlname() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            #line 25 "..\..\configuration\RelationalMapping\RelationalMappingActions.aspx"
            this.name = @__ctrl;
            
            #line default
            #line hidden
            // The style sheet theme skin is applied first, so the attributes, ID and CssClass set
            // below take precedence over it.
            @__ctrl.ApplyStyleSheetSkin(this);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "name";
            @__ctrl.CssClass = "required";
            return @__ctrl;
        }
        
        /// <summary>
        /// Works like the name box but for the reverse name; both the field and the ID are
        /// reversename.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlreversename() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            #line 26 "..\..\configuration\RelationalMapping\RelationalMappingActions.aspx"
            this.reversename = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ApplyStyleSheetSkin(this);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "reversename";
            @__ctrl.CssClass = "required";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the 10x10 icon box; unlike the two name boxes it starts with a preset file name.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlicon10() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            #line 27 "..\..\configuration\RelationalMapping\RelationalMappingActions.aspx"
            this.icon10 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ApplyStyleSheetSkin(this);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            // The preset value goes in through the attribute collection, not the Text property, so
            // it is written as a value attribute on the input.
            @__ctrl.ID = "icon10";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("value", "network10.png");
            @__ctrl.CssClass = "required";
            return @__ctrl;
        }
        
        /// <summary>
        /// Mirrors the 10x10 box for the 16x16 icon, with network16.png as the preset value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlicon16() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            #line 28 "..\..\configuration\RelationalMapping\RelationalMappingActions.aspx"
            this.icon16 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ApplyStyleSheetSkin(this);
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "icon16";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("value", "network16.png");
            @__ctrl.CssClass = "required";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the form that holds the four labelled text boxes. Children are appended in markup
        /// order: a literal with a label, then the matching text box, four times, then a closing
        /// literal. Changing the order of these calls changes the order on screen.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlForm1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            #line 22 "..\..\configuration\RelationalMapping\RelationalMappingActions.aspx"
            this.Form1 = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ID = "Form1";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <label style=\"width:90px;\">Name: </label>\r\n        "));
            // __parser is another reference to the same form; it is reset to @__ctrl before each
            // text box, so every box lands directly in the form.
            global::System.Web.UI.HtmlControls.HtmlForm __parser = @__ctrl;
            global::System.Web.UI.WebControls.TextBox __ctrl1;
            // Calling the builder also sets the name field, so the field is filled before the form
            // is returned.
            __ctrl1 = this.__BuildControlname();
            #line 25 "..\..\configuration\RelationalMapping\RelationalMappingActions.aspx"
            ((global::System.Web.UI.IParserAccessor)(__parser)).AddParsedSubObject(__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <br class=\"clear\" />\r\n         <label style=\"width:90px;\">Reverse Name: </label>" +
                        "\r\n        "));
            __parser = @__ctrl;
            global::System.Web.UI.WebControls.TextBox __ctrl2;
            __ctrl2 = this.__BuildControlreversename();
            #line 26 "..\..\configuration\RelationalMapping\RelationalMappingActions.aspx"
            ((global::System.Web.UI.IParserAccessor)(__parser)).AddParsedSubObject(__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <br class=\"clear\" />\r\n        <label style=\"width:90px;\">Icon 10x10: </label>" +
                        "\r\n        "));
            __parser = @__ctrl;
            global::System.Web.UI.WebControls.TextBox __ctrl3;
            __ctrl3 = this.__BuildControlicon10();
            #line 27 "..\..\configuration\RelationalMapping\RelationalMappingActions.aspx"
            ((global::System.Web.UI.IParserAccessor)(__parser)).AddParsedSubObject(__ctrl3);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <br class=\"clear\"/>\r\n        <label style=\"width:90px;\">Icon 16" +
                        "x16: </label>\r\n        "));
            __parser = @__ctrl;
            global::System.Web.UI.WebControls.TextBox __ctrl4;
            __ctrl4 = this.__BuildControlicon16();
            #line 28 "..\..\configuration\RelationalMapping\RelationalMappingActions.aspx"
            ((global::System.Web.UI.IParserAccessor)(__parser)).AddParsedSubObject(__ctrl4);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            // The returned form has ID Form1 and class frmConfigPopup and is already stored in the
            // Form1 field.
            return @__ctrl;
        }

        /// <summary>
        /// Sets page-wide options, runs culture setup, adds the form as the page's only parsed
        /// child, then installs a custom render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(configuration_relationalmapping_relationalmappingactions_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;

            #line 1 "..\..\configuration\RelationalMapping\RelationalMappingActions.aspx"
            // InitializeCulture runs before any control is built.
            this.InitializeCulture();
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl1;
            // The form is the only child added here, so it sits at index 0 of the page's Controls,
            // which __Render__control1 relies on.
            __ctrl1 = this.__BuildControlForm1();
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl1);
            #line 30 "..\..\configuration\RelationalMapping\RelationalMappingActions.aspx"

            // Once a render delegate is set, the page no longer renders its children by itself;
            // the form appears only when __Render__control1 calls RenderControl on it.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Render-time body of the popup page. parameterContainer is this page, because the
        /// delegate was set on it.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {


            // The permission check runs again here at render time, after the code-behind Page_Load
            // has made the same check.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ConfigureSite);
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            // Request[...] searches the query string, form, cookies and server variables, so the
            // action may come from any of them. Only a first request with action=addrelationtype
            // gets the form; a postback, another action or no action renders an empty body. For
            // example, a GET of ?action=addrelationtype writes the form, and a postback to the
            // same URL writes nothing.
            if (Request["action"] == "addrelationtype" && !IsPostBack)
            {

                            // Controls[0] is Form1, added in __BuildControlTree.
                            parameterContainer.Controls[0].RenderControl(__w);

#line default
#line hidden
// A line break follows the form.
__w.Write("\r\n");

            }
        }
        
        /// <summary>
        /// Builds the control tree before the rest of the page life cycle uses the controls. It
        /// then attaches the cached file dependencies and turns on request validation, which checks
        /// the query string, form and cookies when they are read.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed integer, the same for every instance of this page class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1771425094;
        }
        
        /// <summary>
        /// Passes the request straight to the base page handling.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// Static, so all instances share it; it becomes true after the first constructor builds
        /// the dependency list.
        /// </summary>
        private static bool __initialized = false;
        
        /// <summary>
        /// Holds the wrapped dependency object built once; every later instance reuses it through
        /// AddWrappedFileDependencies.
        /// </summary>
        private static object __fileDependencies;
        
        #line hidden
        /// <summary>
        /// Sets the page's virtual path on every construction. The dependency list, the .aspx
        /// markup and its .cs code-behind, is built only for the first instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_relationalmapping_relationalmappingactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/RelationalMapping/RelationalMappingActions.aspx";
            if ((global::ASP.configuration_relationalmapping_relationalmappingactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/RelationalMapping/RelationalMappingActions.aspx";
                dependencies[1] = "~/configuration/RelationalMapping/RelationalMappingActions.aspx.cs";
                global::ASP.configuration_relationalmapping_relationalmappingactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_relationalmapping_relationalmappingactions_aspx.@__initialized = true;
            }
        }
    }
}
namespace ASP
{
    using System;
    using System.Configuration;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// configuration_relationalmapping_default_aspx
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_relationalmapping_default_aspx : global::configuration_RelationalMapping_Default, System.Web.IHttpHandler {
        
        #line hidden
        
        /// <summary>
        /// Fills the HeadContent slot with the title, two style rules and the page script. The
        /// script remembers the row of the last clicked cell: a click on a cell with class
        /// changeingimg stores its zero-based row index, and any other cell resets it to -1. When a
        /// table action returns, the reply text is split on "||" and its third piece becomes the
        /// image path in that row's first cell. For example, a click on the icon cell of the third
        /// row stores 2, and nth-child(3) then selects that row because nth-child counts from 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {

#line default
#line hidden
            ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <title>Relational Mapping | Configuration</title>\r\n    <style type=\"te" +
                        "xt/css\">\r\n        \r\n        #addingButtons a{\r\n            margin-left: 1" +
                        "0px;\r\n        }\r\n        \r\n        .lock {\r\n            color: grey;\r\n        }\r" +
                        "\n        \r\n    </style>\r\n\r\n    <script type=\"text/javascript\">\r\n\r\n        function S" +
                        "howLoading() {\r\n            $(\"#loadingDialog\").show();\r\n            $(\"#loadi" +
                        "ngDialog2\").show();\r\n        }\r\n        function HideLoading() {\r\n            $" +
                        "(\"#loadingDialog\").hide();\r\n            $(\"#loadingDialog2\").hide();\r\n        }" +
                        "\r\n\r\n        $(document).ready(function () {\r\n\r\n            var changeingimg =" +
                        " -1;\r\n            $(document).on(\'click\', \'#relationtypestable td\', function" +
                        " () {\r\n                if ($(this).hasClass(\'changeingimg\')) changeingimg" +
                        " = $(this).parent().index();\r\n                else changeingimg = -1;\r\n        " +
                        "    });\r\n\r\n            //set menu act\r\n            $(\"#navigationLeft a#rela" +
                        "tionalmap\").addClass(\"active\");\r\n\r\n            window.tables = MakeConfigtablesArr" +
                        "ay(\"#relationtypestable\", \"RelationalMappingActions.aspx\", \'{\"bDestroy\": true" +
                        "}\', \'\', function (data) {\r\n                var items = \'\';\r\n                try " +
                        "{ items = data.split(\'||\');} catch(ex) {}\r\n                if (changeingimg != -1)" +
                        " $(\"#relationtypestable tbody tr:nth-child(\" + (changeingimg + 1) + \") td:first-chi" +
                        "ld\").find(\'img\').attr(\'src\', \'../../images/\' + items[2]);\r\n            });\r\n  " +
                        "      });\r\n\r\n    </script>\r\n\r\n"));
        }

        /// <summary>
        /// Fills the MainContent slot by giving the container a render delegate instead of child
        /// controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {

            #line 1 "..\..\configuration\RelationalMapping\Default.aspx"
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Writes the MainContent markup directly: the config bar, an add link, the table header,
        /// one row per relation type and a trailing empty row.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n    ");

#line default
#line hidden

// Write(object) writes the bar control's string form, so the ID, title, help link and Top flag
// must be set in this initializer before it is written.
__w.Write((object)new LS.CustomControls.LsConfigBarControl() {
ID="relationtypestitle",
Title="Relation types",
OnlineHelp="https://community.miletra.com/t5/managing-assets/linking-assets-to-other-assets-or-us" +
"ers/ta-p/64304",
Top=true,
});
__w.Write("\r\n\r\n    <div class=\"content\">\r\n            <a href=\"");

#line default
#line hidden

#line 78 "..\..\configuration\RelationalMapping\Default.aspx"
// PathPrefix is put in front of each site-relative link this method writes.
__w.Write(LS.General.PathPrefix());

#line default
#line hidden
// The add link's action=addrelationtype is the query value the actions page needs before it
// renders its form; rel names the table id.
__w.Write("configuration/RelationalMapping/RelationalMappingActions.aspx?action=addrelationtype" +
                    "\" rel=\"relationtypestable\" class=\"btn AddForm\" title=\"Add Relation Type\"><img" +
                    " src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/" +
                    ">&nbsp;Add Relation Type</a>\r\n            <br /><br />\r\n            \r\n          " +
                    "  <table class=\"configtable\" id=\"relationtypestable\">\r\n                \r\n     " +
                    "           <thead>\r\n                    <tr>\r\n                        <th></t" +
                    "h>\r\n                        <th class=\"dummy\"></th>\r\n                        <th" +
                    " >Name</th>\r\n                        <th >Reverse Name</th>\r\n                 " +
                    "       <th>Icon 10x10</th>\r\n                        <th>Icon 16x16</th>\r\n       " +
                    "                 <th width=\"16\"></th>\r\n                    </tr>\r\n                </" +
                    "thead>\r\n\r\n                <tbody>\r\n                    \r\n                ");

#line default
#line hidden

#line 98 "..\..\configuration\RelationalMapping\Default.aspx"

                    // relationTypes must already be filled by the base page's Page_Load. Each
                    // DataRow must have Standard, CloudId, RelationTypeID, Name, ReverseName,
                    // RelationTypeIcon10 and RelationTypeIcon16 columns.
                    foreach (System.Data.DataRow relationType in relationTypes.Rows)
                    {
                        // A row is locked when Standard reads "1" or "True", or when CloudId is
                        // not empty. For example, Standard 0 with an empty CloudId gives an
                        // editable row, while Standard True gives a locked row whatever CloudId
                        // holds. A DBNull CloudId becomes an empty string through ToString, so it
                        // does not lock the row.
                        bool locked = (relationType["Standard"].ToString() == "1" ||
                                       relationType["Standard"].ToString() == "True" || 
                                       !string.IsNullOrEmpty(relationType["CloudId"].ToString()));

#line default
#line hidden
__w.Write("\r\n\r\n                        <tr ");

#line default
#line hidden

#line 104 "..\..\configuration\RelationalMapping\Default.aspx"
// Locked rows get the disabled class on the row and the lock class on their cells.
if(locked) { 
#line default
#line hidden
__w.Write(" class=\"disabled\"");
 } 
#line default
#line hidden
__w.Write(" id=\"");

#line default
#line hidden

#line 104 "..\..\configuration\RelationalMapping\Default.aspx"
// The row id is the HTML-encoded RelationTypeID, the same value written into the dummy
// RelationType cell below.
__w.Write(System.Web.HttpUtility.HtmlEncode(relationType["RelationTypeID"]));

#line default
#line hidden
__w.Write("\">\r\n                            \r\n                            <td ");

#line default
#line hidden

#line 106 "..\..\configuration\RelationalMapping\Default.aspx"
if(locked) { 
#line default
#line hidden
__w.Write("class=\"lock\"");
 } 
#line default
#line hidden
__w.Write("><img src=\"");

#line default
#line hidden

#line 106 "..\..\configuration\RelationalMapping\Default.aspx"
__w.Write(LS.General.PathPrefix());

#line default
#line hidden
__w.Write("images/");

#line default
#line hidden

#line 106 "..\..\configuration\RelationalMapping\Default.aspx"
// An empty RelationTypeIcon16 falls back to link16.png, so every row shows an image; an empty
// value yields images/link16.png after the path prefix.
__w.Write(System.Web.HttpUtility.HtmlEncode(String.IsNullOrEmpty(relationType["RelationTypeIcon16"].ToString()) ? "link16.png" : relationType["RelationTypeIcon16"]));

#line default
#line hidden
// The axis attributes name the column each cell belongs to.
__w.Write("\"/></td>\r\n                            <td class=\"dummy lock\" axis=\"RelationType\">");

#line default
#line hidden

#line 107 "..\..\configuration\RelationalMapping\Default.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(relationType["RelationTypeID"]));

#line default
#line hidden
__w.Write("</td>\r\n                            <td axis=\"RelationTypename\" ");

#line default
#line hidden

#line 108 "..\..\configuration\RelationalMapping\Default.aspx"
if(locked){ 
#line default
#line hidden
__w.Write("class=\"lock\"");
 } 
#line default
#line hidden
__w.Write(">");

#line default
#line hidden

#line 108 "..\..\configuration\RelationalMapping\Default.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(relationType["Name"]));

#line default
#line hidden
__w.Write("</td>\r\n                            <td axis=\"RelationTypenameReverse\" ");

#line default
#line hidden

#line 109 "..\..\configuration\RelationalMapping\Default.aspx"
if(locked){ 
#line default
#line hidden
__w.Write("class=\"lock\"");
 } 
#line default
#line hidden
__w.Write(">");

#line default
#line hidden

#line 109 "..\..\configuration\RelationalMapping\Default.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(relationType["ReverseName"]));

#line default
#line hidden
__w.Write("</td>\r\n                            <td axis=\"RelationTypeIcon10\" ");

#line default
#line hidden

#line 110 "..\..\configuration\RelationalMapping\Default.aspx"
if(locked){ 
#line default
#line hidden
__w.Write("class=\"lock\"");
 } 
#line default
#line hidden
__w.Write(">");

#line default
#line hidden

#line 110 "..\..\configuration\RelationalMapping\Default.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(relationType["RelationTypeIcon10"]));

#line default
#line hidden
__w.Write("</td>\r\n                            <td axis=\"RelationTypeIcon16\" class=\"");

#line default
#line hidden

#line 111 "..\..\configuration\RelationalMapping\Default.aspx"
// The 16x16 icon cell gets lock when the row is locked and changeingimg otherwise. The head script
// watches changeingimg to know which row's icon to refresh.
if (locked){ 
#line default
#line hidden
__w.Write("lock");
 }else { 
#line default
#line hidden
__w.Write("changeingimg");
 } 
#line default
#line hidden
__w.Write("\">");

#line default
#line hidden

#line 111 "..\..\configuration\RelationalMapping\Default.aspx"
// This cell shows the raw column value, without the link16.png fallback used for the image.
__w.Write(System.Web.HttpUtility.HtmlEncode(relationType["RelationTypeIcon16"]));

#line default
#line hidden
__w.Write("</td>\r\n                            <td style=\"text-align: center;\" class=\"lock\">\r\n " +
                    "                               ");

#line default
#line hidden

#line 113 "..\..\configuration\RelationalMapping\Default.aspx"
 // Only unlocked rows get a delete link; locked rows keep an empty action cell.
 if (!locked) { 
#line default
#line hidden
__w.Write("\r\n                                    <a href=\"");

#line default
#line hidden

#line 114 "..\..\configuration\RelationalMapping\Default.aspx"
__w.Write(LS.General.PathPrefix());

#line default
#line hidden
// The delete link carries no action query; it is marked by rel removerelationtype and class
// table-action-deletelink.
__w.Write("configuration/RelationalMapping/RelationalMappingActions.aspx\" rel=\"removerelation" +
                    "type\" class=\"table-action-deletelink\"><img src=\"../../images/delete16.png\" /></a" +
                    ">\r\n                                ");

#line default
#line hidden

#line 115 "..\..\configuration\RelationalMapping\Default.aspx"
 } 
#line default
#line hidden
__w.Write("\r\n                            </td>\r\n\r\n                        </tr>\r\n\r\n        " +
                    "           ");

#line default
#line hidden

#line 121 "..\..\configuration\RelationalMapping\Default.aspx"
                    }

#line default
#line hidden
// After the data rows comes a row with class dummy. Its cells carry the same axis names, an empty
// image, a changeingimg icon cell and a delete link, with no data and no lock classes.
__w.Write("\r\n\r\n                    <tr class=\"dummy\">\r\n                        <td><img src=\"#\" " +
                    "/></td>\r\n                        <td axis=\"RelationTypename\" ></td>\r\n         " +
                    "               <td axis=\"RelationTypenameReverse\" ></td>\r\n                     " +
                    "   <td class=\"dummy lock\" axis=\"RelationType\"></td>\r\n                        <" +
                    "td axis=\"RelationTypeIcon10\"></td>\r\n                        <td axis=\"RelationTyp" +
                    "eIcon16\" class=\"changeingimg\"></td>\r\n                        <td style=\"text-align:" +
                    " center;\"><a href=\"");

#line default
#line hidden

#line 129 "..\..\configuration\RelationalMapping\Default.aspx"
__w.Write(LS.General.PathPrefix());

#line default
#line hidden
__w.Write("configuration/RelationalMapping/RelationalMappingActions.aspx\" rel=\"removerelationtyp" +
                    "e\" class=\"table-action-deletelink\"><img src=\"../../images/delete16.png\" /></a></" +
                    "td>\r\n                    </tr>\r\n\r\n                </tbody>\r\n            </tabl" +
                    "e>\r\n  \r\n            <br />\r\n            <br class=\"clear\"/>\r\n            <div c" +
                    "lass=\"clear\" style=\"height: 20px; width: 100%;\"></div>   \r\n    </div>\r\n\r\n");

#line default
#line hidden
        }
        
        /// <summary>
        /// Sets the master page and page options, runs culture setup, then registers the two
        /// content templates.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(configuration_relationalmapping_default_aspx __ctrl) {
            __ctrl.MasterPageFile = "~/configuration/Config.master"; // the site folder is lower case (Linux file names are case-sensitive)
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;

            #line 1 "..\..\configuration\RelationalMapping\Default.aspx"
            this.InitializeCulture();
            
            #line default
            #line hidden
            // The two templates fill the master's HeadContent and MainContent placeholders; the
            // literals added after them are whitespace only.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Uses the same order as the popup page: build the tree, attach dependencies, then enable
        /// request validation.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed integer, the same for every instance of this page class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1872747896;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// Static and shared by all instances, like the popup page's flag.
        /// </summary>
        private static bool __initialized = false;
        
        private static object __fileDependencies;
        
        #line hidden
        /// <summary>
        /// The first instance registers six dependencies: this page's markup and code-behind plus
        /// the markup and code-behind of both master pages, so the page is tied to changes in any
        /// of them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_relationalmapping_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/RelationalMapping/Default.aspx";
            if ((global::ASP.configuration_relationalmapping_default_aspx.@__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/configuration/RelationalMapping/Default.aspx";
                dependencies[1] = "~/configuration/RelationalMapping/Default.aspx.cs";
                dependencies[2] = "~/configuration/Config.master";
                dependencies[3] = "~/configuration/Config.master.cs";
                dependencies[4] = "~/main.master";
                dependencies[5] = "~/main.master.cs";
                global::ASP.configuration_relationalmapping_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_relationalmapping_default_aspx.@__initialized = true;
            }
        }
    }
}
#pragma warning restore 1591
