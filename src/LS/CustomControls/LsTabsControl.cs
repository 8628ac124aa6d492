// A row of tabs: one div per tab (class selectedtab for the one named Selected, else unselectedtab, id from Ids),
// each of three parts (left edge image, the link with its icon and name, right edge image), as the pages' scripts
// address them (div:first-child img, div:nth-child(2), div:nth-child(3) img, a[href]).
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace LS.CustomControls
{
    public class LsTabsControl : LsControl
    {
        public string Selected { get; set; }
        public List<string> Names { get; set; } = new List<string>();
        public List<string> Ids { get; set; } = new List<string>();
        public List<string> Icons { get; set; } = new List<string>();
        public List<string> Links { get; set; } = new List<string>();

        public override string ToString()
        {
            var html = new StringBuilder("<div" + CommonAttributes() + ">");
            var dark = User.Current().DarkMode;
            for (var i = 0; i < Names.Count; i++)
            {
                var selected = Names[i] == Selected;
                var w = selected && !dark ? "w" : "";
                html.Append("<div class=\"" + (selected ? "selectedtab" : "unselectedtab") + "\"" + (i < Ids.Count ? " id=\"" + HttpUtility.HtmlAttributeEncode(Ids[i]) + "\"" : "") + ">")
                    .Append("<div" + (selected && dark ? " class=\"active-dark-tab\"" : "") + "><img src=\"" + General.PathPrefix() + "images/tabl" + w + ".png\" alt=\"\" /></div>")
                    .Append("<div style=\"background-image: url(" + General.PathPrefix() + "images/tabback" + w + ".png)\"" + (selected && dark ? " class=\"active-dark-tab\"" : "") + "><a href=\"" +
                            HttpUtility.HtmlAttributeEncode(i < Links.Count ? Links[i] : "#") + "\">" + (i < Icons.Count ? new LsIconControl(Icons[i]).ToString() + " " : "") + HttpUtility.HtmlEncode(Names[i]) + "</a></div>")
                    .Append("<div" + (selected && dark ? " class=\"active-dark-tab\"" : "") + "><img src=\"" + General.PathPrefix() + "images/tabr" + w + ".png\" alt=\"\" /></div></div>");
            }
            return html.Append("</div>").ToString();
        }
    }
}
