// An icon image of the console's image folders (images/, or the site folder ImageLocation names: img/, actions).
using System.Web;

namespace LS.CustomControls
{
    public class LsIconControl : LsControl
    {
        public string Image { get; set; }
        public string ImageLocation { get; set; }
        public int Size { get; set; } = 16;
        public string Tooltip { get; set; }
        public bool NoBottomFix { get; set; }
        public string CssClass { get; set; }
        public string CustomClass { get => CssClass; set => CssClass = value; }

        public LsIconControl() { }

        public LsIconControl(string image) { Image = image; }

        public LsIconControl(string image, string customStyle, int size, string cssClass, string imageLocation, string tooltip, string id) // the callers give the style second (169: "padding-top: 2px;")
        {
            Image = image; ImageLocation = imageLocation; Size = size; CssClass = cssClass; CustomStyle = customStyle; Tooltip = tooltip; ID = id;
        }

        public override string ToString()
        {
            var folder = string.IsNullOrEmpty(ImageLocation) ? "images/" : ImageLocation.Trim('/') + "/";
            return "<img src=\"" + General.PathPrefix() + folder + HttpUtility.HtmlAttributeEncode(Image) + "\" width=\"" + Size + "\" height=\"" + Size + "\"" +
                   (NoBottomFix ? "" : " align=\"absbottom\"") +
                   (string.IsNullOrEmpty(CssClass) ? "" : " class=\"" + HttpUtility.HtmlAttributeEncode(CssClass) + "\"") +
                   (string.IsNullOrEmpty(Tooltip) ? " alt=\"\"" : " alt=\"" + HttpUtility.HtmlAttributeEncode(Tooltip) + "\" title=\"" + HttpUtility.HtmlAttributeEncode(Tooltip) + "\"") +
                   CommonAttributes() + " />";
        }
    }
}
