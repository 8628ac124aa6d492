/*
 * Renders the extra-data view for one asset: it puts a newline into the head area and binds the
 * detail area to a render delegate. That delegate writes raw HTML for three parts: a row of
 * category links, a row of definition links for the selected category, and the selected
 * definition's results with scan timing. The data comes from the master page's view model list of
 * definitions and from two database queries. The queries are keyed by the AssetID, maindet and
 * subdet request values. Without feature access the results are skipped, and a separate
 * feature-error page is executed into the response.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using LS.Models.Powershell;
using LS.Enums;

public partial class Extradata
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        Title = "";
        MasterPageFile = "~/asset.master";
        EnableViewState = false;
        InitializeCulture();
        AddContentTemplate("assethead", new CompiledTemplateBuilder(container => container.Controls.Add(new LiteralControl("\r\n"))));
        // The detail area has no child controls; its markup is produced at render time by
        // RenderAssetDetail writing straight to the HtmlTextWriter.
        AddContentTemplate("assetdetail", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderAssetDetail)));
        // ValidateInput marks the request collections for validation, so suspicious values throw
        // when RenderAssetDetail later reads Request values.
        Request.ValidateInput();
    }

    private void RenderAssetDetail(HtmlTextWriter writer, Control container)
    {
        // The role check runs before any markup is written.
        LS.User.Current().CheckRoleRedirect(Permission.ReadOnly);

        // Counts grid rows for alternating styling: the first row keeps 1 and has no class, and
        // every even-numbered row gets class "ne".
        int impair = 1;
        // Null when subdet is missing or matches no definition name; a null here hides the second
        // menu and the results, and a licensed user then gets "No information found."
        PowershellDefinition definition = ((assetmaster) Master).ViewModel.PowershellDefinitions.FirstOrDefault(x => x.Name == Request["subdet"]);

        // Builds one entry per CategoryId, taking icon and name from the first definition in that
        // category; GroupBy keeps the order of first appearance. For definitions A (category 1), B
        // (category 2) and C (category 1), this gives categories 1 then 2.
        List<PowershellCategory> categories =
            ((assetmaster) Master).ViewModel.PowershellDefinitions.Select(x => new PowershellCategory
            {
                CategoryId = x.CategoryId,
                
                Icon = x.CategoryIcon,
                
                Name = x.CategoryName
            })
            .GroupBy(x => x.CategoryId, (key, x) => x.FirstOrDefault())
            .ToList();

        writer.Write("<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
        writer.Write("<tr><td>");
        writer.Write("<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">");
        writer.Write("<tr><td>");
        writer.Write("<table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">");
        writer.Write("<tr>");
        foreach (var category in categories)
        {
            writer.Write("<td valign=\"middle\">");
            writer.Write("<img src=\"" + General.PathPrefix() + "images/" + category.Icon + "\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />");
            // Each category link sets subdet to the first definition in that category, so choosing
            // a category also selects its first definition; First cannot fail because every
            // category came from this same list.
            writer.Write("<a href=\"" + General.PathPrefix() + "Extradata.aspx?AssetID=" + HttpUtility.UrlEncode(Request["AssetID"])
                + "&amp;maindet=" + HttpUtility.UrlEncode(category.CategoryId.ToString())
                + "&amp;cfgname=ExtraData&amp;subdet=" + HttpUtility.UrlEncode(((assetmaster)Master).ViewModel.PowershellDefinitions.First(x => x.CategoryId == category.CategoryId).Name)
                + "&amp;long=1&amp;Title=Extra%20data:%20" + HttpUtility.UrlEncode(((assetmaster)Master).ViewModel.PowershellDefinitions.First(x => x.CategoryId == category.CategoryId).Name)
                + "\" ");
            // maindet is compared with the string form of CategoryId to mark the current category.
            if (Request["maindet"] == category.CategoryId.ToString())
            {
                writer.Write("class=\"seltext\"");
            }
            writer.Write(">" + HttpUtility.HtmlEncode(category.Name) + "</a>");
            writer.Write("</td>");
        }
        writer.Write("</tr>");
        writer.Write("</table>");
        writer.Write("</td></tr>");
        writer.Write("</table>");

        if (definition != null)
        {
            writer.Write("<table width=\"100%\"  border=\"0\" cellpadding=\"0\" cellspacing=\"1\" class=\"lijntje\">");
            writer.Write("<tr><td align=\"left\" valign=\"top\" >");
            writer.Write("<table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">");
            writer.Write("<tr>");
            // Lists every definition that shares the selected definition's category.
            foreach (var def in ((assetmaster)Master).ViewModel.PowershellDefinitions.Where(x => x.CategoryId == definition.CategoryId).ToList())
            {
                writer.Write("<td>");
                writer.Write("<img src=\"" + General.PathPrefix() + "images/" + def.GetIcon + "\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />");
                writer.Write("<a href=\"" + General.PathPrefix() + "Extradata.aspx?AssetID=" + HttpUtility.UrlEncode(Request["AssetID"])
                    + "&amp;maindet=" + HttpUtility.HtmlEncode(def.CategoryId)
                    + "&amp;cfgname=ExtraData&amp;subdet=" + HttpUtility.UrlEncode(def.Name)
                    + "&amp;long=1&amp;Title=Extra%20data:%20" + HttpUtility.UrlEncode(def.Name)
                    + "\" ");
                // The selected definition is matched by exact name against subdet.
                if (Request["subdet"] == def.Name)
                {
                    writer.Write("class=\"seltext\"");
                }
                writer.Write(">" + HttpUtility.HtmlEncode(def.Name) + "</a>");
                writer.Write("</td>");
            }
            writer.Write("</tr>");
            writer.Write("</table>");
            writer.Write("</td></tr>");
            writer.Write("</table>");
        }
        // Closes the menu row; the timing and result rows below are further rows of the same outer
        // table, which is closed after the results.
        writer.Write("</td></tr>");

        if (License.HasAccessToFeatures() && definition != null)
        {
            // Reads the last-scan record for this definition and asset; when no row comes back,
            // the timing header is skipped but the results still render.
            DataTable table = DB.ExecuteDataset("SELECT Lasttime, Scantime FROM tblPowershellResultLastscan WHERE PowershellDefinitionId = @powershellDefinitionId AND AssetId = @assetId", DB.NewDBParameter("@powershellDefinitionId", definition.PowershellDefinitionId), DB.NewDBParameter("@assetId", Request["AssetID"]));
            if (table.Rows.Count > 0)
            {
                // Reads the wait-time settings for the Powershell config code; the code below uses
                // Rows[0] without checking the row count.
                DataTable waittimeTable = DB.ExecuteDataset("SELECT Waitdays, Mode FROM TsysWaittime WHERE CFGCode = @powershell", DB.NewDBParameter("@powershell", (int)WindowsAssetConfigItems.Powershell));
                writer.Write("<tr><td class=\"mhead\">");
                writer.Write("<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\"><tbody><tr><td>");
                writer.Write("Last scan attempt " + ((DateTime)table.Rows[0]["Lasttime"]).ToString(LS.User.Current().DateTimeFormat) + " took ");
                // Scantime is in milliseconds: 2345 becomes 2.345 and prints as "2.35" with the N2
                // format.
                writer.Write((Convert.ToDouble(table.Rows[0]["Scantime"]) / 1000d).ToString("N2") + " seconds, ");
                // A DontScan mode replaces the wait-days text with a red notice.
                if ((ScanItemMode)waittimeTable.Rows[0]["Mode"] == ScanItemMode.DontScan)
                {
                    writer.Write("<span class=\"rred\">item is disabled from scanning.</span>");
                }
                else
                {
                    writer.Write("wait time is " + waittimeTable.Rows[0]["Waitdays"] + " days.");
                }
                writer.Write("<br />");
                writer.Write("</td></tr></tbody></table>");
                writer.Write("</td></tr>");
            }

            // RowIndex restarts at 1 for each record, so a single distinct RowIndex means one
            // value per record, which is shown as a vertical list. With no results the count is 0,
            // and the grid branch renders only the header spacers.
            if (definition.PowershellResults.GroupBy(x => x.RowIndex).Count() == 1)
            {
                writer.Write("<tr><td>");
                writer.Write("<div style=\"margin-left: 10px\"><div>");
                foreach (PowershellResult result in definition.PowershellResults)
                {
                    writer.Write("<div ");
                    // Blank values still get a div, in white text, so the list keeps one line per
                    // result.
                    if (string.IsNullOrWhiteSpace(result.Value))
                    {
                        writer.Write("style=\"color: #ffffff;\"");
                    }
                    writer.Write(">");
                    writer.Write(HttpUtility.HtmlEncode(string.IsNullOrWhiteSpace(result.Value) ? "&nbsp;" : result.Value));
                    writer.Write("</div>");
                }
                writer.Write("</div></div>");
                writer.Write("</td></tr>");
            }
            else
            {
                writer.Write("<tr><td>");
                writer.Write("<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >");
                writer.Write("<tr>");
                writer.Write("<td class=\"tblcell\" width=\"10\">&nbsp;</td>");
                // The header is taken from the first record only. For RowIndex values 1,2,3,1,2,3
                // it writes the first three names and then stops.
                for (var i = 0; i < definition.PowershellResults.Count; i++)
                {
                    if (i > 0 && definition.PowershellResults[i].RowIndex == 1) { break; }
                    writer.Write("<td class=\"tblcell\" style=\"white-space: nowrap\" valign=\"middle\">" + HttpUtility.HtmlEncode(definition.PowershellResults[i].Name) + "</td>");
                }
                writer.Write("<td class=\"tblcell\" width=\"100%\">&nbsp;</td>");
                writer.Write("</tr>");
                writer.Write("<tr>");
                writer.Write("<td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">");
                writer.Write("<img alt=\"\" src=\"" + General.PathPrefix() + "images/" + definition.GetIcon + "\" width=\"16\" height=\"16\" align=\"absbottom\"/>");
                writer.Write("</td>");
                for (var i = 0; i < definition.PowershellResults.Count; i++)
                {
                    // A later RowIndex of 1 starts a new record: the code closes the current row
                    // with a spacer and opens a new row with the icon. For RowIndex 1,2,1,2, the
                    // second row is opened at i=2 with impair 2, so it gets class "ne".
                    if (i > 0 && definition.PowershellResults[i].RowIndex == 1)
                    {
                        writer.Write("<td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>");
                        impair++;
                        writer.Write("</tr><tr ");
                        if (impair % 2 == 0)
                        {
                            writer.Write("class=\"ne\"");
                        }
                        writer.Write(">");
                        writer.Write("<td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">");
                        writer.Write("<img alt=\"\" src=\"" + General.PathPrefix() + "images/" + definition.GetIcon + "\" width=\"16\" height=\"16\" align=\"absbottom\"/>");
                        writer.Write("</td>");
                    }
                    writer.Write("<td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">");
                    writer.Write(HttpUtility.HtmlEncode(definition.PowershellResults[i].Value));
                    writer.Write("</td>");
                }
                // Closes the last record's row, which the loop leaves open.
                writer.Write("<td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>");
                writer.Write("</tr>");
                writer.Write("</table>");
                writer.Write("</td></tr>");
            }
        }
        writer.Write("</table>");

        if (License.HasAccessToFeatures() && definition == null)
        {
            writer.Write("<div style=\"padding: 10px;\">No information found.</div>");
        }

        // Server.Execute runs the feature-error page inline and adds its output after the menus
        // already written; the feature is passed as its integer value.
        if (!License.HasAccessToFeatures())
        {
            Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)Miletra.FeatureToggles.Feature.UnlimitedAssets).ToString() + "&assetpage=1");
        }
    }
}
