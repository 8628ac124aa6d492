// A row of tabs (the asset actions' user picker, scanning and cache pages, the Office 365 organization page, a tab per
// server): one div per tab (class selectedtab for the one named Selected, else unselectedtab, id from Ids), each of three
// parts (left edge image, the link with its icon and name, right edge image), as the pages' scripts address them
// (div:first-child img, div:nth-child(2), div:nth-child(3) img, a[href], .selectedtab a:first-child); the chosen tab is
// drawn white (in dark mode its parts carry active-dark-tab). A tab links to Links[i] where the page gives links (without
// Ids, a tab per server: its id is then Tab_<name> and the chosen one also carries selectedServertab, as the server pages' scripts
// find them), else the page's script switches tabs; DeleteLinks[i] adds a delete link of class DeleteClass. Icons[i] (the
// last one for the rest) is drawn before each name.
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace LS.CustomControls
{
    public class LsTabsControl : LsControl
    {
        public string Selected { get; set; }
        public string DeleteClass { get; set; }
        public List<string> Names { get; set; } = new List<string>();
        public List<string> Ids { get; set; } = new List<string>();
        public List<string> Icons { get; set; } = new List<string>();
        public List<string> Links { get; set; } = new List<string>();
        public List<string> DeleteLinks { get; set; } = new List<string>();

        public override string ToString()
        {
            var html = new StringBuilder("<div class=\"lstabs\"" + CommonAttributes() + ">");
            var dark = User.Current().DarkMode;
            for (var i = 0; i < Names.Count; i++)
            {
                var selected = Names[i] == Selected;
                var w = selected && !dark ? "w" : "";
                var part = "<div" + (selected && dark ? " class=\"active-dark-tab\"" : "") + " style=\"float: left;";
                var serverTab = Ids.Count == 0 && i < Links.Count;
                var id = i < Ids.Count ? Ids[i] : serverTab ? "Tab_" + Names[i] : null;
                html.Append("<div class=\"" + (selected ? "selectedtab" + (serverTab ? " selectedServertab" : "") : "unselectedtab") + "\"" +
                            (id != null ? " id=\"" + HttpUtility.HtmlAttributeEncode(id) + "\"" : "") + " style=\"float: left;\">")
                    .Append(part + "\"><img src=\"" + General.PathPrefix() + "images/tabl" + w + ".png\" alt=\"\" /></div>")
                    .Append(part + " background-image: url(" + General.PathPrefix() + "images/tabback" + w + ".png)\"><a href=\"" +
                            HttpUtility.HtmlAttributeEncode(i < Links.Count ? Links[i] : "#") + "\">" + (Icons.Count > 0 ? new LsIconControl(Icons[System.Math.Min(i, Icons.Count - 1)]).ToString() + " " : "") + HttpUtility.HtmlEncode(Names[i]) + "</a>" +
                            (i < DeleteLinks.Count ? "<a href=\"" + DeleteLinks[i] + "\" class=\"" + HttpUtility.HtmlAttributeEncode(DeleteClass) + "\" title=\"Delete\">" + new LsIconControl("delete16.png") { Size = 10 } + "</a>" : "") + "</div>")
                    .Append(part + "\"><img src=\"" + General.PathPrefix() + "images/tabr" + w + ".png\" alt=\"\" /></div></div>");
            }
            return html.Append("</div>").ToString();
        }
    }
}
