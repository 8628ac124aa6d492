/*
 * Shows an RSS feed widget's settings form and keeps its settings in a small XML state element.
 * Page_Load checks access and fills the layout list. It then either builds a new state from the
 * posted form and saves it, or loads the stored state. Both paths end in ShowWidget, which fills
 * in defaults, copies the state into the form controls and the public fields, and stores any error
 * in exception instead of throwing.
 */
using System;
using System.Web;
using System.Xml.Linq;
using LS;
using Enums = LS.Enums;
using LS.Models;

public partial class Controls_RssReader : LS.BaseControl, System.Web.SessionState.IRequiresSessionState
    {
        public string MyCount;  // Number of items shown
        public string MyUrl;    // Url of the Rss feed
        public string Layout;   // How items are shown
        public string items;   // the content to show
        /// <summary>
        /// Set only by ShowWidget's catch; it stays null when the state was read without error.
        /// </summary>
        public Exception exception;

        protected void Page_Load(object sender, EventArgs e)
        {
            General.CheckWebsiteAccess();

            // Either permission is enough: the redirect happens only when the user lacks
            // SeeReports and is also not an agent.
            if (!User.Current().IsInRole(Enums.Permission.SeeReports) && !User.Current().IsAgent())
            {
                Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Enums.Permission.SeeReports) + "%20or%20Agent%20Permissions");
            }
            WidgetForm.Action = FormAction;
            save.Text = LS.Tr.Do("Save Settings"); // Translate title
            // Fill some general info
            layout.Items.Add(new System.Web.UI.WebControls.ListItem(LS.Tr.Do("Text only"), "1"));
            layout.Items.Add(new System.Web.UI.WebControls.ListItem(LS.Tr.Do("Titles only"), "2"));
            layout.Items.Add(new System.Web.UI.WebControls.ListItem(LS.Tr.Do("Full HTML"), "3"));
            layout.Items.Add(new System.Web.UI.WebControls.ListItem(LS.Tr.Do("Only HTML"), "5"));
            // Items are added in display order, so value 4 appears after value 5; the stored
            // layout value, not the list position, selects the entry.
            layout.Items.Add(new System.Web.UI.WebControls.ListItem(LS.Tr.Do("First Image only"), "4"));

            if (IsSaveState())
            {
                // Create an XML
                State = new XElement("state", "");
                State.Add(new XElement("feedurl", FeedUrl.Text.Trim())); // Save not encoded
                State.Add(new XElement("feedcount", HttpContext.Current.Request["FeedCount"]));
                State.Add(new XElement("layout", HttpContext.Current.Request["layout"]));
                // The refresh text is parsed as an integer before SaveState, so a non-numeric
                // entry throws here and the new state is not saved.
                State.Add(new XElement("refresh", int.Parse(refresh.Text.Trim()))); // v1.6 -- custom refresh
                SaveState();
                ShowWidget();
            }
            else
            {
                // Show the form
                LoadState();
                ShowWidget();
            }
        }

        private void ShowWidget()
        {
            try
            {

            if (State == null)
            {

                // Default
                State = new XElement("state", "");
                State.Add(new XElement("feedurl", "https://www.news.example/feed"));
                State.Add(new XElement("feedcount", "10"));
                State.Add(new XElement("layout", "1"));
                State.Add(new XElement("refresh", "60"));
            }
            // Backwards compat v1.6:
            // If state has no element refresh, then add it with default value 60 mins when loading a widget in edit mode
            if (State.Element("refresh") == null)
            {
                State.Add(new XElement("refresh", "60"));
            }

            // MyUrl holds the URL-encoded feed address, while the text box gets the raw stored
            // value.
            MyUrl = HttpUtility.UrlEncode(State.Element("feedurl").Value);
            FeedUrl.Text = State.Element("feedurl").Value;
            FeedCount.SelectedValue = MyCount = State.Element("feedcount").Value;
            layout.SelectedValue = Layout = State.Element("layout").Value;
            refresh.Text = State.Element("refresh").Value; // v1.6 -- Custom refresh value
            }
            catch(Exception exo)
            {
                exception = exo;
            }

        }

}
