/*
 * Serves a fixed "page not found" page. Initialization sets UTF-8 output and turns off view state
 * and event validation. Render then sets the 404 status and writes static HTML in place of any
 * page controls.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class _404 : System.Web.UI.Page
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
    }

    protected override void Render(HtmlTextWriter writer)
    {
        Response.Status = "404 Not Found";
        Response.StatusCode = 404;
        writer.Write(@"
<!DOCTYPE html>

<html>
    <head>
        <title>404 Page not found</title>
    </head>
    <body>
       404 Error: This page cannot be found.
    </body>
</html>
");
    }
}
