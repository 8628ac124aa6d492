/*
 * Turns off view state and, at render time, redirects to Thumbnail.aspx under the path prefix,
 * keeping the original query string.
 */
using System.Web.SessionState;
using System.Web.UI;

public class Report_Thumbnail : Page, IRequiresSessionState
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        EnableViewState = false;
    }

    protected override void Render(HtmlTextWriter writer)
    {
        Response.Redirect(LS.General.PathPrefix() + "Thumbnail.aspx" + Request.Url.Query);
    }
}
