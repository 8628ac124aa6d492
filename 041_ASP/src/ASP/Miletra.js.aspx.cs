/*
 * Answers with UTF-8 JavaScript instead of HTML: building the control tree sets the content type
 * and encoding, turns off view state and event validation, then hands all rendering to one
 * delegate.
 */
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
    public partial class js_miletra_js_aspx : System.Web.UI.Page, IRequiresSessionState, IReadOnlySessionState
    {
        public js_miletra_js_aspx()
        {
            AppRelativeVirtualPath = "~/js/Miletra.js.aspx";
        }

        /// <summary>
        /// Returning false stops handlers such as Page_Load from being wired up by their names.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        private void __BuildControlTree(js_miletra_js_aspx page)
        {
            // Set content type to JavaScript
            page.ContentType = "text/javascript";
            page.ResponseEncoding = "utf-8";

            // Disable view state for JavaScript file
            page.EnableViewState = false;
            page.EnableEventValidation = false;

            InitializeCulture();
            // Output comes from __Render__control1 rather than from child controls.
            page.SetRenderMethodDelegate(new RenderMethod(__Render__control1));
        }
    }
}
