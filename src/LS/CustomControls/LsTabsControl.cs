// A row of tabs, one link each (Names[i] → Links[i]); the tab whose name is Selected is marked active. Icons[i] (the
// last one for the rest) is drawn before each name.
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

        public override string ToString()
        {
            var html = new StringBuilder("<ul class=\"lstabs\"" + CommonAttributes() + ">");
            for (var i = 0; i < Names.Count; i++)
            {
                var icon = Icons.Count == 0 ? null : Icons[System.Math.Min(i, Icons.Count - 1)];
                html.Append("<li" + (Names[i] == Selected ? " class=\"active\"" : "") + "><a href=\"" + HttpUtility.HtmlAttributeEncode(i < Links.Count ? Links[i] : "#") + "\">" +
                            (icon == null ? "" : "<img src=\"" + General.PathPrefix() + "images/" + HttpUtility.HtmlAttributeEncode(icon) + "\" width=\"16\" height=\"16\" /> ") +
                            HttpUtility.HtmlEncode(Names[i]) + "</a></li>");
            }
            return html.Append("</ul>").ToString();
        }
    }
}
