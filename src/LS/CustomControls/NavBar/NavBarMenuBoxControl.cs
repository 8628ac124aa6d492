// The drop-down box of a navigation-bar entry: its frames in the left column and, per flyout id, the flyout list the
// frame of that id opens in the right column.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace LS.CustomControls.NavBar
{
    public class NavBarMenuBoxControl
    {
        public string MenuTitle { get; set; }
        public int MinimumListHeight { get; set; } = -1;
        public bool HasAutoWidth { get; set; }
        public List<NavBarFrameControl> Frames { get; set; } = new List<NavBarFrameControl>();
        public Dictionary<string, List<NavBarFrameLinkControl>> FlyoutLists { get; set; } = new Dictionary<string, List<NavBarFrameLinkControl>>();

        public override string ToString()
        {
            var html = new StringBuilder("<div class=\"menubox\" data-title=\"").Append(HttpUtility.HtmlAttributeEncode(MenuTitle ?? "")).Append('"');
            if (HasAutoWidth) html.Append(" style=\"width: auto;\"");
            html.Append("><div class=\"menubox-layout\"><div class=\"left-navbar-column\"><div class=\"navbar-frames-holder\"");
            if (MinimumListHeight > 0) html.Append(" style=\"min-height: ").Append(MinimumListHeight).Append("px;\"");
            html.Append('>');
            var frames = (Frames ?? new List<NavBarFrameControl>()).Where(f => f.Visible).ToList();
            foreach (var frame in frames) html.Append(frame);
            html.Append("</div></div>");
            // only the flyouts whose opening frame is shown
            foreach (var flyout in FlyoutLists ?? new Dictionary<string, List<NavBarFrameLinkControl>>())
            {
                var opener = frames.FirstOrDefault(f => f.FlyoutId == flyout.Key);
                if (opener == null) continue;
                html.Append("<div class=\"right-navbar-column\" id=\"").Append(HttpUtility.HtmlAttributeEncode(flyout.Key)).Append('"');
                if (opener.FlyoutWidth > 0) html.Append(" style=\"width: ").Append(opener.FlyoutWidth).Append("px;\"");
                html.Append("><div class=\"navigation-popup-list\">");
                foreach (var link in flyout.Value) html.Append(link);
                html.Append("</div></div>");
            }
            return html.Append("</div></div>").ToString();
        }
    }
}
