// A check box with its label; checked boxes post "on" under their id.
using System.Web;

namespace LS.CustomControls
{
    public class LsCheckBox : LsControl
    {
        public bool Checked { get; set; }
        public string Text { get; set; }
        /// <summary>The label follows the box (else it comes first).</summary>
        public bool TextAfter { get; set; }

        public LsCheckBox(string id, bool isChecked, string text, bool textAfter) { ID = id; Checked = isChecked; Text = text; TextAfter = textAfter; }

        public override string ToString()
        {
            var id = HttpUtility.HtmlAttributeEncode(ID);
            var box = "<input type=\"checkbox\" id=\"" + id + "\" name=\"" + id + "\"" + (Checked ? " checked=\"checked\"" : "") +
                      (string.IsNullOrEmpty(CustomStyle) ? "" : " style=\"" + HttpUtility.HtmlAttributeEncode(CustomStyle) + "\"") + " />";
            var label = "<label for=\"" + id + "\">" + HttpUtility.HtmlEncode(Text) + "</label>";
            return "<span class=\"lscheckbox\">" + (TextAfter ? box + label : label + box) + "</span>";
        }
    }
}
