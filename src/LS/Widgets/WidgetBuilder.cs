// Builds the HTML of the tree widgets (the Azure and Chrome OS overviews) from their print items: the overview as nested
// blocks with an expander per node that has children, asset nodes linked to the asset page and report nodes to the report
// they name; the settings as nested check boxes posted under each option's name.
using System.Collections.Generic;
using System.Text;
using System.Web;
using LS.Models.WidgetBuilder;

namespace LS.Widgets
{
    public class WidgetBuilder
    {
        public string PrintDisplayItems(List<DisplayPrintItem> items)
        {
            var sb = new StringBuilder();
            foreach (var item in items) AppendDisplayItem(sb, item);
            return sb.ToString();
        }

        /// <summary>The tree of <paramref name="items"/> (WR-13: the MIB browser's nodes); <paramref name="level"/> is the depth of the first
        /// items, each level indented as the nested blocks are.</summary>
        public string RenderDisplayPrintItems(List<DisplayPrintItem> items, int level)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < level; i++) sb.Append("<div style=\"padding-left: 12px;\">");
            sb.Append(PrintDisplayItems(items));
            for (var i = 0; i < level; i++) sb.Append("</div>");
            return sb.ToString();
        }

        public string PrintConfigurationItems(List<ConfigurationPrintItem> items, int tabControlId)
        {
            var sb = new StringBuilder();
            foreach (var item in items) AppendConfigurationItem(sb, item, tabControlId);
            return sb.ToString();
        }

        private static void AppendDisplayItem(StringBuilder sb, DisplayPrintItem item)
        {
            sb.Append("<div class=\"treeitem\" style=\"padding-left: 12px;").Append(item.Show ? "" : " display: none;").Append("\">");
            if (item.Children.Count > 0)
                sb.Append("<img class=\"treeexpander\" data-collapsed=\"").Append(item.IsToggleOpen ? "0" : "1").Append("\" src=\"").Append(General.PathPrefix())
                  .Append(item.IsToggleOpen ? "images/collapse.gif" : "images/expand.gif").Append("\" width=\"9\" height=\"9\" /> ");
            if (!string.IsNullOrEmpty(item.IconPath))
                sb.Append("<img src=\"").Append(General.PathPrefix()).Append("images/").Append(HttpUtility.HtmlAttributeEncode(item.IconPath)).Append("\" width=\"16\" height=\"16\" /> ");
            if (item.IsAsset)
                sb.Append("<a href=\"").Append(General.PathPrefix()).Append("asset.aspx?AssetID=").Append(item.AssetId).Append("\" class=\"popup\" rel=\"")
                  .Append(item.AssetId).Append("\">").Append(HttpUtility.HtmlEncode(item.Text)).Append("</a>");
            else if (!string.IsNullOrEmpty(item.ReportName))
            {
                sb.Append("<a href=\"").Append(General.PathPrefix()).Append("Report/report.aspx?det=").Append(HttpUtility.UrlEncode(item.ReportName))
                  .Append("&amp;title=").Append(HttpUtility.UrlEncode(item.ReportTitle ?? item.Text));
                if (!string.IsNullOrEmpty(item.ReportVariable))
                    sb.Append("&amp;").Append(HttpUtility.UrlEncode(item.ReportVariable)).Append("=").Append(HttpUtility.UrlEncode(item.ReportValue ?? item.Text));
                sb.Append("\">").Append(HttpUtility.HtmlEncode(item.Text)).Append("</a>");
            }
            else
                sb.Append(HttpUtility.HtmlEncode(item.Text));
            if (item.Children.Count > 0)
            {
                sb.Append("<div class=\"treechildren\"").Append(item.IsToggleOpen ? "" : " style=\"display: none;\"").Append(">");
                foreach (var child in item.Children) AppendDisplayItem(sb, child);
                sb.Append("</div>");
            }
            sb.Append("</div>");
        }

        private static void AppendConfigurationItem(StringBuilder sb, ConfigurationPrintItem item, int tabControlId)
        {
            var id = HttpUtility.HtmlAttributeEncode(item.Name) + tabControlId;
            sb.Append("<div style=\"padding-left: 12px;\"><input type=\"checkbox\" name=\"").Append(HttpUtility.HtmlAttributeEncode(item.Name)).Append("\" id=\"")
              .Append(id).Append("\"").Append(item.IsChecked ? " checked=\"checked\"" : "").Append(" /> ");
            if (!string.IsNullOrEmpty(item.IconPath))
                sb.Append("<img src=\"").Append(General.PathPrefix()).Append("images/").Append(HttpUtility.HtmlAttributeEncode(item.IconPath)).Append("\" width=\"16\" height=\"16\" /> ");
            sb.Append("<label for=\"").Append(id).Append("\">").Append(HttpUtility.HtmlEncode(Tr.Do(item.Text))).Append("</label>");
            foreach (var child in item.Children) AppendConfigurationItem(sb, child, tabControlId);
            sb.Append("</div>");
        }
    }
}
