/*
 * Serves eight read-only diagnostic pages that show helpdesk data held in cache: teams, clients,
 * email templates, agents, priorities, custom fields, reports and ticket types. Each page class
 * works the same way. Its constructor records the .aspx file as a dependency once per class, and
 * FrameworkInitialize builds the control tree, which installs a render delegate, then enables
 * request validation. The render delegate calls the permission check, parses the "id" request
 * value and fetches a cloned cache collection keyed by int. An id of 0 lists at most 50 entries,
 * as text blocks or as an HTML table; any other id prints one entry or "Item not found". No state
 * is shared between the classes; each keeps its own two static fields.
 */
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Drawing;
    using System.Web.Security;

    
    /// <summary>
    /// configuration_cache_team_aspx 的摘要描述 (~/configuration/Cache/Team.aspx)
    /// </summary>
    public class configuration_cache_team_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of this page class. It is false until the first constructor run
        /// has built the dependency list, and later instances then skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built in the constructor and attached again to each
        /// instance in FrameworkInitialize. It stays null until the first instance has been
        /// constructed.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// The virtual path is set on every instance. The dependency list, which holds only this
        /// page's own .aspx path, is wrapped on the first instance only and cached in the static
        /// field for later instances.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_cache_team_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/Cache/Team.aspx";
            if ((global::ASP.configuration_cache_team_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/configuration/Cache/Team.aspx";
                // Must be filled before FrameworkInitialize runs, because that method attaches
                // whatever this static field holds at that moment.
                global::ASP.configuration_cache_team_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_cache_team_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Exposes the request's profile as DefaultProfile. The cast throws InvalidCastException if
        /// the configured profile object is of a different type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false stops ASP.NET from wiring Page_Load-style handlers by name, so all of
        /// this page's work happens in the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Casts the running application object to global_asax. An application object of any other
        /// type makes this cast throw.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// __BuildControlTree：建立控制項樹狀結構。
        /// </summary>
        /// <remarks>
        /// 此函式的內容由 ASP.NET 剖析器進行維護。您無法進行修改。
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(@configuration_cache_team_aspx @__ctrl) {
            // No view state is kept for this page, so nothing from one request is carried into the
            // next.
            @__ctrl.EnableViewState = false;
            // Runs before the render delegate is installed and executed, so any culture it sets
            // applies to all text written afterwards.
            this.InitializeCulture();
            // Replaces normal child-control rendering with __Render__control1, which therefore
            // produces the whole response body.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes team data straight to Response, either as up to 50 encoded text blocks or as the
        /// single entry chosen by id. The HtmlTextWriter argument is never used here, so every byte
        /// comes from Response.Write.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

// Called before the id is read or any cache data is written. Seven permission flags are combined
// with bitwise OR and passed in a single call.
global::LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageTicketCategory | LS.Enums.Permission.ManageAppCompanyOptions | LS.Enums.Permission.ManageUsers | LS.Enums.Permission.ReportingSuperAdmin | LS.Enums.Permission.ManageHelpDeskEscalations | LS.Enums.Permission.ManageHelpDeskReports | LS.Enums.Permission.ManageHelpDeskSettings);

// The HttpRequest indexer searches query string, form, cookies and server variables, in that
// order. A missing id falls back to "0", which selects the listing. Text such as "abc", or a
// number outside Int32 range, makes int.Parse throw, and nothing below runs.
int id=int.Parse(Request["id"] ?? "0");
// Works on the cloned collection the controller returns, keyed by int id. The listing reads its
// Values, and the lookup uses ContainsKey and the indexer.
var teams=LS.Controllers.Helpdesk.TeamController.GetClonedCachedTeams();
// Only an exact 0 lists. Negative and positive ids both go to the single-entry lookup.
if(id==0){
// Take(50) caps the output. With 120 cached teams, only the first 50 in the collection's
// enumeration order are written. An empty cache writes nothing at all, not even a message.
foreach(var item in teams.Values.Take(50)){
// Encoding happens before Replace, so only the line breaks become tags. A value whose text is
// "A<b>\nB" is written as "A&lt;b&gt;</br>B". Swapping the two calls would escape the inserted
// tags into visible text.
Response.Write(System.Web.HttpUtility.HtmlEncode(item).Replace("\n","</br>"));
// Written after every entry, the last one included, as a divider between blocks.
Response.Write("__________________________________");
Response.Write("</br></br>");
}

}else{
// ContainsKey guards the indexer, so an id absent from the cache, such as 999 or -3, never reaches
// teams[id] and falls through to the message instead.
if(teams.ContainsKey(id)){
Response.Write(System.Web.HttpUtility.HtmlEncode(teams[id]).Replace("\n","</br>"));
// Returning here keeps the not-found message from also being written after a found entry.
return;
}

// Reached only when id is nonzero and has no entry in the cloned collection. It is written as
// plain text.
Response.Write("Item not found");
}

        }
        
        /// <summary>
        /// Builds the control tree first, which installs the render delegate, then attaches the
        /// cached dependencies, then enables validation. All three steps finish before rendering
        /// starts.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Attaches the static list prepared by the constructor, so a change to the .aspx file
            // invalidates this page.
            this.AddWrappedFileDependencies(global::ASP.configuration_cache_team_aspx.@__fileDependencies);
            // Enabled here, before the render delegate reads Request["id"]. Form, query string and
            // cookie values are checked when they are first accessed, and markup-like input there
            // raises HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant that does not depend on the request or the instance.
            // EmailTemplate returns the same value.
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Defers entirely to Page.ProcessRequest, which runs the lifecycle that calls
            // FrameworkInitialize and later the render delegate.
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Drawing;
    using System.Web.Security;

    
    /// <summary>
    /// configuration_cache_client_aspx 的摘要描述 (~/configuration/Cache/Client.aspx)
    /// </summary>
    public class configuration_cache_client_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Per-class flag. It is false until the first constructor has stored the dependency list,
        /// and true for every instance after that.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Set once by the constructor and attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets this page's virtual path on each instance. On the first instance only, it wraps the
        /// single .aspx path into the static dependency object.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_cache_client_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/Cache/Client.aspx";
            if ((global::ASP.configuration_cache_client_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/configuration/Cache/Client.aspx";
                global::ASP.configuration_cache_client_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_cache_client_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Returns the request profile cast to DefaultProfile. A profile of another type makes the
        /// cast throw.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// With automatic event wiring off, handlers named by convention are never called. The
        /// render delegate does all the work.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Returns the application object cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// __BuildControlTree：建立控制項樹狀結構。
        /// </summary>
        /// <remarks>
        /// 此函式的內容由 ASP.NET 剖析器進行維護。您無法進行修改。
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(@configuration_cache_client_aspx @__ctrl) {
            // View state is off, so nothing is persisted between requests.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // From here on, __Render__control1 produces the body in place of child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// For id 0, renders a table of up to 50 clients through the writer argument. For any other
        /// id, writes one client as encoded text through Response.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

// The permission call comes first, before any cache access or output, with the same seven ORed
// flags used on the other cache pages.
global::LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageTicketCategory | LS.Enums.Permission.ManageAppCompanyOptions | LS.Enums.Permission.ManageUsers | LS.Enums.Permission.ReportingSuperAdmin | LS.Enums.Permission.ManageHelpDeskEscalations | LS.Enums.Permission.ManageHelpDeskReports | LS.Enums.Permission.ManageHelpDeskSettings);

// A missing id becomes "0" and selects the table. A non-integer value makes int.Parse throw before
// the cache is read.
int id=int.Parse(Request["id"] ?? "0");
// Cloned cache collection keyed by int client id, used by both branches below.
var clients=LS.Controllers.Helpdesk.ClientController.GetClonedCachedClients();
if(id==0){
// The header row opens with an empty cell so the headings line up with the icon cell at the start
// of every body row.
__w.Write("\r\n    <table class=\"configtable\">\r\n        <thead>\r\n            <tr>\r\n                <th>&nbsp;</th>\r\n                ");

// Headings come from Client's static name list, and each row's cells come from its instance value
// list. The two must match in count and order for the columns to line up. For example, three names
// and three values give four columns, counting the icon cell.
foreach(string propertyName in LS.Models.Helpdesk.Client.GetToStringPropertyNames())
{

                __w.Write("\r\n                    <th>");
                // Each heading is encoded, so a name containing "<" or "&" shows as text.
                __w.Write( System.Web.HttpUtility.HtmlEncode(propertyName) );
                __w.Write("</th>\r\n                ");

}

                __w.Write("\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");

// At most 50 rows, taken in the collection's enumeration order. An empty cache leaves a table with
// headings and an empty body.
foreach(var item in clients.Values.Take(50))
{

                __w.Write("\r\n                <tr>\r\n                    <td><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                // Written without encoding in front of the image path. If PathPrefix returned
                // "/app/", the src would be "/app/images/user.png".
                __w.Write( LS.General.PathPrefix() );
                __w.Write("images/user.png\" /></td>\r\n                    ");

    foreach(string propertyValue in item.GetToStringPropertyValues())
    {

                    __w.Write("\r\n                        <td>");
                    // Encoding each value keeps a quote or angle bracket in client data from
                    // breaking the cell markup.
                    __w.Write( System.Web.HttpUtility.HtmlEncode(propertyValue) );
                    __w.Write("</td>\r\n                    ");

    }

                __w.Write("\r\n                </tr>\r\n            ");

}

                // Closes the body and the table after the last row, even when no rows were
                // written.
                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");

// Ends the listing branch so the not-found message is not written after the table.
return;
}else{
// Guards the indexer: an unknown id, such as 999, skips to the message instead of throwing
// KeyNotFoundException.
if(clients.ContainsKey(id)){
// Encode first, then turn newlines into tags. Text "X\nY" becomes "X</br>Y", while any markup in
// the value stays escaped.
Response.Write(System.Web.HttpUtility.HtmlEncode(clients[id]).Replace("\n","</br>"));
return;
}

// Written only for a nonzero id with no cached client.
Response.Write("Item not found");
}

        }
        
        /// <summary>
        /// Tree first, so the render delegate is installed; then dependencies; then validation,
        /// ahead of the Request["id"] read during rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_cache_client_aspx.@__fileDependencies);
            // The validated collections are checked on first access, so suspicious form, query or
            // cookie input makes the read of id throw HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed constant, independent of the request. Several page classes here return the
            // same value.
            return -1343367297;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the standard page lifecycle, which ends in the render delegate.
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Drawing;
    using System.Web.Security;

    
    /// <summary>
    /// configuration_cache_emailtemplate_aspx 的摘要描述 (~/configuration/Cache/EmailTemplate.aspx)
    /// </summary>
    public class configuration_cache_emailtemplate_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Per-class flag. It is set once the dependency list exists, so later constructors skip
        /// building it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Dependency object shared by all instances of this page and attached during
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Each instance gets its virtual path. Only the first instance wraps the .aspx path into
        /// the static field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_cache_emailtemplate_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/Cache/EmailTemplate.aspx";
            if ((global::ASP.configuration_cache_emailtemplate_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/configuration/Cache/EmailTemplate.aspx";
                global::ASP.configuration_cache_emailtemplate_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_cache_emailtemplate_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Request profile cast to DefaultProfile. The cast throws if the profile has another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Disables name-based event wiring. Rendering is the only active step.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Application object cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// __BuildControlTree：建立控制項樹狀結構。
        /// </summary>
        /// <remarks>
        /// 此函式的內容由 ASP.NET 剖析器進行維護。您無法進行修改。
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(@configuration_cache_emailtemplate_aspx @__ctrl) {
            @__ctrl.Title = "";
            // No view state is saved for this page.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // Hands body output to __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes email templates as encoded text blocks through Response: up to 50 when id is 0,
        /// or one chosen by id. The writer argument is not used.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

// The permission call precedes the cache read and all output.
global::LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageTicketCategory | LS.Enums.Permission.ManageAppCompanyOptions | LS.Enums.Permission.ManageUsers | LS.Enums.Permission.ReportingSuperAdmin | LS.Enums.Permission.ManageHelpDeskEscalations | LS.Enums.Permission.ManageHelpDeskReports | LS.Enums.Permission.ManageHelpDeskSettings);

// Missing id means "0", the listing. Non-numeric input makes int.Parse throw.
int id=int.Parse(Request["id"] ?? "0");
// Cloned template collection keyed by int id.
var emailTemplates=LS.Controllers.Helpdesk.EmailTemplateController.GetClonedCachedEmailTemplates();
if(id==0){
// Capped at 50 entries in enumeration order. An empty cache writes nothing.
foreach(var item in emailTemplates.Values.Take(50)){
// ToString is called explicitly and the result encoded before newlines become "</br>". A template
// text "Hi\nBye" is written as "Hi</br>Bye".
Response.Write(System.Web.HttpUtility.HtmlEncode(item.ToString()).Replace("\n","</br>"));
// The divider follows every block, the last one included.
Response.Write("__________________________________");
Response.Write("</br></br>");
}

}else{
// ContainsKey guards the indexer, so unknown ids fall through to the message instead of throwing.
if(emailTemplates.ContainsKey(id)){
Response.Write(System.Web.HttpUtility.HtmlEncode(emailTemplates[id].ToString()).Replace("\n","</br>"));
// Returning keeps the not-found text out of a successful lookup.
return;
}

// Written only for a nonzero id absent from the cache.
Response.Write("Item not found");
}

        }
        
        /// <summary>
        /// Builds the tree, attaches the dependencies, then enables validation, all before
        /// rendering reads Request["id"].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_cache_emailtemplate_aspx.@__fileDependencies);
            // Form, query string and cookie values are validated when first accessed during
            // rendering.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Same fixed constant as the Team page.
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the page lifecycle, which ends in the render delegate.
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Drawing;
    using System.Web.Security;

    
    /// <summary>
    /// configuration_cache_agent_aspx 的摘要描述 (~/configuration/Cache/Agent.aspx)
    /// </summary>
    public class configuration_cache_agent_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Per-class flag that lets only the first constructor build the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Dependency object built once and attached to every instance of this page.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the virtual path on each instance. It wraps the .aspx path into the static field on
        /// first construction only.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_cache_agent_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/Cache/Agent.aspx";
            if ((global::ASP.configuration_cache_agent_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/configuration/Cache/Agent.aspx";
                global::ASP.configuration_cache_agent_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_cache_agent_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Request profile cast to DefaultProfile. The cast throws for any other profile type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// No automatic event wiring. Output comes only from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Application object cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// __BuildControlTree：建立控制項樹狀結構。
        /// </summary>
        /// <remarks>
        /// 此函式的內容由 ASP.NET 剖析器進行維護。您無法進行修改。
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(@configuration_cache_agent_aspx @__ctrl) {
            // View state is disabled.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // Makes __Render__control1 the producer of the whole body.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// For id 0, renders a table of up to 50 agents through the writer. For any other id,
        /// writes one agent as encoded text through Response.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

// The permission call happens first, before any agent data is read or written.
global::LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageTicketCategory | LS.Enums.Permission.ManageAppCompanyOptions | LS.Enums.Permission.ManageUsers | LS.Enums.Permission.ReportingSuperAdmin | LS.Enums.Permission.ManageHelpDeskEscalations | LS.Enums.Permission.ManageHelpDeskReports | LS.Enums.Permission.ManageHelpDeskSettings);

// Absent id gives "0" and the table. Non-integer text makes int.Parse throw.
int id=int.Parse(Request["id"] ?? "0");
// Cloned agent collection keyed by int id.
var agents=LS.Controllers.Helpdesk.AgentController.GetClonedCachedAgents();
if(id==0){
// Empty first heading matches the icon cell that starts each body row.
__w.Write("\r\n    <table class=\"configtable\">\r\n        <thead>\r\n            <tr>\r\n                <th>&nbsp;</th>\r\n                ");

// Agent's static name list sets the headings. Each agent's value list must match it in count and
// order, or the cells shift under the wrong headings.
foreach(string propertyName in LS.Models.Helpdesk.Agent.GetToStringPropertyNames())
{

                __w.Write("\r\n                    <th>");
                __w.Write( System.Web.HttpUtility.HtmlEncode(propertyName) );
                __w.Write("</th>\r\n                ");

}

                __w.Write("\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");

// Only the first 50 agents in enumeration order are rendered.
foreach(var item in agents.Values.Take(50))
{

                __w.Write("\r\n                <tr>\r\n                    <td><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                // The prefix is written unencoded and followed by "images/agent.png" to form the
                // icon URL.
                __w.Write( LS.General.PathPrefix() );
                __w.Write("images/agent.png\" /></td>\r\n                    ");

    foreach(string propertyValue in item.GetToStringPropertyValues())
    {

                    __w.Write("\r\n                        <td>");
                    // Each value is encoded, so markup in agent data appears as text.
                    __w.Write( System.Web.HttpUtility.HtmlEncode(propertyValue) );
                    __w.Write("</td>\r\n                    ");

    }

                __w.Write("\r\n                </tr>\r\n            ");

}

                // Closes the table even when the cache held no agents.
                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");

// Stops after the table so the lookup branch's output never follows it.
return;
} else {
// Unknown ids skip the indexer and reach the not-found message.
if(agents.ContainsKey(id)){
// Encoded first, then newlines become "</br>", so only the line breaks turn into tags.
Response.Write(System.Web.HttpUtility.HtmlEncode(agents[id]).Replace("\n","</br>"));
return;
}

// Shown only for a nonzero id with no cached agent.
Response.Write("Item not found");
}

        }
        
        /// <summary>
        /// Tree, then dependencies, then validation. The order installs the render delegate before
        /// any output is possible.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_cache_agent_aspx.@__fileDependencies);
            // Enables request validation ahead of the Request["id"] read inside rendering.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed constant shared with several other page classes here.
            return -1343367297;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Standard lifecycle, ending in the render delegate.
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Drawing;
    using System.Web.Security;

    
    /// <summary>
    /// configuration_cache_priority_aspx 的摘要描述 (~/configuration/Cache/Priority.aspx)
    /// </summary>
    public class configuration_cache_priority_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Per-class flag marking that the dependency list has been built.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Static dependency object attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// The virtual path is set per instance. The dependency list is built on first construction
        /// only.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_cache_priority_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/Cache/Priority.aspx";
            if ((global::ASP.configuration_cache_priority_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/configuration/Cache/Priority.aspx";
                global::ASP.configuration_cache_priority_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_cache_priority_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Request profile cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Event wiring is off. All output comes from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Application object cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// __BuildControlTree：建立控制項樹狀結構。
        /// </summary>
        /// <remarks>
        /// 此函式的內容由 ASP.NET 剖析器進行維護。您無法進行修改。
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(@configuration_cache_priority_aspx @__ctrl) {
            // View state is disabled for this page.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // __Render__control1 renders the entire body.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// For id 0, renders up to 50 priorities as table rows through the writer. For any other
        /// id, writes one priority through Response.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

// Permission call first, with the same combined flags as the other cache pages.
global::LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageTicketCategory | LS.Enums.Permission.ManageAppCompanyOptions | LS.Enums.Permission.ManageUsers | LS.Enums.Permission.ReportingSuperAdmin | LS.Enums.Permission.ManageHelpDeskEscalations | LS.Enums.Permission.ManageHelpDeskReports | LS.Enums.Permission.ManageHelpDeskSettings);

// A missing id gives "0" and the table. Text that is not an integer throws in int.Parse.
int id=int.Parse(Request["id"] ?? "0");
// Cloned priority collection keyed by int id.
var priorities=LS.Controllers.Helpdesk.PriorityController.GetClonedCachedPriorities();
if(id==0){
// The leading blank heading keeps headings aligned with the icon column.
__w.Write("\r\n    <table class=\"configtable\">\r\n        <thead>\r\n            <tr>\r\n                <th>&nbsp;</th>\r\n                ");

// Priority's static names give the headings. Each instance's values fill the cells and must match
// them one for one in count and order.
foreach(string propertyName in LS.Models.Helpdesk.Priority.GetToStringPropertyNames())
{

                __w.Write("\r\n                    <th>");
                __w.Write( System.Web.HttpUtility.HtmlEncode(propertyName) );
                __w.Write("</th>\r\n                ");

}

                __w.Write("\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");

// Capped at 50 rows in enumeration order. With no priorities, the body stays empty.
foreach(var item in priorities.Values.Take(50))
{

                __w.Write("\r\n                <tr>\r\n                    <td><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                // Unencoded prefix joined to "images/user.png" for the row icon.
                __w.Write( LS.General.PathPrefix() );
                __w.Write("images/user.png\" /></td>\r\n                    ");

    foreach(string propertyValue in item.GetToStringPropertyValues())
    {

                    __w.Write("\r\n                        <td>");
                    // Values are encoded before being placed in cells.
                    __w.Write( System.Web.HttpUtility.HtmlEncode(propertyValue) );
                    __w.Write("</td>\r\n                    ");

    }

                __w.Write("\r\n                </tr>\r\n            ");

}

                // Closes the table after the last row, or right after the headings if there were
                // none.
                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");

// Ends the listing branch.
return;
}else{
// Guards the indexer, so a missing id reaches the message instead of throwing.
if(priorities.ContainsKey(id)){
// Encode, then replace newlines with "</br>": "P1\nHigh" becomes "P1</br>High".
Response.Write(System.Web.HttpUtility.HtmlEncode(priorities[id]).Replace("\n","</br>"));
return;
}

// Reached only for a nonzero id absent from the collection.
Response.Write("Item not found");
}

        }
        
        /// <summary>
        /// Installs the render delegate via the tree, attaches the dependencies, then enables
        /// validation before rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_cache_priority_aspx.@__fileDependencies);
            // Validation applies when form, query string and cookie values are first read during
            // rendering.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed constant, shared with several other page classes here.
            return -1343367297;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the page lifecycle, which invokes the render delegate.
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Drawing;
    using System.Web.Security;

    
    /// <summary>
    /// configuration_cache_customfield_aspx 的摘要描述 (~/configuration/Cache/CustomField.aspx)
    /// </summary>
    public class configuration_cache_customfield_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Per-class flag: false until the first constructor has stored the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Dependency object built once and attached to each instance.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Each instance gets its virtual path. The static dependency list is filled on first
        /// construction only.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_cache_customfield_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/Cache/CustomField.aspx";
            if ((global::ASP.configuration_cache_customfield_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/configuration/Cache/CustomField.aspx";
                global::ASP.configuration_cache_customfield_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_cache_customfield_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Request profile cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Disables name-based event wiring.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Application object cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// __BuildControlTree：建立控制項樹狀結構。
        /// </summary>
        /// <remarks>
        /// 此函式的內容由 ASP.NET 剖析器進行維護。您無法進行修改。
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(@configuration_cache_customfield_aspx @__ctrl) {
            // No view state for this page.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // __Render__control1 produces the body.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// For id 0, renders up to 50 custom fields as table rows, each with a nested table of its
        /// values. For any other id, writes one field as encoded text through Response.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

// The permission call precedes any cache access or output.
global::LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageTicketCategory | LS.Enums.Permission.ManageAppCompanyOptions | LS.Enums.Permission.ManageUsers | LS.Enums.Permission.ReportingSuperAdmin | LS.Enums.Permission.ManageHelpDeskEscalations | LS.Enums.Permission.ManageHelpDeskReports | LS.Enums.Permission.ManageHelpDeskSettings);

// Absent id gives "0" and the table. Non-numeric input throws in int.Parse.
int id=int.Parse(Request["id"] ?? "0");
// Cloned custom-field collection keyed by int id.
var customFields=LS.Controllers.Helpdesk.HDCustomFieldController.GetClonedCachedCustomFields();
if(id==0){
// Blank first heading lines up with the icon cell of each row.
__w.Write("\r\n    <table class=\"configtable\">\r\n        <thead>\r\n            <tr>\r\n                <th>&nbsp;</th>\r\n                ");

// HDCustomField's static names become headings. Each field's instance values must match them in
// count and order.
foreach(string propertyName in LS.Models.Helpdesk.HDCustomField.GetToStringPropertyNames())
{

                __w.Write("\r\n                    <th>");
                __w.Write( System.Web.HttpUtility.HtmlEncode(propertyName) );
                __w.Write("</th>\r\n                ");

}

                // Adds one heading beyond the property names for the nested-values column.
                __w.Write("\r\n                <th>Values</th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");

// Only the first 50 fields in enumeration order are rendered. The 50 cap does not apply to each
// field's own values.
foreach(var item in  customFields.Values.Take(50))
{

                __w.Write("\r\n                <tr>\r\n                    <td><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                // Unencoded prefix joined to "images/customfields.png".
                __w.Write( LS.General.PathPrefix() );
                __w.Write("images/customfields.png\" /></td>\r\n                    ");

    foreach(var propertyValue in item.GetToStringPropertyValues())
    {

                    __w.Write("\r\n                        <td>");
                    // Each field value is encoded before being written into its cell.
                    __w.Write( System.Web.HttpUtility.HtmlEncode(propertyValue) );
                    __w.Write("</td>\r\n                    ");

    }

                // This cell is written for every field, even one with no values, so each row keeps
                // one cell under the "Values" heading.
                __w.Write("\r\n                    <td>\r\n                        ");

        // The nested table is written only when the field has at least one value. Otherwise the
        // cell is left empty.
        if(item.Values.Any())
        {

                        __w.Write("\r\n                            <table>\r\n                                <thead>\r\n                                    <th>&nbsp;</th>\r\n                                    ");

            // Headings for the nested table come from CustomFieldValue's static name list, after a
            // blank heading for its icon column.
            foreach(string propName in LS.Models.Helpdesk.CustomFieldValue.GetToStringPropertyNames())
            {

                                        __w.Write("\r\n                                        <th>");
                                        __w.Write( System.Web.HttpUtility.HtmlEncode(propName) );
                                        __w.Write("</th>\r\n                                    ");

            }

                                    __w.Write("\r\n                                </thead>\r\n                                <tbody>\r\n                                    ");

            // item.Values is itself a keyed collection. Its Values are iterated in full, so a
            // field with 200 values renders 200 nested rows.
            foreach(var value in item.Values.Values)
            {

                                        __w.Write("\r\n                                        <tr>\r\n                                            <td><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                                        // Each nested row starts with the same icon as the outer
                                        // row.
                                        __w.Write( LS.General.PathPrefix() );
                                        __w.Write("images/customfields.png\" /></td>\r\n                                            ");

                foreach(var propertyValue in value.GetToStringPropertyValues())
                {

                                            __w.Write("\r\n                                                <td>");
                                            // Nested values are encoded the same way as the outer
                                            // cells.
                                            __w.Write( System.Web.HttpUtility.HtmlEncode(propertyValue) );
                                            __w.Write("</td>\r\n                                            ");

                }

                                        __w.Write("\r\n                                        </tr>\r\n                                    ");

            }

                                    // Closes the nested table inside the outer cell.
                                    __w.Write("\r\n                            </table>\r\n                        ");

        }

                        // Closes the values cell and the row, whether or not a nested table was
                        // written.
                        __w.Write("\r\n                    </td>\r\n                </tr>\r\n            ");

}

                // Closes the outer table after the last field.
                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");

// Ends the listing branch so lookup output never follows the table.
return;
}else{
// ContainsKey guards the indexer. An unknown id falls through to the message.
if(customFields.ContainsKey(id)){
// Encoded before newlines become "</br>", so only line breaks turn into tags.
Response.Write(System.Web.HttpUtility.HtmlEncode(customFields[id]).Replace("\n","</br>"));
return;
}

// Written only for a nonzero id missing from the cache.
Response.Write("Item not found");
}

        }
        
        /// <summary>
        /// Tree, dependencies, then validation, all completed before rendering starts.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_cache_customfield_aspx.@__fileDependencies);
            // Form, query string and cookie values are checked when the render delegate first
            // reads them.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed constant, independent of the request.
            return -1307842476;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the page lifecycle, which ends in the render delegate.
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Drawing;
    using System.Web.Security;

    
    /// <summary>
    /// configuration_cache_hdreport_aspx 的摘要描述 (~/configuration/Cache/HDReport.aspx)
    /// </summary>
    public class configuration_cache_hdreport_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Per-class flag: set after the first constructor builds the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared dependency object attached in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the virtual path per instance. It wraps the .aspx path into the static field once.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_cache_hdreport_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/Cache/HDReport.aspx";
            if ((global::ASP.configuration_cache_hdreport_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/configuration/Cache/HDReport.aspx";
                global::ASP.configuration_cache_hdreport_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_cache_hdreport_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Request profile cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// No name-based event wiring. Only the render delegate runs page code.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Application object cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// __BuildControlTree：建立控制項樹狀結構。
        /// </summary>
        /// <remarks>
        /// 此函式的內容由 ASP.NET 剖析器進行維護。您無法進行修改。
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(@configuration_cache_hdreport_aspx @__ctrl) {
            // View state is disabled.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // __Render__control1 writes the body.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// For id 0, renders up to 50 reports as table rows through the writer. For any other id,
        /// writes one report through Response.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

// Permission call first, before report data is touched.
global::LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageTicketCategory | LS.Enums.Permission.ManageAppCompanyOptions | LS.Enums.Permission.ManageUsers | LS.Enums.Permission.ReportingSuperAdmin | LS.Enums.Permission.ManageHelpDeskEscalations | LS.Enums.Permission.ManageHelpDeskReports | LS.Enums.Permission.ManageHelpDeskSettings);

// Missing id means "0", the table. Non-integer text throws in int.Parse.
int id=int.Parse(Request["id"] ?? "0");
// Cloned report collection keyed by int id.
var reports=LS.Controllers.Helpdesk.HDReportController.GetClonedCachedReports();
if(id==0){
// Blank first heading for the icon column.
__w.Write("\r\n    <table class=\"configtable\">\r\n        <thead>\r\n            <tr>\r\n                <th>&nbsp;</th>\r\n                ");

// HDReport's static names give the headings. Each report's values must match them in count and
// order to keep columns aligned.
foreach(string propertyName in LS.Models.Helpdesk.HDReport.GetToStringPropertyNames())
{

                __w.Write("\r\n                    <th>");
                __w.Write( System.Web.HttpUtility.HtmlEncode(propertyName) );
                __w.Write("</th>\r\n                ");

}

                __w.Write("\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");

// At most 50 reports, in enumeration order.
foreach(var item in reports.Values.Take(50))
{

                __w.Write("\r\n                <tr>\r\n                    <td><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                // Unencoded prefix joined to "images/report.png".
                __w.Write( LS.General.PathPrefix() );
                __w.Write("images/report.png\" /></td>\r\n                    ");

    foreach(var propertyValue in item.GetToStringPropertyValues())
    {

                    __w.Write("\r\n                        <td>");
                    // Each value is encoded before output.
                    __w.Write( System.Web.HttpUtility.HtmlEncode(propertyValue) );
                    __w.Write("</td>\r\n                    ");

    }

                __w.Write("\r\n                </tr>\r\n            ");

}

                // Closes the table, with or without rows.
                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");

// Ends the listing branch.
return;
}else{
// Unknown ids skip the indexer and reach the message.
if(reports.ContainsKey(id)){
// Encode first, then replace newlines with "</br>".
Response.Write(System.Web.HttpUtility.HtmlEncode(reports[id]).Replace("\n","</br>"));
return;
}

// Reached only for a nonzero id with no cached report.
Response.Write("Item not found");
}

        }
        
        /// <summary>
        /// Builds the tree, attaches the dependencies, then enables validation, in that order,
        /// before rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_cache_hdreport_aspx.@__fileDependencies);
            // Request validation applies from here on, so it covers the Request["id"] read during
            // rendering.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed constant, shared with several page classes here.
            return -1343367297;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the standard lifecycle, which reaches the render delegate.
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Drawing;
    using System.Web.Security;

    
    /// <summary>
    /// configuration_cache_tickettype_aspx 的摘要描述 (~/configuration/Cache/TicketType.aspx)
    /// </summary>
    public class configuration_cache_tickettype_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Per-class flag: false until the dependency list has been stored.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Dependency object built once and attached to every instance.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the virtual path per instance. The dependency list is built only on first
        /// construction.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_cache_tickettype_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/Cache/TicketType.aspx";
            if ((global::ASP.configuration_cache_tickettype_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/configuration/Cache/TicketType.aspx";
                global::ASP.configuration_cache_tickettype_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_cache_tickettype_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Request profile cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Event wiring is off. The render delegate does all the work.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Application object cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// __BuildControlTree：建立控制項樹狀結構。
        /// </summary>
        /// <remarks>
        /// 此函式的內容由 ASP.NET 剖析器進行維護。您無法進行修改。
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(@configuration_cache_tickettype_aspx @__ctrl) {
            // No view state is kept.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // __Render__control1 produces the body.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// For id 0, renders up to 50 ticket types as rows whose icon comes from each type's own
        /// Icon value. For any other id, writes one type through Response.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

// The permission call comes before any ticket-type data is read or written.
global::LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageTicketCategory | LS.Enums.Permission.ManageAppCompanyOptions | LS.Enums.Permission.ManageUsers | LS.Enums.Permission.ReportingSuperAdmin | LS.Enums.Permission.ManageHelpDeskEscalations | LS.Enums.Permission.ManageHelpDeskReports | LS.Enums.Permission.ManageHelpDeskSettings);

// Absent id gives "0" and the table. Non-numeric input makes int.Parse throw.
int id=int.Parse(Request["id"] ?? "0");
// Cloned ticket-type collection keyed by int id.
var ticketTypes=LS.Controllers.Helpdesk.TicketTypeController.GetClonedCachedTicketTypes();
if(id==0){
// Blank first heading aligns with the per-row icon cell.
__w.Write("\r\n    <table class=\"configtable\">\r\n        <thead>\r\n            <tr>\r\n                <th>&nbsp;</th>\r\n                ");

// TicketType's static names set the headings. Each type's values must match them in count and
// order.
foreach(string propertyName in LS.Models.Helpdesk.TicketType.GetToStringPropertyNames())
{

                __w.Write("\r\n                    <th>");
                __w.Write( System.Web.HttpUtility.HtmlEncode(propertyName) );
                __w.Write("</th>\r\n                ");

}

                __w.Write("\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");

// Capped at 50 rows in enumeration order.
foreach(var item in ticketTypes.Values.Take(50))
{

                __w.Write("\r\n                <tr>\r\n                    <td><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                __w.Write( LS.General.PathPrefix() );
                // Unlike the other tables, the icon path is built per item: with prefix "/" and
                // Icon "bug.png", src becomes "/helpdesk/icons/bug.png".
                __w.Write("helpdesk/icons/");
                // Encoding escapes quotes and angle brackets, so the Icon text stays inside the
                // src attribute.
                __w.Write( System.Web.HttpUtility.HtmlEncode(item.Icon) );
                __w.Write("\" /></td>\r\n                    ");

    foreach(string propertyValue in item.GetToStringPropertyValues())
    {

                    __w.Write("\r\n                        <td>");
                    // Each property value is encoded before being written to its cell.
                    __w.Write( System.Web.HttpUtility.HtmlEncode(propertyValue) );
                    __w.Write("</td>\r\n                    ");

    }

                __w.Write("\r\n                </tr>\r\n            ");

}

                // Closes the table after the last row.
                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");

// Ends the listing branch.
return;
}else{
// Guards the indexer, so unknown ids fall through to the message.
if(ticketTypes.ContainsKey(id)){
// Encoded first, then newlines become "</br>", so only line breaks turn into tags.
Response.Write(System.Web.HttpUtility.HtmlEncode(ticketTypes[id]).Replace("\n","</br>"));
return;
}

// Written only for a nonzero id absent from the cache.
Response.Write("Item not found");
}

        }
        
        /// <summary>
        /// Tree, then dependencies, then validation, all before the render delegate runs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_cache_tickettype_aspx.@__fileDependencies);
            // Form, query string and cookie values are validated on first access during rendering.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed constant, independent of the request.
            return 1074487369;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the page lifecycle, which ends in the render delegate.
            base.ProcessRequest(context);
        }
    }
}
