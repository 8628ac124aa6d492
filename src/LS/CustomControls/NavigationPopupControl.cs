// A popup list of links opened from a left-navigation link whose PopupId names it (one link per scanning server).
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace LS.CustomControls
{
    public class NavigationPopupControl : LsControl
    {
        public string Image { get; set; }
        /// <summary>Link text → URL.</summary>
        public Dictionary<string, string> Links { get; set; } = new Dictionary<string, string>();

        public override string ToString()
        {
            var sb = new StringBuilder("<div class=\"navigationPopup\" style=\"display:none\"").Append(CommonAttributes()).Append("><ul>");
            foreach (var l in Links)
            {
                sb.Append("<li><a href=\"").Append(HttpUtility.HtmlAttributeEncode(l.Value)).Append("\">");
                if (!string.IsNullOrEmpty(Image)) sb.Append(new LsIconControl(Image, null, 16, null, "", "", ""));
                sb.Append("<span>").Append(HttpUtility.HtmlEncode(l.Key)).Append("</span></a></li>");
            }
            return sb.Append("</ul></div>").ToString();
        }
    }
}
