// A row of tabs (one per name, linking to Links[i]); the Selected one is marked, each may carry a delete link (DeleteClass).
// Icons: one per tab, or one for all.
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
        public List<string> Links { get; set; } = new List<string>();
        public List<string> DeleteLinks { get; set; } = new List<string>();
        public List<string> Icons { get; set; } = new List<string>();

        public override string ToString()
        {
            var html = new StringBuilder("<ul class=\"lstabs\"" + CommonAttributes() + ">");
            for (int i = 0; i < Names.Count; i++)
            {
                string name = Names[i];
                bool selected = string.Equals(name, Selected, System.StringComparison.OrdinalIgnoreCase);
                string icon = Icons.Count == 0 ? null : Icons[i < Icons.Count ? i : 0];
                html.Append("<li id=\"Tab_" + HttpUtility.HtmlAttributeEncode(name) + "\"" + (selected ? " class=\"selectedServertab\"" : "") + ">");
                html.Append("<a href=\"" + HttpUtility.HtmlAttributeEncode(i < Links.Count ? Links[i] : "#") + "\">");
                if (icon != null) html.Append(new LsIconControl(icon)).Append("&nbsp;");
                html.Append(HttpUtility.HtmlEncode(name)).Append("</a>");
                if (i < DeleteLinks.Count)
                    html.Append("<a href=\"" + DeleteLinks[i] + "\" class=\"" + HttpUtility.HtmlAttributeEncode(DeleteClass) + "\" title=\"Delete\">" + new LsIconControl("delete16.png") { Size = 10 } + "</a>");
                html.Append("</li>");
            }
            return html.Append("</ul>").ToString();
        }
    }
}
