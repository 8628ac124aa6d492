// A link drawn as a button (class "btn"), with an optional icon before its text; a disabled one gets the class "disabled" and
// disabled="disabled", as the pages' scripts check.
using System.Web;

namespace LS.CustomControls
{
    public class LsButtonControl : LsControl
    {
        public string Text { get; set; }
        public string Link { get; set; }
        public string Title { get; set; }
        public string Class { get; set; }
        public string Rel { get; set; }
        public LsIconControl Icon { get; set; }
        public bool IsDisabled { get; set; }

        public override string ToString() =>
            "<a href=\"" + HttpUtility.HtmlAttributeEncode(string.IsNullOrEmpty(Link) ? "#" : Link) + "\" class=\"btn" + (string.IsNullOrEmpty(Class) ? "" : " " + HttpUtility.HtmlAttributeEncode(Class)) +
            (IsDisabled ? " disabled" : "") + "\"" + CommonAttributes() +
            (string.IsNullOrEmpty(Title) ? "" : " title=\"" + HttpUtility.HtmlAttributeEncode(Title) + "\"") +
            (string.IsNullOrEmpty(Rel) ? "" : " rel=\"" + HttpUtility.HtmlAttributeEncode(Rel) + "\"") + (IsDisabled ? " disabled=\"disabled\"" : "") + ">" +
            (Icon == null ? "" : Icon + "&nbsp;") + HttpUtility.HtmlEncode(Text) + "</a>";
    }
}
