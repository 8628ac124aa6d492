/*
 * Renders a fixed "License required" box with the output of incfreeware.aspx inside it, added
 * through Server.Execute. The page holds read-only session state. All output comes from the render
 * delegate set in FrameworkInitialize, which also applies culture and validates request input.
 */
using System.Web.SessionState;
using System.Web.UI;
using LS;

public class Freeware : System.Web.UI.Page, IReadOnlySessionState
{
    /// <summary>
    /// Returning false turns off automatic wiring of Page_Load-style handlers, so none run for this
    /// page.
    /// </summary>
    protected override bool SupportAutoEvents
    {
        get { return false; }
    }

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        this.ContentType = "text/html";
        this.ResponseEncoding = "utf-8";
        this.EnableViewState = false;
        this.EnableEventValidation = false;
        InitializeCulture();
        this.SetRenderMethodDelegate(RenderFreeware);
        Request.ValidateInput();
    }

    private void RenderFreeware(HtmlTextWriter __w, Control parameterContainer)
    {
        __w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" class=\"boxg\">\r\n  <tr>\r\n    <td class=\"mhead\" ><img src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/premium.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> License required</td>\r\n  </tr>\r\n  <tr>\r\n    <td><div class=\"mcontent0\">\r\n        <table width=\"100%\" border=\"0\" cellspacing=\"8\" cellpadding=\"2\">\r\n          <tr>\r\n            <td>");
        Server.Execute("incfreeware.aspx");
        __w.Write("</td>\r\n          </tr>\r\n        </table>\r\n    </div></td>\r\n  </tr>\r\n</table>\r\n");
    }
}
