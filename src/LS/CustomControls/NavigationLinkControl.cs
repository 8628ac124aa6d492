// A link of the left navigation and of the menus: icon and text, shown only to users with its permission.
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace LS.CustomControls
{
    public class NavigationLinkControl : LsControl
    {
        public string Text { get; set; }
        public string Link { get; set; }
        public string Image { get; set; }
        public string ImageLocation { get; set; }
        public string ImageClass { get; set; }
        public string CssClass { get; set; }
        /// <summary>Shown as a button (class "btn").</summary>
        public bool IsButton { get; set; }
        public string Rel { get; set; }
        public string PopupId { get; set; }
        public bool PopupBottomDrop { get; set; }
        public bool IsCloud { get; set; }
        public int? AmountOfRowsInReport { get; set; }
        public Enums.Permission? Permission { get; set; }
        /// <summary>Extra condition besides the permission; false hides the link.</summary>
        public bool SpecialRequirements { get; set; } = true;
        public Dictionary<string, string> ExtraAttributes { get; set; }

        public bool Visible => SpecialRequirements && Allowed(Permission);

        public override string ToString()
        {
            if (!Visible) return "";
            var sb = new StringBuilder("<a href=\"").Append(HttpUtility.HtmlAttributeEncode(Link ?? "#")).Append('"');
            var css = ((CssClass ?? "") + (IsButton ? " btn" : "")).Trim();
            if (css.Length > 0) sb.Append(" class=\"").Append(HttpUtility.HtmlAttributeEncode(css)).Append('"');
            if (!string.IsNullOrEmpty(Rel)) sb.Append(" rel=\"").Append(HttpUtility.HtmlAttributeEncode(Rel)).Append('"');
            if (!string.IsNullOrEmpty(PopupId)) sb.Append(" data-popup=\"").Append(HttpUtility.HtmlAttributeEncode(PopupId)).Append('"');
            if (ExtraAttributes != null)
                foreach (var a in ExtraAttributes)
                    if (!string.IsNullOrEmpty(a.Value)) sb.Append(' ').Append(a.Key).Append("=\"").Append(HttpUtility.HtmlAttributeEncode(a.Value)).Append('"');
            sb.Append(CommonAttributes()).Append('>');
            if (!string.IsNullOrEmpty(Image))
                sb.Append(new LsIconControl(Image, "", 16, ImageClass, ImageLocation, "", ""));
            sb.Append("<span>").Append(HttpUtility.HtmlEncode(Text));
            if (AmountOfRowsInReport.HasValue) sb.Append(" (").Append(AmountOfRowsInReport.Value).Append(')');
            return sb.Append("</span></a>").ToString();
        }
    }
}
