// Password box of the login form: a real password input named RealName (posted, read by the login) and, shown over
// it, a look-alike input FakeName; a click on "show" swaps them. Enter in the box clicks the Trigger button.
using System.Web;
using System.Web.UI;

namespace LS.CustomControls
{
    public class LsPasswordControl : Control
    {
        public string RealName { get; set; }
        public string FakeName { get; set; }
        public string Trigger { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            var real = HttpUtility.HtmlAttributeEncode(RealName);
            var fake = HttpUtility.HtmlAttributeEncode(FakeName);
            writer.Write("<div class=\"LsPasswordControl\" style=\"position: relative;\">");
            writer.Write("<input type=\"password\" id=\"" + real + "\" name=\"" + real + "\" class=\"" + fake + "\" autocomplete=\"off\" placeholder=\"Password\" data-trigger=\"" + HttpUtility.HtmlAttributeEncode(Trigger) + "\" style=\"width: 100%;\" />");
            writer.Write("<input type=\"text\" id=\"" + fake + "\" class=\"" + fake + "\" autocomplete=\"off\" style=\"display: none; width: 100%;\" />");
            writer.Write("<span class=\"makePassVisible\" style=\"position: absolute; right: 8px; cursor: pointer;\">&#128065;</span>");
            writer.Write("</div>");
        }
    }
}
