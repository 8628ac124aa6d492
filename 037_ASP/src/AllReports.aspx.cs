/*
 * Renders a dashboard widget that lists every cached report as a link, with a client-side search
 * box and a hidden settings panel for height and empty-report display. FrameworkInitialize builds
 * the control tree once: a save button inside a form whose rendering is handed to
 * RenderWidgetForm, and the page rendering handed to RenderPage. Page_Prerender loads the report
 * table and the user's settings into the reports, height and empty fields. Both render delegates
 * read those fields afterwards, so Page_Prerender must run before rendering.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using LS.Controllers;
using LS.Models.WidgetBuilder;
using LS.Models.WidgetReports;
using LS.WS;

public class Widgets_AllReports : Widget
{
    protected HtmlForm WidgetForm;
    protected Button save;

    /// <summary>
    /// Filled by Page_Prerender from the cache; RenderPage writes one table row per DataRow.
    /// </summary>
    protected DataTable reports;
    /// <summary>
    /// Height in pixels as text, copied from the settings; it sets the scroll box style and is the
    /// value of the height input.
    /// </summary>
    protected string height;
    /// <summary>
    /// Copied from NoEmptyReports; when true, the edit panel's checkbox renders checked.
    /// </summary>
    protected bool empty;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ContentType = "text/html";
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();

        save = new Button();
        save.ApplyStyleSheetSkin(this);
        save.CssClass = "widgetssavebutton";
        save.ID = "save";

        WidgetForm = new HtmlForm();
        WidgetForm.ID = "WidgetForm";
        WidgetForm.Target = "frmwidget";
        WidgetForm.SubmitDisabledControls = true;
        WidgetForm.Controls.Add(save);
        // The form renders through RenderWidgetForm instead of its default markup, which places
        // the save button inside the edit panel.
        WidgetForm.SetRenderMethodDelegate(RenderWidgetForm);
        Controls.Add(WidgetForm);

        // RenderPage replaces the page's default rendering, so it must render WidgetForm itself.
        SetRenderMethodDelegate(RenderPage);
        Request.ValidateInput();
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
    }

    protected void Page_Prerender(object sender, EventArgs e)
    {
        // When the cache returns null, an error div is written and the method stops before
        // settings are read, leaving height and empty at their defaults.
        reports = (DataTable)CacheController.GetFromCache(CacheItem.Reports);
        if (reports == null)
        {
            Response.Write("<div class=\"dragbox-content\">error loading reports</div>");
            return;
        }

        AllReportsWidgetSettings settings;

        // With a tab control ID, the settings come from this user's orgProfiles row keyed by the
        // widget name plus that ID; otherwise the profile's stored configuration is used.
        if (!string.IsNullOrWhiteSpace(TabControlID))
        {
            string data = DB.GetField("SELECT Data FROM orgProfiles WHERE Widget = @0 AND Userid = @1", "AllReportsWidget_" + TabControlID, LS.User.Current().Id) as string;
            settings = (AllReportsWidgetSettings)new AllReportsWidgetSettings().FromCourierString(data);
        }
        else
        {
            settings = (AllReportsWidgetSettings)Profile.AllReportsConfig;
        }


        height = settings.Height.ToString();
        empty = settings.NoEmptyReports;
    }

    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        string id = TabControlID;
        string prefix = General.PathPrefix();

        // The inline script carries the page's Content Security Policy nonce so it may run. Its
        // keyup handler is removed before it is added, so re-rendering the widget does not stack
        // duplicate handlers. Enter is swallowed so it does not submit, and other keys restart a
        // 500 ms timer, so filtering runs once typing pauses. getReports hides every row and shows
        // those whose second cell contains the text, matched case-insensitively by the custom
        // :Contains selector; an empty box shows all rows.
        writer.Write(@"
<script nonce=""" + HttpUtility.HtmlEncode(SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">

    $(document).ready(function() {
        $(document).off('keyup', '#searchReport" + id + @"');
        $(document).on('keyup', '#searchReport" + id + @"', function (e) {
            var code = e.keyCode || e.which;
            if (code == 13) {
                e.stopPropagation();
                e.preventDefault();
                e.cancelBubble = true;
                return false;
            }
            clearTimeout(window.timeout);
            window.timeout = setTimeout(function () { getReports(" + id + @"); }, 500);
        });
        if(/chrome/.test(navigator.userAgent.toLowerCase())) $('#widgetReports" + id + @" a').css('display', 'inline-block');
    });

    function getReports(id) {
        var search = $('#searchReport' + id).val();

        if(search == '') $(""#widgetReports"" + id + "" tbody tr"").show();
        else {
            $(""#widgetReports"" + id + "" tbody tr"").hide();
            $(""#widgetReports"" + id + "" tbody tr td:nth-child(2):Contains('"" + search + ""')"").parent().show();
        }
    }

    jQuery.expr[':'].Contains = function (a, i, m) {
        return (a.textContent || a.innerText || """").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
    };
</script>

<div class=""dragbox-content"">
    ");
        // The settings form is written above the search box inside the content div.
        WidgetForm.RenderControl(writer);
        writer.Write(@"
    <table width=100%>
        <tr>
            <td style=""width: 50px;""><label for=""searchReport"">Search:</label></td>
            <td><input type=""text"" class=""searchReportWidget"" id=""searchReport" + id + @""" rel=""" + id + @""" style=""width: 80%;""/></td>
        </tr>
    </table>
    <div style=""overflow-y: scroll; height: " + HttpUtility.HtmlEncode(height) + @"px;"">
        <table  class=""widget2table"" id=""widgetReports" + id + @""" style=""width: 100%;"" border=""0"" cellpadding=""0"" cellspacing=""0"">
            <tbody>");

        // Each report becomes a row: the title is HTML-encoded for the tooltip and link text and
        // URL-encoded for the query string, and Reportquery is passed as det.
        foreach (DataRow report in reports.Rows)
        {
            string title = report["reporttitle"].ToString();
            writer.Write("\r\n                 <tr>\r\n                    <td width=\"15\" align=\"left\" ><img src=\"" + prefix + "images/report_edit.png\" width=\"10\" height=\"10\" hspace=\"2\" /></td>\r\n");
            writer.Write("                    <td align=\"left\" class=\"allreportstd\" style=\"text-overflow: ellipsis; overflow: hidden;\"><a title=\"" + HttpUtility.HtmlEncode(title));
            writer.Write("\" style=\"text-overflow: '...'; white-space: nowrap;\" href=\"" + prefix + "Report/report.aspx?det=" + HttpUtility.UrlEncode(report["Reportquery"].ToString()));
            writer.Write("&amp;title=" + HttpUtility.UrlEncode(title) + "\">" + HttpUtility.HtmlEncode(title) + "</a></td>\r\n                   </tr>");
        }

        writer.Write("\r\n            </tbody>\r\n        </table>\r\n    </div>\r\n    ");
        // The config link to the full report list appears only for users holding the Reports
        // permission.
        if (LS.User.Current().IsInRole(Permission.Reports))
        {
            writer.Write("<div style=\"float:right; margin-top: 3px;\"><a href=\"" + prefix + "Report/report.aspx?det=all\" class=\"sml\">config</a></div>");
        }
        writer.Write("\r\n</div>\r\n");
    }

    private void RenderWidgetForm(HtmlTextWriter writer, Control container)
    {
        // The edit panel starts hidden; its height input and checkbox post as allReportsHeight and
        // allReportsNoEmpty through the form, which targets the frmwidget frame.
        writer.Write(@"
        <div class=""editpanel"" style=""display: none;padding:4px;"">
            <table width=""100%"" style=""margin-left: -3px;"">
                <tr>
                    <td style=""width: 50px;""><label for=""allReportsHeight"">Height:</label></td>
                    <td style=""width: 30px;""><input class=""number"" type=""text"" style=""width: 30px;"" name=""allReportsHeight"" id=""allReportsHeight"" value=""" + HttpUtility.HtmlEncode(height) + @"""/></td>
                    <td>(auto/px)</td>
                </tr>
            </table>
            <table width=""100%"" style=""margin-left: -3px;"">
                <tr>
                    <td>
                        <label style=""margin-top: 1px;""><input type=""checkbox"" name=""allReportsNoEmpty"" id=""allReportsNoEmpty"" " + (empty ? " checked=\"checked\" " : string.Empty) + @"/>&nbsp;Display empty reports</label>
                    </td>
                </tr>
            </table>
            <br/>
            ");
        // The save button is rendered last so it sits at the bottom of the panel.
        save.RenderControl(writer);
        writer.Write("\r\n        </div>\r\n    ");
    }
}
