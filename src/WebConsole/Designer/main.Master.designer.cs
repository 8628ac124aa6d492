// Control fields of the main master that its generated class (215 ASP.main_master) assigns; the designer file
// that declared them is not in the first commit.
public partial class main
{
    protected global::System.Web.UI.WebControls.PlaceHolder metatags;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
    protected global::System.Web.UI.HtmlControls.HtmlHead master_Head;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    protected global::System.Web.UI.HtmlControls.HtmlForm serverform;
}
