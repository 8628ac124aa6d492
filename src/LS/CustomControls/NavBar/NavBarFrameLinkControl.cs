// A link in a navigation-bar frame or flyout list: icon, text and, for report links, the report's row count. A link
// to a report with no rows is shown inactive (no target) unless KeepEmptyRowsLink. Left out for users without its
// Permission and when SpecialRequirements is false.
using System.Text;
using System.Web;
using LS.Enums;

namespace LS.CustomControls.NavBar
{
    public class NavBarFrameLinkControl
    {
        public string ID { get; set; }
        public string Text { get; set; }
        public string Link { get; set; }
        public string Image { get; set; }
        public string ImageClass { get; set; }
        public string Class { get; set; }
        public string Rel { get; set; }
        public string CypressAttribute { get; set; }
        public int? AmountOfRowsInReport { get; set; }
        public bool KeepEmptyRowsLink { get; set; }
        public bool DefaultSelected { get; set; }
        public bool OpenInNewTab { get; set; }
        public bool IsNew { get; set; }
        public bool IsCloud { get; set; }
        public Permission? Permission { get; set; }
        public bool SpecialRequirements { get; set; } = true;

        public override string ToString()
        {
            if (!SpecialRequirements || Permission != null && !User.Current().IsInRole(Permission.Value)) return "";
            var inactive = AmountOfRowsInReport == 0 && !KeepEmptyRowsLink;
            var html = new StringBuilder("<div class=\"navbar-link").Append(inactive ? " inactive-link" : "").Append('"');
            if (!string.IsNullOrEmpty(ID)) html.Append(" id=\"").Append(HttpUtility.HtmlAttributeEncode(ID)).Append('"');
            html.Append("><a");
            if (!inactive) html.Append(" href=\"").Append(HttpUtility.HtmlAttributeEncode(string.IsNullOrEmpty(Link) ? "#" : Link)).Append('"');
            if (OpenInNewTab) html.Append(" target=\"_blank\"");
            var cssClass = ((Class ?? "") + (DefaultSelected ? " selected" : "")).Trim();
            if (cssClass.Length > 0) html.Append(" class=\"").Append(HttpUtility.HtmlAttributeEncode(cssClass)).Append('"');
            if (!string.IsNullOrEmpty(Rel)) html.Append(" rel=\"").Append(HttpUtility.HtmlAttributeEncode(Rel)).Append('"');
            if (!string.IsNullOrEmpty(CypressAttribute)) html.Append(" data-cy=\"").Append(HttpUtility.HtmlAttributeEncode(CypressAttribute)).Append('"');
            html.Append("><span class=\"nav-icon\">");
            if (!string.IsNullOrEmpty(Image))
            {
                html.Append("<img src=\"").Append(General.PathPrefix()).Append("images/").Append(HttpUtility.HtmlAttributeEncode(Image)).Append("\" width=\"12\" height=\"12\" alt=\"\"");
                if (!string.IsNullOrEmpty(ImageClass)) html.Append(" class=\"").Append(HttpUtility.HtmlAttributeEncode(ImageClass)).Append('"');
                html.Append(" />");
            }
            html.Append("</span><span class=\"nav-text\">").Append(HttpUtility.HtmlEncode(Text)).Append("</span>");
            if (IsNew) html.Append("<span class=\"newMenuItem\">").Append(HttpUtility.HtmlEncode(Tr.Do("New"))).Append("</span>");
            if (IsCloud) html.Append("<span class=\"cloudMenuItem\"><img src=\"").Append(General.PathPrefix()).Append("images/cloud12.png\" width=\"12\" height=\"12\" alt=\"\" /></span>");
            if (AmountOfRowsInReport != null) html.Append("<span class=\"nav-amount navigation-amount\">").Append(AmountOfRowsInReport.Value).Append("</span>");
            return html.Append("</a></div>").ToString();
        }
    }
}
