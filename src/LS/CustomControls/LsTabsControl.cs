// A row of tabs: one div per tab (its id from Ids), holding a left edge image, the icon (Icons[i], the last one for the
// rest) and name over the tab background, and a right edge image; the tab whose name is Selected is drawn white (in dark
// mode it carries active-dark-tab). A name links to Links[i] where the page gives links (a tab per server); else the
// page's script switches tabs by these classes and ids.
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace LS.CustomControls
{
    public class LsTabsControl : LsControl
    {
        public string Selected { get; set; }
        public List<string> Names { get; set; } = new List<string>();
        public List<string> Links { get; set; } = new List<string>();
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
                var edge = "<div style=\"float: left;\"" + (selected && dark ? " class=\"active-dark-tab\"" : "") + ">";
                html.Append("<div class=\"" + (selected ? "selectedtab" : "unselectedtab") + "\"" + (i < Ids.Count ? " id=\"" + HttpUtility.HtmlAttributeEncode(Ids[i]) + "\"" : "") + " style=\"float: left;\">")
                    .Append(edge + "<img src=\"" + prefix + "tabl" + white + ".png\" alt=\"\" /></div>")
                    .Append("<div style=\"float: left; background-image: url(" + prefix + "tabback" + white + ".png);\"" + (selected && dark ? " class=\"active-dark-tab\"" : "") + ">")
                    .Append(Icons.Count > 0 ? new LsIconControl(Icons[System.Math.Min(i, Icons.Count - 1)]).ToString() + "&nbsp;" : "")
                    .Append("<a href=\"" + HttpUtility.HtmlAttributeEncode(i < Links.Count ? Links[i] : "#") + "\">" + HttpUtility.HtmlEncode(Names[i]) + "</a></div>")
                    .Append(edge + "<img src=\"" + prefix + "tabr" + white + ".png\" alt=\"\" /></div>")
                    .Append("</div>");
            }
            return html.Append("</div>").ToString();
        }
    }
}
