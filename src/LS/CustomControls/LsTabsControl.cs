// A row of tabs (the asset actions' user picker, scanning pages, the Office 365 organization page, a tab per server): each
// tab is an anchor with the tab's id (Ids), class selectedtab or unselectedtab, and three parts the pages' scripts restyle
// when another tab is chosen: the left edge image, the middle (its background image holds the icon, Icons[i] or the last
// one for the rest, and the name) and the right edge image; the chosen tab is drawn white (in dark mode its parts carry
// active-dark-tab). A tab links to Links[i] where the page gives links; else the page's script switches tabs.
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace LS.CustomControls
{
    public class LsTabsControl : LsControl
    {
        /// <summary>Name of the tab shown as chosen.</summary>
        public string Selected { get; set; }
        public List<string> Names { get; set; } = new List<string>();
        /// <summary>Address of each tab, where a tab opens another page.</summary>
        public List<string> Links { get; set; } = new List<string>();
        /// <summary>Icon of each tab, a file under images/.</summary>
        public List<string> Icons { get; set; } = new List<string>();
        /// <summary>Element id of each tab, the scripts' handle on it.</summary>
        public List<string> Ids { get; set; } = new List<string>();

        public override string ToString()
        {
            var dark = User.Current().DarkMode;
            var images = General.PathPrefix() + "images/";
            var html = new StringBuilder("<div class=\"lstabs\"" + CommonAttributes() + ">");
            for (var i = 0; i < Names.Count; i++)
            {
                var chosen = Names[i] == Selected;
                var w = chosen && !dark ? "w" : "";
                var partClass = chosen && dark ? " class=\"active-dark-tab\"" : "";
                html.Append("<a href=\"" + HttpUtility.HtmlAttributeEncode(i < Links.Count ? Links[i] : "#") + "\" class=\"" + (chosen ? "selectedtab" : "unselectedtab") + "\"" +
                            (i < Ids.Count ? " id=\"" + HttpUtility.HtmlAttributeEncode(Ids[i]) + "\"" : "") + " style=\"float: left;\">")
                    .Append("<div" + partClass + " style=\"float: left;\"><img src=\"" + images + "tabl" + w + ".png\" alt=\"\"/></div>")
                    .Append("<div" + partClass + " style=\"float: left; background-image: url(" + images + "tabback" + w + ".png);\">")
                    .Append(Icons.Count > 0 ? "<img src=\"" + images + HttpUtility.HtmlAttributeEncode(Icons[System.Math.Min(i, Icons.Count - 1)]) + "\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/>&nbsp;" : "")
                    .Append(HttpUtility.HtmlEncode(Names[i]) + "</div>")
                    .Append("<div" + partClass + " style=\"float: left;\"><img src=\"" + images + "tabr" + w + ".png\" alt=\"\"/></div></a>");
            }
            return html.Append("</div>").ToString();
        }
    }
}
