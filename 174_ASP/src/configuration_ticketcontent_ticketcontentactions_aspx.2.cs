/*
 * Serves a Web Forms page as an HTTP handler. Initialization builds the control tree, registers
 * file dependencies and switches off request validation, and each request is passed to the base
 * page pipeline.
 */
namespace ASP {
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Web;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.Caching;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Resources;
    using Miletra.Utilities;
    using Miletra.Web;
    using Miletra.Web.Controls;
    using Miletra.Web.Api;
    using Miletra.Serialization;
    using Miletra.Globalization;
    using Miletra.Web.Security;
    using Miletra.Web.UIState;
    using Miletra.Data;
    using Miletra.Services;
    using LS.Web.UI.Page;
    using LS.TicketHistory;
    using LS.Models;
    using DevExpress.Web;
    using DevExpress.Web.Rendering;
    using DevExpress.Web.ASPxPager;
    using DevExpress.Web.ASPxTreeList;
    using DevExpress.Web.ASPxEditors;
    using DevExpress.Web.ASPxGridView;
    using DevExpress.Web.Data;
    using Miletra.Providers.Databases;
    using LS.Helpdesk;
    using LS.Helpdesk.AppStore.Replyr;
    using LS.HD.AppStore.Replyr;
    using LS.HD.AppStore.ExportTicket;
    
    
    public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first so that the control tree is built on an initialized
            // page.
            base.FrameworkInitialize();
            __BuildControlTree(this);
            base.AddWrappedFileDependencies(__fileDependencies);
            // With the page set to Disabled, child controls left at the default Inherit mode skip
            // ASP.NET request validation of posted values.
            this.ValidateRequestMode = System.Web.UI.ValidateRequestMode.Disabled;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // ASP.NET uses this fixed value to check that posted view state belongs to this page
            // type.
            return -1482177511;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // The whole page lifecycle runs in the base Page implementation.
            base.ProcessRequest(context);
        }
    }
}
