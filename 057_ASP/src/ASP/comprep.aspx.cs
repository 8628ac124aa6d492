/*
 * Renders a page inside the asset.master layout by filling its two content regions. The head
 * region gets only a newline, while the detail region is drawn by a render delegate. That delegate
 * checks a permission, writes a link to a printable report, then runs reportdet.aspx inline for
 * the same asset id. FrameworkInitialize must set the master page and page options before the
 * templates are registered.
 */
using System.Web;
using System.Web.UI;

namespace ASP
{
    public partial class comprep_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
    {
        public comprep_aspx()
        {
            AppRelativeVirtualPath = "~/comprep.aspx";
        }

        protected override bool SupportAutoEvents
        {
            get
            {
                // Returning false stops handlers such as Page_Load from being wired up by their
                // names.
                return false;
            }
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "~/asset.master";
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            // These names must match the ids of the content placeholders in asset.master.
            AddContentTemplate("assethead", new CompiledTemplateBuilder(BuildHeadContent));
            AddContentTemplate("assetdetail", new CompiledTemplateBuilder(BuildDetailContent));
            Request.ValidateInput();
        }

        private void BuildHeadContent(Control container)
        {
            ((IParserAccessor)container).AddParsedSubObject(new LiteralControl("\r\n"));
        }

        private void BuildDetailContent(Control container)
        {
            // The detail region is written directly by RenderDetailContent rather than built from
            // child controls.
            container.SetRenderMethodDelegate(RenderDetailContent);
        }

        private void RenderDetailContent(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n");
            // The permission check runs before the link or the report is written.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssets);

            string pathPrefix = LS.General.PathPrefix();
            // The request value is URL-encoded once and reused in both the link and the executed
            // path, so both point at the same asset.
            string assetId = HttpUtility.UrlEncode(Request["assetid"]);

            writer.Write("\r\n<div style=\"padding:8px\"><a class=\"btn\" href=\"");
            writer.Write(pathPrefix);
            writer.Write("reportdet.aspx?AssetID=");
            writer.Write(assetId);
            writer.Write("&amp;print=1\" target=\"_blank\" ><img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/printers.png\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;View printable report </a></div>     \r\n");

            // Server.Execute writes the output of reportdet.aspx into this response here, after
            // the link.
            Server.Execute("reportdet.aspx?AssetID=" + assetId);
        }
    }
}
