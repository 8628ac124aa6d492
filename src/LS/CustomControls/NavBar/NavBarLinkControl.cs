// A top-level entry of the navigation bar (MainMaster/NavBar.aspx): icon and title linking to the area's start page.
// Written out by ToString(); nothing is written when SpecialRequirements is false.
using System.Text;
using System.Web;

namespace LS.CustomControls.NavBar
{
    public class NavBarLinkControl
    {
        public string Image { get; set; }
        public string Text { get; set; }
        public string Link { get; set; }
        public bool OpenInNewTab { get; set; }
        public bool IsNew { get; set; }
        public string Class { get; set; }
        public string Rel { get; set; }
        public bool SpecialRequirements { get; set; } = true;

        public NavBarLinkControl() { }

        public NavBarLinkControl(string image, string text, string link) : this(image, text, link, false, false) { }

        public NavBarLinkControl(string image, string text, string link, bool openInNewTab, bool isNew)
        {
            Image = image;
            Text = text;
            Link = link;
            OpenInNewTab = openInNewTab;
            IsNew = isNew;
        }

        public override string ToString()
        {
            if (!SpecialRequirements) return "";
            var html = new StringBuilder("<a href=\"").Append(HttpUtility.HtmlAttributeEncode(Link ?? "#")).Append('"');
            if (OpenInNewTab) html.Append(" target=\"_blank\" rel=\"noopener\"");
            else if (!string.IsNullOrEmpty(Rel)) html.Append(" rel=\"").Append(HttpUtility.HtmlAttributeEncode(Rel)).Append('"');
            if (!string.IsNullOrEmpty(Class)) html.Append(" class=\"").Append(HttpUtility.HtmlAttributeEncode(Class)).Append('"');
            html.Append("><span class=\"wspan\">");
            if (!string.IsNullOrEmpty(Image))
                html.Append("<img src=\"").Append(General.PathPrefix()).Append("images/").Append(HttpUtility.HtmlAttributeEncode(Image)).Append("\" width=\"12\" height=\"12\" alt=\"\" />");
            html.Append("<span>").Append(HttpUtility.HtmlEncode(Text)).Append("</span>");
            if (IsNew) html.Append("<span class=\"newMenuItem\">").Append(HttpUtility.HtmlEncode(Tr.Do("New"))).Append("</span>");
            return html.Append("</span></a>").ToString();
        }
    }
}
