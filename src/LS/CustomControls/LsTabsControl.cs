// A row of tabs (the Office 365 organization page): one div per tab, its id from Ids, holding a left edge image, the icon and
// name over the tab background, and a right edge image; the selected tab is drawn white (in dark mode it carries
// active-dark-tab). The page's script switches tabs by these classes and images.
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace LS.CustomControls
{
    public class LsTabsControl : LsControl
    {
        public string Selected { get; set; }
        public List<string> Names { get; set; } = new List<string>();
        public List<string> Icons { get; set; } = new List<string>();
        public List<string> Ids { get; set; } = new List<string>();

        public override string ToString()
        {
            var dark = User.Current().DarkMode;
            var prefix = General.PathPrefix() + "images/";
            var html = new StringBuilder("<div" + CommonAttributes() + ">");
            for (var i = 0; i < Names.Count; i++)
            {
                var selected = Names[i] == Selected;
                var white = selected && !dark ? "w" : "";
                html.Append("<div class=\"" + (selected ? "selectedtab" : "unselectedtab") + "\"" + (i < Ids.Count ? " id=\"" + HttpUtility.HtmlAttributeEncode(Ids[i]) + "\"" : "") + " style=\"float: left;\">")
                    .Append("<div style=\"float: left;\"" + (selected && dark ? " class=\"active-dark-tab\"" : "") + "><img src=\"" + prefix + "tabl" + white + ".png\" alt=\"\" /></div>")
                    .Append("<div style=\"float: left; background-image: url(" + prefix + "tabback" + white + ".png);\"" + (selected && dark ? " class=\"active-dark-tab\"" : "") + ">")
                    .Append(i < Icons.Count ? new LsIconControl(Icons[i]).ToString() + "&nbsp;" : "")
                    .Append("<a href=\"#\">" + HttpUtility.HtmlEncode(Names[i]) + "</a></div>")
                    .Append("<div style=\"float: left;\"" + (selected && dark ? " class=\"active-dark-tab\"" : "") + "><img src=\"" + prefix + "tabr" + white + ".png\" alt=\"\" /></div>")
                    .Append("</div>");
            }
            return html.Append("</div>").ToString();
        }
    }
}
