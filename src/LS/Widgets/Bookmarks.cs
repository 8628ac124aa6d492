// The bookmarks widget (Widgets/bookmarks.aspx): a list of links (title, link) the user keeps, the widget setting "Bookmarks"
// (<bookmarks><bookmark><title/><link/></bookmark>...</bookmarks>); its settings form posts the rows back to the widget.
using System;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace LS.Widgets
{
    public static class Bookmarks
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref XElement bookmarks, ref HiddenField nrBookmarks)
        {
            var widget = (BaseControl)HttpContext.Current.Handler;
            widgetForm.Action = widget.FormAction;
            bookmarks = widget.WidgetSetting("Bookmarks", "<bookmarks/>");
            // the form's script raises the number as rows are added; a post keeps the number it sent
            if (!widget.IsPostBack) nrBookmarks.Value = bookmarks.Elements().Count().ToString();
        }
    }
}
