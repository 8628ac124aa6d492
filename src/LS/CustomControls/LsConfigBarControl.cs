// The title bar above a page's content, with a link to its online help.
using System.Web;

namespace LS.CustomControls
{
    public class LsConfigBarControl : LsControl
    {
        public string Title { get; set; }
        public string OnlineHelp { get; set; }
        /// <summary>Distance from the top in pixels; 0 leaves the default.</summary>
        public int Top { get; set; }

        public override string ToString()
        {
            var style = (Top > 0 ? "top: " + Top + "px;" : "") + (CustomStyle ?? "");
            return "<div class=\"configbar\"" + (string.IsNullOrEmpty(ID) ? "" : " id=\"" + HttpUtility.HtmlAttributeEncode(ID) + "\"") +
                   (style.Length > 0 ? " style=\"" + HttpUtility.HtmlAttributeEncode(style) + "\"" : "") +
                   (string.IsNullOrEmpty(CypressAttribute) ? "" : " data-cy=\"" + HttpUtility.HtmlAttributeEncode(CypressAttribute) + "\"") +
                   "><span class=\"configbartitle\">" + HttpUtility.HtmlEncode(Title) + "</span>" +
                   (string.IsNullOrEmpty(OnlineHelp) ? "" : "<a class=\"onlinehelp\" href=\"" + HttpUtility.HtmlAttributeEncode(OnlineHelp) + "\" target=\"_blank\">Help</a>") +
                   "</div>";
        }
    }
}
