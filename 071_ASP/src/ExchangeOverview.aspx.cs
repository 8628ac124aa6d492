/*
 * Builds an Exchange summary widget as hand-written HTML: totals of servers, users, mailboxes and
 * ActiveSync devices, a per-edition breakdown, a per-license user breakdown and a table with one
 * row per server. FrameworkInitialize builds the control tree in code, with a form that holds the
 * save button, and attaches render delegates. RenderPage writes a sizing and title script and then
 * renders the form, whose delegate RenderWidgetForm writes the edit panel and the overview.
 * Page_Load fills Servers and calls LoadSettings before rendering runs, and rendering reads both
 * Servers and UserLicenses. WriteMainCount and WriteEditionLink are HTML fragments shared by
 * several sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;

using LS.Models.Exchange;
using LS.Controllers;
using LS.Enums;
using Enums = LS.Enums;

using System.Web.UI;

public partial class Widgets_ExchangeOverview : BaseControl
{
    /// <summary>
    /// Created in code rather than markup; it is the form's only child, which RenderWidgetForm
    /// reaches as container.Controls[0] to place it inside the edit panel.
    /// </summary>
    protected Button save;
    /// <summary>
    /// RenderPage renders container.Controls[0] and expects it to be this form.
    /// </summary>
    protected HtmlForm WidgetForm;

    /// <summary>
    /// Assigned on every Page_Load; every count, the edition breakdown and the server table are
    /// computed from it at render time.
    /// </summary>
    public List<ExchangeServer> Servers { get; set; }
    /// <summary>
    /// Enumerated as-is during rendering, with keys shown as labels and values as counts, so it
    /// must be non-null by the time RenderWidgetForm runs.
    /// </summary>
    public Dictionary<string, int> UserLicenses { get; set; }

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        // With view state off, the button and form keep no state between requests; everything
        // shown is rebuilt from Servers on each load.
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();

        save = new Button();
        save.ApplyStyleSheetSkin(this);
        save.CssClass = "widgetssavebutton";
        save.ID = "save";
        save.Text = "Save Settings";

        WidgetForm = new HtmlForm();
        WidgetForm.ID = "WidgetForm";
        WidgetForm.Target = "frmwidget";
        WidgetForm.Attributes["style"] = "overflow: auto;";
        WidgetForm.Controls.Add(save);
        // The delegate replaces rendering of the form's children, so the save button appears only
        // where RenderWidgetForm explicitly renders it.
        WidgetForm.SetRenderMethodDelegate(RenderWidgetForm);

        Controls.Add(WidgetForm);
        // Likewise, the page's children are rendered only through RenderPage.
        SetRenderMethodDelegate(RenderPage);
        // Turns on request validation for the request collections, which is then applied when they
        // are read.
        Request.ValidateInput();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Caching is disabled (Expires -1 marks the response as already expired) so the counts are
        // fetched fresh on every view.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        // Must run before rendering, since RenderWidgetForm reads Servers without any null check.
        Servers = ExchangeController.GetServers();
        LoadSettings();
    }

    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n");
        // Sets the server table's minimum width to the widget's width minus 30 px; for example, a
        // 430 px wide widget gives a 400px minimum.
        writer.Write("        $('#exchangewidget" + TabControlID + " .exchangewidgettable').css('min-width', parseInt($('#exchangewidget"
            + TabControlID + "').width()) - 30 + 'px');\r\n");
        // The title becomes "Exchange Overview (contoso.com)" when DomainFilter is "contoso.com",
        // and just "Exchange Overview " with a trailing space when it is null or empty.
        writer.Write("        $('#WTitle" + TabControlID + "').html('Exchange Overview "
            + HttpUtility.HtmlEncode(string.IsNullOrEmpty(DomainFilter) ? "" : "(" + DomainFilter + ")") + "');\r\n");
        writer.Write("    });\r\n</script>\r\n\r\n");
        writer.Write("<div class=\"dragbox-content\">\r\n    <form>\r\n    </form>\r\n    ");
        // Renders WidgetForm, whose own delegate then writes the edit panel and overview.
        container.Controls[0].RenderControl(writer);
        writer.Write("\r\n</div>\r\n");
    }

    private void RenderWidgetForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n        <div class=\"editpanel\" style=\"display: none;padding:4px;\">\r\n");
        writer.Write("            <table width=\"100%\" style=\"margin-left: -3px;\">\r\n                <tr>\r\n");
        // The filter input is named domainfilter, and its id is suffixed with TabControlID so that
        // several widgets on one page keep distinct ids.
        writer.Write("                    <td><label for=\"domainfilter" + TabControlID + "\">Filter on domain:&nbsp;"
            + "<input type=\"text\" name=\"domainfilter\" id=\"domainfilter" + TabControlID + "\" value=\""
            + HttpUtility.HtmlEncode(DomainFilter) + "\" style=\"width: 200px;\"/></label></td>\r\n");
        writer.Write("                    <td></td>\r\n                </tr>\r\n            </table>\r\n            <br/>\r\n            ");
        // Places the save button at the bottom of the hidden edit panel.
        container.Controls[0].RenderControl(writer);
        writer.Write("\r\n        </div>\r\n        \r\n        ");

        // Without feature access, the FeatureError page is executed with the Exchange feature's
        // numeric value and the method returns, so only the edit panel written above remains and
        // none of the counts or the table are emitted.
        if (!((License)CacheController.GetFromCache(CacheItem.License)).HasAccessToFeatures())
        {
            Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Enums.Feature.Exchange);
            return;
        }

        writer.Write("\r\n            <div class=\"exchangewidget\" id=\"exchangewidget" + TabControlID + "\">\r\n");
        writer.Write("                <table width=\"100%\">\r\n                    <tr>\r\n                        <td width=\"50%\">");

        // The label is singular only when the count is exactly 1; 0 or 2 servers give "Exchange
        // servers".
        WriteMainCount(writer, Servers.Count, "Exchange server" + (Servers.Count == 1 ? "" : "s"));
        // WriteMainCount leaves its table open after one row, so this appends a second row holding
        // the nested breakdown table, and the closing tags follow at the end of the loop.
        writer.Write("\r\n                                <tr>\r\n                                    <td>&nbsp;</td>\r\n                                    <td>\r\n                                        <table>");

        // Counts servers per edition and orders them by edition name; for example, two Standard
        // servers and one Enterprise server give Enterprise:1 followed by Standard:2.
        Dictionary<string, int> editions = Servers
            .GroupBy(x => x.Edition)
            .Select(x => new KeyValuePair<string, int>(x.Key, x.Count()))
            .OrderBy(x => x.Key)
            .ToDictionary(x => x.Key, x => x.Value);
        foreach (KeyValuePair<string, int> edition in editions)
        {
            writer.Write("\r\n                                            <tr>\r\n                                                <td><div class=\"subexchangecount\">"
                + HttpUtility.HtmlEncode(edition.Value) + "</div></td>\r\n                                                <td>\r\n                                                    ");
            WriteEditionLink(writer, edition.Key);
            writer.Write("\r\n                                                </td>\r\n                                            </tr>");
        }

        writer.Write("\r\n                                        </table>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                        <td width=\"50%\">");

        // The total sums UserCount across servers, while the breakdown below comes from
        // UserLicenses, so the two figures are not derived from each other.
        WriteMainCount(writer, Servers.Sum(x => x.UserCount), "Users");
        writer.Write("\r\n                                <tr>\r\n                                    <td>&nbsp;</td>\r\n                                    <td>\r\n                                        <table>");

        foreach (KeyValuePair<string, int> license in UserLicenses)
        {
            writer.Write("\r\n                                            <tr>\r\n                                                <td><div class=\"subexchangecount\">"
                + HttpUtility.HtmlEncode(license.Value) + "</div></td>\r\n                                                <td>"
                + HttpUtility.HtmlEncode(license.Key) + "</td>\r\n                                            </tr>");
        }

        writer.Write("\r\n                                        </table>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td width=\"50%\">");

        // Mailboxes and devices get no breakdown row, so their tables are closed straight after
        // WriteMainCount.
        WriteMainCount(writer, Servers.Sum(x => x.MailboxCount), "Mailboxes");
        writer.Write("\r\n                            </table>\r\n                        </td>\r\n                        <td width=\"50%\">");

        // The plural is decided on the same device sum; a total of 1 gives "Active sync device".
        WriteMainCount(writer, Servers.Sum(x => x.DeviceCount), "Active sync device" + (Servers.Sum(x => x.DeviceCount) == 1 ? "" : "s"));
        writer.Write("\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                <br/>\r\n                \r\n");

        writer.Write("                <div style=\"margin: 0px 5px 10px 10px; float: left;\">\r\n");
        writer.Write("                    <table class=\"configtable exchangewidgettable\">\r\n                        <thead>\r\n                            <tr>\r\n");
        writer.Write("                                <th>&nbsp;</th>\r\n                                <th>Name</th>\r\n                                <th>Version</th>\r\n");
        writer.Write("                                <th>Edition</th>\r\n                                <th>Role</th>\r\n                                <th>Mailboxes</th>\r\n");
        writer.Write("                                <th>Users</th>\r\n                                <th>Groups</th>\r\n                                <th>Active sync devices</th>\r\n");
        writer.Write("                                <th>Created (UTC)</th>\r\n                                <th>Changed (UTC)</th>\r\n");
        writer.Write("                            </tr>\r\n                        </thead>\r\n                        <tbody>");

        // One row per server, in the order Servers holds them.
        foreach (ExchangeServer server in Servers)
        {
            writer.Write("\r\n                            <tr>\r\n                                <td><img alt=\"\" src=\"" + LS.General.PathPrefix()
                + "images/exchange16.png\" width=\"16\" height=\"16\"/></td>\r\n");
            // AssetId is written into both the href and the rel attribute, where the popup class
            // link is expected to read it.
            writer.Write("                                <td>\r\n                                    <a href=\"" + LS.General.PathPrefix() + "Asset.aspx?assetid="
                + HttpUtility.HtmlEncode(server.AssetId) + "\" class=\"popup\" rel=\"" + HttpUtility.HtmlEncode(server.AssetId) + "\">"
                + HttpUtility.HtmlEncode(server.Name) + "</a>\r\n                                </td>\r\n");
            writer.Write("                                <td>" + HttpUtility.HtmlEncode(server.ExchangeVersion) + "</td>\r\n");
            writer.Write("                                <td>\r\n                                    ");
            WriteEditionLink(writer, server.Edition);
            writer.Write("\r\n                                </td>\r\n");
            writer.Write("                                <td>" + HttpUtility.HtmlEncode(server.ServerRole) + "</td>\r\n");
            writer.Write("                                <td class=\"exchangecount\">" + HttpUtility.HtmlEncode(server.MailboxCount) + "</td>\r\n");
            writer.Write("                                <td class=\"exchangecount\">" + HttpUtility.HtmlEncode(server.UserCount) + "</td>\r\n");
            writer.Write("                                <td class=\"exchangecount\">" + HttpUtility.HtmlEncode(server.GroupCount) + "</td>\r\n");
            writer.Write("                                <td class=\"exchangecount\">" + HttpUtility.HtmlEncode(server.DeviceCount) + "</td>\r\n");
            // Both timestamps are formatted with the current user's DateTimeFormat and then
            // HTML-encoded; the values are not converted here, and the headers label them as UTC.
            writer.Write("                                <td>" + HttpUtility.HtmlEncode(server.WhenCreatedUTC.ToString(LS.User.Current().DateTimeFormat)) + "</td>\r\n");
            writer.Write("                                <td>" + HttpUtility.HtmlEncode(server.WhenChangedUTC.ToString(LS.User.Current().DateTimeFormat)) + "</td>\r\n");
            writer.Write("                            </tr>");
        }

        writer.Write("\r\n                        </tbody>\r\n                    </table>\r\n                </div>\r\n                <br class=\"clear\"/>\r\n            </div>\r\n        ");
    }

    /// <summary>
    /// Writes an opening table and one row with the count and title, and leaves the table open so
    /// the caller can add rows and close it.
    /// </summary>
    private static void WriteMainCount(HtmlTextWriter writer, int count, string title)
    {
        writer.Write("\r\n                            <table>\r\n                                <tr>\r\n                                    <td>\r\n");
        writer.Write("                                        <div class=\"mainexchangecount\">" + HttpUtility.HtmlEncode(count) + "</div>\r\n");
        writer.Write("                                    </td>\r\n                                    <td>\r\n");
        writer.Write("                                        <div class=\"mainexchangetitle\">" + HttpUtility.HtmlEncode(title) + "</div>\r\n");
        writer.Write("                                    </td>\r\n                                </tr>");
    }

    private static void WriteEditionLink(HtmlTextWriter writer, string edition)
    {
        writer.Write("<a href=\"" + LS.General.PathPrefix()
            + "Software/report.aspx?det=web50ExchangeEdition&title=Exchange%20Server%20Edition:%20"
            + HttpUtility.UrlEncode(edition) + "&@edition=" + HttpUtility.UrlEncode(edition) + "\">"
            + HttpUtility.HtmlEncode(edition) + "</a>");
    }
}
