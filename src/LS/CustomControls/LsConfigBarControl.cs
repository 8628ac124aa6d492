// The title bar above a page's content, with a link to its online help.
using System.Web;

namespace LS.CustomControls
{
    public class LsConfigBarControl : LsControl
    {
        public string Title { get; set; }
        public string OnlineHelp { get; set; }
        /// <summary>Distance from the top in pixels (0 leaves the default), or true: the page's top bar (pages set either).</summary>
        public BarTop Top { get; set; }
        /// <summary>An anchor before the bar that links on the page jump to (its id and style).</summary>
        public string GotoId { get; set; }
        public string GotoStyle { get; set; }

        public struct BarTop
        {
            public int Pixels; public bool AtTop;
            public static implicit operator BarTop(int pixels) => new BarTop { Pixels = pixels };
            public static implicit operator BarTop(bool atTop) => new BarTop { AtTop = atTop };
            public static implicit operator int(BarTop top) => top.Pixels;
        }

        public override string ToString()
        {
            var style = (Top > 0 ? "top: " + Top.Pixels + "px;" : "") + (CustomStyle ?? "");
            return (string.IsNullOrEmpty(GotoId) ? "" : "<a id=\"" + HttpUtility.HtmlAttributeEncode(GotoId) + "\" style=\"" + HttpUtility.HtmlAttributeEncode(GotoStyle ?? "") + "\"></a>") +
                   "<div class=\"configbar" + (Top.AtTop ? " top" : "") + "\"" + (string.IsNullOrEmpty(ID) ? "" : " id=\"" + HttpUtility.HtmlAttributeEncode(ID) + "\"") +
                   (style.Length > 0 ? " style=\"" + HttpUtility.HtmlAttributeEncode(style) + "\"" : "") +
                   (string.IsNullOrEmpty(CypressAttribute) ? "" : " data-cy=\"" + HttpUtility.HtmlAttributeEncode(CypressAttribute) + "\"") +
                   "><span class=\"configbartitle\">" + HttpUtility.HtmlEncode(Title) + "</span>" +
                   (string.IsNullOrEmpty(OnlineHelp) ? "" : "<a class=\"onlinehelp\" href=\"" + HttpUtility.HtmlAttributeEncode(OnlineHelp) + "\" target=\"_blank\">Help</a>") +
                   "</div>";
        }
    }
}
