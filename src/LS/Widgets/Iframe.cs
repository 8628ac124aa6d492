// The web site widget (Widgets/Iframe.aspx): shows a page in a frame. Its settings are the widget's state: the URL, the
// height, the title and, when "daily URL" is on, one URL per day of the week (URLs[0] = Sunday ... URLs[6] = Saturday)
// used on that day instead of the URL. The settings form posts back to the widget.
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;

namespace LS.Widgets
{
    public static class Iframe
    {
        private static readonly string[] DayFields = { "sunURL", "monURL", "tueURL", "wedURL", "thuURL", "friURL", "satURL" };

        public static void Load(ref HtmlForm widgetForm, ref string url, ref int height, ref string title, ref string[] urls, ref bool dailyUrl, ref string urlUsed)
        {
            var widget = (BaseControl)HttpContext.Current.Handler;
            var request = HttpContext.Current.Request;
            widgetForm.Action = widget.FormAction;
            if (widget.IsSaveState())
            {
                var state = new XElement("state",
                    new XElement("url", request.Form["siteURL"] ?? ""),
                    new XElement("height", int.TryParse(request.Form["siteHeight"], out var h) && h > 0 ? h : height),
                    new XElement("title", request.Form["siteTitle"] ?? ""),
                    new XElement("daily", request.Form["dailyURL" + widget.TabControlID] != null));
                foreach (var day in DayFields) state.Add(new XElement(day, request.Form[day] ?? ""));
                widget.State = state;
                widget.SaveState();
            }
            else
                widget.LoadState();

            var s = widget.State;
            if (s != null)
            {
                url = (string)s.Element("url") ?? url;
                if (int.TryParse((string)s.Element("height"), out var savedHeight)) height = savedHeight;
                if (!string.IsNullOrEmpty((string)s.Element("title"))) title = (string)s.Element("title");
                dailyUrl = (bool?)s.Element("daily") ?? false;
                for (int i = 0; i < DayFields.Length; i++) urls[i] = (string)s.Element(DayFields[i]) ?? "";
            }
            var today = urls[(int)DateTime.Now.DayOfWeek];
            urlUsed = dailyUrl && !string.IsNullOrEmpty(today) ? today : url;
        }
    }
}
