// Base page of the dashboard widgets (Widgets/*.aspx): the start page loads each widget placed on a tab into its box
// ('#drbox' + id, with Url?id=<tsysTabControls.ID>). A widget keeps its own state, an XML element, in widgetstate
// (widgetid = the tsysTabControls row, statedata = the XML) and saves it by posting its form back to itself.
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Xml.Linq;

namespace LS
{
    public class BaseControl : System.Web.UI.Page, IRequiresSessionState
    {
        public new User User => LS.User.Current();

        /// <summary>The widget's place on a tab (tsysTabControls.ID), as the start page passes it.</summary>
        public int TabControlID
        {
            get
            {
                int.TryParse(HttpContext.Current.Request["id"], out var id);
                return id;
            }
        }

        /// <summary>The widget's saved state (null until loaded or when none was saved).</summary>
        public XElement State { get; set; }

        /// <summary>Where the widget's form posts its state: the widget itself, for this place.</summary>
        public string FormAction => General.PathPrefix() + Request.AppRelativeCurrentExecutionFilePath.TrimStart('~', '/') + "?id=" + TabControlID;

        /// <summary>True when the widget's form posted its state back.</summary>
        public bool IsSaveState() => string.Equals(Request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase);

        public void LoadState()
        {
            var data = DB.ExecuteScalar("SELECT statedata FROM widgetstate WHERE widgetid = @id", DB.NewDBParameter("@id", TabControlID)) as string;
            State = string.IsNullOrEmpty(data) ? null : XElement.Parse(data);
        }

        public void SaveState()
        {
            var data = State == null ? "" : State.ToString(SaveOptions.DisableFormatting);
            if (DB.ExecuteNonQuery("UPDATE widgetstate SET statedata = @state WHERE widgetid = @id", DB.NewDBParameter("@state", data), DB.NewDBParameter("@id", TabControlID)) == 0)
                DB.ExecuteNonQuery("INSERT INTO widgetstate (statedata, widgetid) VALUES (@state, @id)", DB.NewDBParameter("@state", data), DB.NewDBParameter("@id", TabControlID));
        }

        /// <summary>The widget setting <paramref name="name"/> of its state: the element saved under it, or <paramref name="empty"/>
        /// until one is saved. The widget may keep the element: <see cref="SaveWidgetSetting"/> changes it in place.</summary>
        public XElement WidgetSetting(string name, string empty)
        {
            if (State == null) LoadState();
            State = State ?? new XElement("state");
            var holder = State.Element(name);
            if (holder == null || !holder.HasElements)
            {
                holder?.Remove();
                State.Add(holder = new XElement(name, XElement.Parse(empty)));
            }
            return holder.Elements().First();
        }

        /// <summary>Saves <paramref name="xml"/> (one element) as the widget setting <paramref name="name"/>; the element
        /// <see cref="WidgetSetting"/> handed out takes its content, so the widget shows what was saved.</summary>
        public void SaveWidgetSetting(string name, string xml)
        {
            var value = XElement.Parse(xml);
            var current = WidgetSetting(name, xml);
            current.ReplaceAll(value.Attributes(), value.Nodes());
            SaveState();
        }

        /// <summary>The widget as the start page shows it (its page rendered), e.g. to replace its box after a save.</summary>
        public string PageContent
        {
            get
            {
                var text = new System.IO.StringWriter();
                RenderControl(new System.Web.UI.HtmlTextWriter(text));
                return text.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n"); // line ends as IIS writes them (callers strip "\r\n")
            }
        }

        /// <summary>A script that reloads the widget into its box on the start page after <paramref name="seconds"/> seconds.</summary>
        public string AutoRefresh(int seconds) =>
            "<script type=\"text/javascript\">setTimeout(function () { $('#drbox" + TabControlID + "').load('" +
            HttpUtility.JavaScriptStringEncode(FormAction) + "'); }, " + seconds * 1000 + ");</script>";
    }
}
