/*
 * Renders a dashboard widget that lists computer vendors three per row, each with its total, links
 * to a report and a hidden nested table of that vendor's models with their own totals and report
 * links. FrameworkInitialize replaces normal control rendering with RenderWidget, which sets
 * no-cache headers, checks view permission and then writes an inline script followed by the
 * markup. The script toggles each vendor's model table through its expander and drives a Show
 * all/Hide all link. Both depend on the element ids and nesting produced below.
 */
using System.Web;
using System.Data;
using System.Web.SessionState;
using System.Web.UI;

/// <summary>
/// Implements both IRequiresSessionState and IReadOnlySessionState, so the page has session access
/// during rendering.
/// </summary>
public class widgets_compmodel_aspx : LS.BaseControl, IRequiresSessionState, IReadOnlySessionState
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ContentType = "text/html";
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
        // From here on RenderWidget writes the whole response body instead of the normal
        // child-control rendering.
        SetRenderMethodDelegate(RenderWidget);
        // Turns on request validation for the Request collections read after this point.
        Request.ValidateInput();
    }

    private void RenderWidget(HtmlTextWriter writer, Control container)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.View);

        // Vendor counter that drives the three-column grid: a row opens when i % 3 == 0 and closes
        // when i % 3 == 2, so vendors 0–2 share the first row and vendor 3 opens the second.
        int i = 0;
        // Each returned row must have Vendor and Total columns, and one grid cell is written per
        // row in returned order.
        DataTable dt = LS.DB.ExecuteObject("web50computervendortotal", true, new System.Data.IDbDataParameter[] { });
        // Placeholder that is replaced per vendor; if the model query fails, the reset, empty
        // table yields a model table with no rows.
        DataTable devicemodel = new DataTable();

        string prefix = LS.General.PathPrefix();
        // Suffixing with TabControlID keeps the ids and the script selectors of several widget
        // instances on one page apart.
        string widgetId = "compmodelwidget" + TabControlID;

        writer.Write(@"
<script nonce=""" + HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).on('click', '#" + widgetId + @" .compmodelwidgetexpander', function () {
        if ($(this).attr('data-collapsed') != '0') {
            $(this).attr('data-collapsed', '0');
            $(this).find('img:first-child').attr('src', '" + prefix + @"images/collapse.gif');
            $(this).parent().next().find('> table').show();
        }
        else {
            $(this).attr('data-collapsed', '1');
            $(this).find('img:first-child').attr('src', '" + prefix + @"images/expand.gif');
            $(this).parent().next().find('> table').hide();
        }
    });

    $(document).ready(function () {
        if ($('#" + widgetId + @"').width() > $('#" + widgetId + @"').parent().width()) {
            var rows = '';

            $('#" + widgetId + @" .compmodelwidget').each(function () {
                rows += '<tr><td width=""35"" align=""left"" valign=""top"">' + $(this).find('> td:nth-child(3)').html() + '</td>';
                rows += '<td align=""left"" valign=""top"">' + $(this).find('> td:nth-child(4)').html() + '</td></tr>';
                $(this).find('> td:nth-child(4)').remove();
                $(this).find('> td:nth-child(3)').remove();
            });
            $('#" + widgetId + @" > tbody').append(rows);
        }
    });

    $(document).on('click', '#compmodelwidgetshow" + TabControlID + @"', function (e) {
        e.preventDefault();
        if ($(this).html() == 'Show all') {
            $('#" + widgetId + @" .compmodelwidgetexpander').each(function () {
                if ($(this).attr('data-collapsed') != '0') $(this).trigger('click');
            });
            $(this).html('Hide all');
        }
        else {
            $('#" + widgetId + @" .compmodelwidgetexpander').each(function () {
                if ($(this).attr('data-collapsed') == '0') $(this).trigger('click');
            });
            $(this).html('Show all');
        }
    });
</script>

<div class=""dragbox-content"">
    <a href=""#"" id=""compmodelwidgetshow" + TabControlID + @""" style=""float: right; margin-right: 5px;"">Show all</a>
    <table width=""100%"" border=""0"" cellpadding=""1"" cellspacing=""1"" id=""" + widgetId + @""" style=""margin-top: 5px;"">
");

        // Each vendor cell holds an expander cell followed by a content cell. The click script
        // relies on this order, since it goes from the expander's parent to the next cell and
        // toggles that cell's direct child table.
        foreach (DataRow vendorRow in dt.Rows)
        {
            if (i % 3 == 0)
            {
                writer.Write(@"
            <tr class=""compmodelwidgetrow"">");
            }

            // A DBNull vendor turns into an empty string here and is later shown as "Blank
            // vendor".
            string vendor = vendorRow["Vendor"].ToString();
            // The URL-encoded vendor is used both in the report title and in the @vendor query
            // value of the vendor and model links.
            string urlVendor = HttpUtility.UrlEncode(vendor);

            writer.Write(@"
                <td width=""10"" align=""left"" valign=""top"">
                    <div class=""compmodelwidgetexpander"" style=""width: 35px;"">
                        <img height=""9"" width=""9"" style=""padding-top:4px"" src=""" + prefix + @"images/expand.gif"" align=""top""> 
                        <img src=""" + prefix + @"images/vendor.png"" width=""16"" height=""16"" />
                    </div> 
                </td>
                <td align=""left"" valign=""top""><span class=""bigt""><a href=""" + prefix + "Report/report.aspx?det=Web50findbyvendor&amp;title=Computer Manufacturer  " + urlVendor + "&amp;@vendor=" + urlVendor + @""">
                    ");
            // An empty vendor gets a visible label so the link still has text; otherwise the raw
            // column value is HTML-encoded.
            writer.Write(vendor == "" ? "Blank vendor" : HttpUtility.HtmlEncode(vendorRow["Vendor"]));
            writer.Write(@"
                    </a> <span class=""lg"">(" + HttpUtility.HtmlEncode(vendorRow["Total"]) + @")</span></span><br />
                    ");

            // Clears the previous vendor's models first, so a failed query below cannot show them
            // under this vendor.
            devicemodel.Reset();
            try
            {
                // Any exception is swallowed, and the vendor is then shown with an empty model
                // list instead of breaking the widget.
                devicemodel = LS.DB.ExecuteObject("web50Getmodels", true, new System.Data.IDbDataParameter[] { LS.DB.NewDBParameter("@manufacturer", vendorRow["Vendor"]) });
            }
            catch
            {
            }

            // Starts hidden; the expander script shows it and swaps the image to collapse.gif.
            writer.Write(@"
                    <table border=""0"" cellspacing=""0"" cellpadding=""1"" style=""display: none;"">");

            foreach (DataRow modelRow in devicemodel.Rows)
            {
                // Model rows must expose themodel and total columns; as with vendors, a null model
                // becomes "" and is labelled "Blank model".
                string model = modelRow["themodel"].ToString();
                string urlModel = HttpUtility.UrlEncode(model);

                writer.Write(@"
                            <tr>
                                <td><img src=""" + prefix + @"images/modelsm.png"" width=""10"" height=""10"" /></td>
                                <td><a href=""" + prefix + "Report/report.aspx?det=web50findbyvendorandmodel&amp;title=Computer model " + urlVendor + " " + urlModel + "&amp;@vendor=" + urlVendor + "&amp;@model=" + urlModel + @""">
                                        ");
                writer.Write(model == "" ? "Blank model" : HttpUtility.HtmlEncode(modelRow["themodel"]));
                writer.Write(@"
                                    </a> <span class=""lg"">(" + HttpUtility.HtmlEncode(modelRow["total"]) + @")</span></td>
                            </tr>");
            }

            writer.Write(@"
                    </table>
                    <br /></td>");

            // Closes the grid row after every third vendor.
            if (i % 3 == 2)
            {
                writer.Write(@"
                    </tr>");
            }
            i++;
        }

        writer.Write(@"
    </table>
</div>
");
    }
}
