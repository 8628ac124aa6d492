/*
 * Builds the HTML for a dashboard widget that lists Microsoft Entra ID tenants, each with a
 * collapsible table of groups showing enabled and total user counts. Each group row links to a
 * report for that tenant and group. Render first sends no-cache headers and checks the role. It
 * then writes inline jQuery handlers and either an empty message or the tenant table built from
 * ViewModel. Every element id and class ends in the encoded TabControlID, so the script in one
 * widget instance only touches its own rows.
 */
using System.Web;
using System.Web.UI;
using LS.Models.AzureAd.Widgets;

public partial class WidgetsAzureAdUsers : System.Web.UI.Page 
{
    /// <summary>
    /// Render reads AzureAdTenantUserAmounts from this without a null check, so it must be assigned
    /// before rendering.
    /// </summary>
    protected AzureAdUserWidgetAmounts ViewModel { get; set; }

    /// <summary>
    /// ValidateInput is called after culture setup, so later reads from the request collections go
    /// through ASP.NET request validation.
    /// </summary>
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        EnableViewState = false;
        InitializeCulture();
        Request.ValidateInput();
    }

    protected override void Render(HtmlTextWriter writer) {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        // Users without the MiletraMaintenance role are redirected before any widget output is
        // written.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.MiletraMaintenance);

        // Both values are spliced into HTML attributes and JavaScript selectors, so they are
        // encoded once here. With TabControlID 5, the table id becomes azureAdUserTenantWidget5
        // and the rows use class azureAdUserWidgetRow5.
        var id = HttpUtility.HtmlEncode(TabControlID);
        var prefix = HttpUtility.HtmlEncode(LS.General.PathPrefix());

        // The handlers are delegated from document because the rows are written after the script.
        // Each expander keeps its state in data-collapsed, swaps its image, shows or hides its
        // row's detail table, and then flips the flag. Show all only clicks expanders whose state
        // differs from the target, so rows that are already open stay open.
        writer.Write(@"

<script type=""text/javascript"">
    $(document).on('click', '#azureAdUserTenantWidget" + id + @" .azureAdUserWidgetExpander', function () {
        if ($(this).data('collapsed')) {
            $(this).find('img:first-child').attr('src', '" + prefix + @"images/collapse.gif');
            $(this).parents("".azureAdUserWidgetRow" + id + @""").find("".azureAdUserTenantWidgetDetail" + id + @""").show();
        }
        else {
            $(this).find('img:first-child').attr('src', '" + prefix + @"images/expand.gif');
            $(this).parents("".azureAdUserWidgetRow" + id + @""").find("".azureAdUserTenantWidgetDetail" + id + @""").hide();
        }
        $(this).data('collapsed', !$(this).data('collapsed'));
    });

    $(document).on('click', '#azureAdUserWidgetShowAll" + id + @"', function (e) {
        e.preventDefault();
        if ($(this).data('collapsed')) {
            $('#azureAdUserTenantWidget" + id + @" .azureAdUserWidgetExpander').each(function () {
                if ($(this).data('collapsed')) $(this).trigger('click');
            });
            $(this).html('Hide all');
        }
        else {
            $('#azureAdUserTenantWidget" + id + @" .azureAdUserWidgetExpander').each(function () {
                if (!$(this).data('collapsed')) $(this).trigger('click');
            });
            $(this).html('Show all');
        }
        $(this).data('collapsed', !$(this).data('collapsed'));
    });
</script>

<div class=""dragbox-content"" style=""max-height: 300px; overflow-y:auto;"">
    ");

        // With no tenants, only a message is written, and no Show all link is emitted because
        // there are no rows to expand.
        if (ViewModel.AzureAdTenantUserAmounts.Count == 0) {
            writer.Write(@"
            <div>No " + HttpUtility.HtmlEncode("Microsoft Entra ID (Azure Active Directory)") + @" Users.</div>
    ");
        } else {
            writer.Write(@"
            <a href=""#"" id=""azureAdUserWidgetShowAll" + id + @""" style=""float: right; margin-right: 5px;"" data-collapsed=""true"">Show all</a>
            <table id=""azureAdUserTenantWidget" + id + @""" width=""100%"" border=""0"" cellpadding=""1"" cellspacing=""1"" style=""margin-top: 5px;"">
            ");

            // Each detail table starts with display: none, which matches data-collapsed="true" on
            // its expander, so the first click shows it.
            foreach (AzureAdUserTenantInfo tenant in ViewModel.AzureAdTenantUserAmounts) {
                writer.Write(@"
                    <tr class=""azureAdUserWidgetRow" + id + @""">
                        <td width=""10"" align=""left"" valign=""top"">
                            <div class=""azureAdUserWidgetExpander"" data-collapsed=""true"" style=""width: 35px;"">
                                <img height=""9"" width=""9"" style=""padding-top:4px"" src=""" + prefix + @"images/expand.gif"" align=""top""> 
                                <img src=""" + prefix + @"images/azureAd.png"" width=""16"" height=""16"" />
                            </div> 
                        </td>
                        <td align=""left"" valign=""top"">
                            <span class=""bigt"">
                                " + HttpUtility.HtmlEncode(tenant.TenantName) + " - " + HttpUtility.HtmlEncode(tenant.TenantId) + @"
                            </span><br/>
                            <table class=""azureAdUserTenantWidgetDetail" + id + @""" border=""0"" cellspacing=""0"" cellpadding=""1"" style=""display: none;"">
                                ");

                foreach (AzureAdUserAmountPerGroup group in tenant.UserAmountsPerGroup) {
                    // The label only affects the displayed text and the report title. The
                    // @GroupName parameter is built from the raw GroupName, so an unnamed group is
                    // still queried by its own value.
                    var groupLabel = string.IsNullOrEmpty(group.GroupName) ? "(No group)" : group.GroupName;
                    // Query values are URL-encoded and then HTML-encoded because they sit in an
                    // href attribute, and the separators are written as &amp;. For example, the
                    // group name A&B becomes A%26B. The link text reads like "Admins (3/10
                    // enabled)".
                    writer.Write(@"
                                    <tr>
                                        <td>
                                            <img src=""" + prefix + @"images/group.png"" width=""16"" height=""16"" />
                                        </td>
                                        <td>
                                            <a href=""" + prefix + "Report/report.aspx?det=web50GetAzureAdUsersByTenantIdAndGroupName&amp;title=Users in group "
                        + HttpUtility.HtmlEncode(HttpUtility.UrlEncode(groupLabel))
                        + " from tenant " + HttpUtility.HtmlEncode(HttpUtility.UrlEncode(tenant.TenantName))
                        + " &amp;@TenantId=" + HttpUtility.HtmlEncode(HttpUtility.UrlEncode(tenant.TenantId.ToString()))
                        + "&amp;@GroupName=" + HttpUtility.HtmlEncode(HttpUtility.UrlEncode(group.GroupName)) + @""">
                                                " + HttpUtility.HtmlEncode(groupLabel) + " (" + HttpUtility.HtmlEncode(group.Enabled) + "/" + HttpUtility.HtmlEncode(group.Total) + @" enabled)
                                            </a>
                                        </td>
                                    </tr>
                                ");
                }

                writer.Write(@"
                            </table>
                            <br/>
                        </td>
                    </tr>
            ");
            }

            writer.Write(@"
            </table>
    ");
        }

        // The closing div is written after both branches, so it balances the dragbox-content
        // opened above.
        writer.Write(@"
</div>
");
    }
}
