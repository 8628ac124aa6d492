// The parts of helpdesk/HelpdeskActions.aspx's generated class (073 helpdesk_helpdeskactions_aspx, 11 fragments) that no
// fragment holds: its constructor, FrameworkInitialize, GetTypeHashCode and ProcessRequest, as every generated page has them;
// and the joins to the two forms whose builders stand in the code-behind fragment (073 HelpdeskActions.aspx.cs) under
// other names: BuildAssignTicketForm, and BuildChangeTypesForm, which renders through RenderChangeTypesForm (the generated
// __Renderfrmchangetypes).
public partial class helpdesk_HelpdeskActions
{
    protected virtual void RenderChangeTypesForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) { }
}

namespace ASP
{
    public partial class helpdesk_helpdeskactions_aspx
    {
        public helpdesk_helpdeskactions_aspx()
        {
            this.AppRelativeVirtualPath = "~/helpdesk/HelpdeskActions.aspx";
        }

        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmAssignTicket() => BuildAssignTicketForm();

        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetypes() => BuildChangeTypesForm();

        protected override void RenderChangeTypesForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) =>
            __Renderfrmchangetypes(__w, parameterContainer);

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            __BuildControlTree(this);
        }

        public override int GetTypeHashCode() => this.AppRelativeVirtualPath.GetHashCode();

        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
