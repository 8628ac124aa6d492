// A button-styled link (class btn) with an optional icon before its text; the pages' scripts bind to its id.
using System.Web;

namespace LS.CustomControls
{
    public class LsButtonControl : LsControl
    {
        public string Text { get; set; }
        public LsIconControl Icon { get; set; }

        public override string ToString() =>
            "<a href=\"#\" class=\"btn\"" + CommonAttributes() + ">" + (Icon == null ? "" : Icon + "&nbsp;") + HttpUtility.HtmlEncode(Text) + "</a>";
    }
}
