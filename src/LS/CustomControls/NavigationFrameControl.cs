// A titled block of navigation links in the left navigation; hidden when the user lacks its permission or no
// link is visible.
using System.Linq;
using System.Text;
using System.Web;

namespace LS.CustomControls
{
    public class NavigationFrameControl : LsControl
    {
        public string Text { get; set; }
        public LsControl[] Links { get; set; } = new LsControl[0];
        public Enums.Permission? Permission { get; set; }
        public bool SpecialRequirements { get; set; } = true;

        public override string ToString()
        {
            if (!SpecialRequirements || !Allowed(Permission)) return "";
            var links = Links.Select(l => l.ToString()).Where(l => l.Length > 0).ToList();
            if (links.Count == 0) return "";
            var sb = new StringBuilder("<div class=\"navigationFrame\"").Append(CommonAttributes()).Append("><div class=\"navigationFrameTitle\">")
                .Append(HttpUtility.HtmlEncode(Text)).Append("</div><ul>");
            foreach (var l in links) sb.Append("<li>").Append(l).Append("</li>");
            return sb.Append("</ul></div>").ToString();
        }
    }
}
