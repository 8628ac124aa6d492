// A frame of a navigation-bar menu box: a heading with its links, a search field, or (FlyoutId set) a row that opens
// the flyout list of that id in the box's right column. A frame is left out for users without its Permission and when
// SpecialRequirements is false.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using LS.Enums;

namespace LS.CustomControls.NavBar
{
    public class NavBarFrameControl
    {
        public string Text { get; set; }
        public Permission? Permission { get; set; }
        public bool SpecialRequirements { get; set; } = true;
        public List<NavBarFrameLinkControl> Links { get; set; } = new List<NavBarFrameLinkControl>();
        public string FlyoutId { get; set; }
        public int FlyoutWidth { get; set; }
        public string CssClass { get; set; }
        public int? AmountOfRowsInReport { get; set; }
        public string SearchId { get; set; }
        public string SearchLabelId { get; set; }

        public bool Visible => SpecialRequirements && (Permission == null || User.Current().IsInRole(Permission.Value));

        public override string ToString()
        {
            if (!Visible) return "";
            var html = new StringBuilder("<div class=\"navbar-frame\">");
            if (!string.IsNullOrEmpty(FlyoutId))
            {
                html.Append("<a class=\"").Append(HttpUtility.HtmlAttributeEncode(CssClass ?? "")).Append("\" data-flyout=\"").Append(HttpUtility.HtmlAttributeEncode(FlyoutId)).Append('"');
                if (FlyoutWidth > 0) html.Append(" data-flyoutwidth=\"").Append(FlyoutWidth).Append('"');
                html.Append("><span class=\"nav-text\">").Append(HttpUtility.HtmlEncode(Text)).Append("</span>");
                if (AmountOfRowsInReport != null) html.Append("<span class=\"nav-amount navigation-amount\">").Append(AmountOfRowsInReport.Value).Append("</span>");
                html.Append("<span class=\"nav-chevron\"><img src=\"").Append(General.PathPrefix()).Append("images/chevron-right.png\" width=\"8\" height=\"8\" alt=\"\" /></span></a>");
            }
            else
            {
                if (!string.IsNullOrEmpty(Text)) html.Append("<span>").Append(HttpUtility.HtmlEncode(Text)).Append("</span>");
                if (!string.IsNullOrEmpty(SearchId))
                    html.Append("<input type=\"text\" class=\"navbar-search\" id=\"").Append(HttpUtility.HtmlAttributeEncode(SearchId)).Append("\" />")
                        .Append("<span class=\"navbar-search-label\" id=\"").Append(HttpUtility.HtmlAttributeEncode(SearchLabelId ?? "")).Append("\"></span>");
                foreach (var link in Links ?? Enumerable.Empty<NavBarFrameLinkControl>()) html.Append(link);
            }
            return html.Append("</div>").ToString();
        }
    }
}
