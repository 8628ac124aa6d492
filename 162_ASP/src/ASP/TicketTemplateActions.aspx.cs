/*
 * Handles requests to ~/helpdesk/TicketTemplateActions.aspx with no controls of its own. It turns
 * off view state, sets up culture and registers the page and its code-behind as dependencies,
 * leaving all request handling to the base class.
 */
using System.Web;

namespace ASP
{
    public class helpdesk_tickettemplateactions_aspx : global::helpdesk_TicketTemplateActions, IHttpHandler
    {
        private static bool __initialized;
        private static object __fileDependencies;

        public helpdesk_tickettemplateactions_aspx()
        {
            AppRelativeVirtualPath = "~/helpdesk/TicketTemplateActions.aspx";
            if (!__initialized)
            {
                __fileDependencies = GetWrappedFileDependencies(new string[]
                {
                    "~/helpdesk/TicketTemplateActions.aspx",
                    "~/helpdesk/TicketTemplateActions.aspx.cs"
                });
                __initialized = true;
            }
        }

        private void __BuildControlTree(helpdesk_tickettemplateactions_aspx __ctrl)
        {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            AddWrappedFileDependencies(__fileDependencies);
            // Turns on request validation, so posted values are checked for markup when they are
            // first read rather than immediately.
            Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            return 5381;
        }

        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
