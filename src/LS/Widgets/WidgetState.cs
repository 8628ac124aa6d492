// WR-5: the state round trip the widgets share: the widget's form posts back to the widget itself, which then saves what
// the post holds as its state; any other request loads the saved state (null when none was saved).
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;

namespace LS.Widgets
{
    internal static class WidgetState
    {
        public static XElement Load(HtmlForm widgetForm, Func<System.Collections.Specialized.NameValueCollection, XElement> fromPost)
        {
            var widget = (BaseControl)HttpContext.Current.Handler;
            if (widgetForm != null) widgetForm.Action = widget.FormAction;
            if (widget.IsSaveState())
            {
                widget.State = fromPost(HttpContext.Current.Request.Form);
                widget.SaveState();
            }
            else
                widget.LoadState();
            return widget.State;
        }
    }
}
