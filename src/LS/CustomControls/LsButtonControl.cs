// A button-styled link (class "btn") with an optional icon; a disabled one carries disabled="disabled" as the page's scripts check.
using System.Web;

namespace LS.CustomControls
{
    public class LsButtonControl : LsControl
    {
        public string Text { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
        public bool IsDisabled { get; set; }
        public LsIconControl Icon { get; set; }

        public override string ToString() =>
            "<a href=\"" + HttpUtility.HtmlAttributeEncode(string.IsNullOrEmpty(Link) ? "#" : Link) + "\" class=\"btn\"" + CommonAttributes() +
            (string.IsNullOrEmpty(Title) ? "" : " title=\"" + HttpUtility.HtmlAttributeEncode(Title) + "\"") + (IsDisabled ? " disabled=\"disabled\"" : "") + ">" +
            (Icon == null ? "" : Icon + "&nbsp;") + HttpUtility.HtmlEncode(Text) + "</a>";
    }
}
