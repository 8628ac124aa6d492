// Settings of the Exchange widgets, kept as the widget's state: the domain its servers' assets must be in (empty: all)
// and, for the lists, how many rows to show (at most 50). Their forms post "domainfilter" and "topmailboxes"/"topdevices".
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;

namespace LS.Widgets
{
    internal static class ExchangeWidgetSettings
    {
        public const int DefaultTop = 10, MaxTop = 50;

        /// <summary>Saves the posted settings (or loads the saved ones) of the widget the request is for.</summary>
        public static void Load(HtmlForm widgetForm, string topField, out string domainFilter, out int top)
        {
            var widget = (BaseControl)HttpContext.Current.Handler;
            var form = HttpContext.Current.Request.Form;
            if (widgetForm != null) widgetForm.Action = widget.FormAction;
            if (widget.IsSaveState())
            {
                int.TryParse(form[topField], out var posted);
                widget.State = new XElement("state", new XElement("domainfilter", (form["domainfilter"] ?? "").Trim()),
                    new XElement("top", posted < 1 ? DefaultTop : Math.Min(posted, MaxTop)));
                widget.SaveState();
            }
            else
                widget.LoadState();
            domainFilter = (string)widget.State?.Element("domainfilter") ?? "";
            top = (int?)widget.State?.Element("top") ?? DefaultTop;
        }
    }
}

namespace LS.Widgets
{
    /// <summary>The Exchange overview widget's settings: its domain filter only.</summary>
    public static class ExchangeOverviewSettings
    {
        public static void Load(HtmlForm widgetForm, out string domainFilter) => ExchangeWidgetSettings.Load(widgetForm, "top", out domainFilter, out _);
    }
}
