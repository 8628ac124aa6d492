/*
 * Renders a dashboard widget that shows one number with a caption, both linking to a device type
 * report. FrameworkInitialize builds a server form whose render delegate writes that markup.
 * Render emits CSS scoped to this instance's container id, renders the form, and appends the
 * AutoRefresh(60) output. Count and Text are inherited and are HTML-encoded when written.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;

public partial class Widgets_NumberOfOtAssets // its base, LS.BaseControl, is named in Widgets_NumberOfOtAssets.aspx.cs
{
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        EnableViewState = false;
        InitializeCulture();

        // Because of the render delegate, WidgetForm.RenderControl in Render calls
        // RenderWidgetForm to write the form body.
        var form = new HtmlForm { ID = "WidgetForm", Target = "frmwidget" };
        WidgetForm = form;
        form.SetRenderMethodDelegate(RenderWidgetForm);
        Controls.Add(form);

        Request.ValidateInput();
    }

    protected override void Render(HtmlTextWriter writer) {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        // This selector matches the div id written in RenderWidgetForm, so the styles apply only
        // to this widget instance.
        var container = "#container" + TabControlID;
        writer.Write(@"
<style type=""text/css"">
    " + container + @" {
        width: 100%;
        padding: 30px 0;
        text-align: center;
    }
    " + container + @" a.numberLink {
        color: var(--text-heading);
        text-decoration: none;
    }
    " + container + @" a.numberLink:hover {
        color: #FF6600;
    }

    " + container + @" span.value {
        font-size: 30px;
    }
    " + container + @" span.title {
        font-size: 16px;
    }
</style>

");
        WidgetForm.RenderControl(writer);
        writer.WriteLine();
        writer.Write(AutoRefresh(60));
        writer.WriteLine();
    }

    private void RenderWidgetForm(HtmlTextWriter writer, Control container) {
        writer.Write(@"
    <div id=""container" + TabControlID + @""">
        <a class=""numberLink"" href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50getdevicebytype&title=All%20OT%20assets&@devicetype=296"">
            <div>
                <span class=""value""><b>" + HttpUtility.HtmlEncode(Count) + @"</b></span>
                <br class=""clear""/><br />
                <span class=""title"">" + HttpUtility.HtmlEncode(Text) + @"</span>
            </div>

        </a>
    </div>
");
    }
}
