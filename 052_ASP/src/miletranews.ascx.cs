/*
 * Page_Load admits administrators and agents, sets the form action, reads an RSS feed through
 * ShowWidget, then sets MyCount and Layout to fixed strings; a failed read is kept in Exception
 * instead of being thrown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using Enums = LS.Enums;
using Utility = LS.Utility;

public partial class Controls_miletranews : LS.BaseControl
    {
        public string MyCount;
        public string Layout;
        public string items;
        public Exception Exception;
        public string MyUrl;

        private void ShowWidget()
        {
            // Runs before the feed is read so its settings apply to that request.
            Utility.ConnectionSettings.CheckAndEnableTlsSslForOutgoingConnections();

            try
            {
                // The built-in address applies only when the setting key is absent and the lookup
                // returns null.
                items = LS.Widgets.WidgetActions.ReadRssFeedCore(System.Configuration.ConfigurationManager.AppSettings[LS.Utility.AppSettings.NewsFeedUrl] ?? "https://news.example/blog-rss.aspx");
            }
            catch (Exception ex)
            {
                // The failure is stored rather than rethrown, so Page_Load continues and items
                // stays null.
                Exception = ex;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            General.CheckWebsiteAccess();
            if (!User.Current().IsInRole(Enums.Permission.Administrator) && !User.Current().IsAgent())
            {
                this.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + LS.Models.WebUser.GetPermissionDescription(Enums.Permission.Administrator) + "%20or%20Agent%20Permissions");
            }

            WidgetForm.Action = FormAction;
            ShowWidget();
            MyCount = "5";
            Layout = "2";
        }
    }
