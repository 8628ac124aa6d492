/*
 * Renders the current user's notifications as a stack of bars with "next" and "Dismiss" buttons,
 * plus an inline script that drives them in the browser. Nothing is added as child controls. One
 * render delegate writes the whole page: first the script, then one table-based bar per row that
 * NotificationController returns. Each bar's stored HTML has its script and style elements removed
 * before it is written. Row ids go into element ids and hidden inputs, and the script reads them
 * back to cycle through the bars. It also uses them to post dismissals to GlobalActions.aspx and
 * to renumber the "x of y" counters.
 */
namespace ASP {
    using HtmlAgilityPack;
    using LS;
    using LS.Controllers;
    using LS.WS;
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    
    
    /// <summary>
    /// Derives straight from Page with no code-behind class. IRequiresSessionState gives the
    /// request read-write session access.
    /// </summary>
    public class notification_aspx : Page, System.Web.SessionState.IRequiresSessionState, IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public notification_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Notification.aspx";
            // Unlike the other pages, only the .aspx file is a dependency, because all logic lives
            // in this class.
            if ((ASP.notification_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/Notification.aspx";
                ASP.notification_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.notification_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// The cast throws if the context profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops auto-wired handlers such as Page_Load from being attached.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.notification_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // Output comes entirely from the delegate below, not from a control tree.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<script nonce=\"");
            // The per-request nonce is put on the inline script tag so that a
            // Content-Security-Policy requiring nonces lets the script run.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            @__w.Write("\">\r\n    $(document).ready(function() {\r\n        toggleNextNotification();\r\n    });\r\n\r\n\r\n   " +
                    " $(document).on(\'click\', \'#dismissNotification\', function () {\r\n        var userId = ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().UserId));
            // In the dismiss handler, this is the dismiss cell. Its hidden input holds the
            // NotificationId, and the .notificationIndex in the same row gives the bar's displayed
            // position. The total comes from the first .totalCount span.
            @__w.Write(";\r\n        var notificationId = $(this).find(\'input\').attr(\'value\');\r\n        var current" +
                    "NotificationIndex = $(this).parent().find(\'.notificationIndex\').first().text();\r\n        v" +
                    "ar currentNotificationTotal = parseInt($(\'.totalCount\').first().text().trim());\r\n\r\n       " +
                    " $(\'.NotificationBar\').show();\r\n        $.post(\'");
            @__w.Write(LS.General.PathPrefix());
            // On a successful post, the script shows the next bar, removes the dismissed one,
            // renumbers the rest and re-checks the next button. showNextNotification builds dicIds
            // with unshift, so entry k holds the bar at DOM position N-1-k. Example with bars A,
            // B, C: dicIds is [C, B, A]. Next from C shows B, next from B shows A, and next from A
            // wraps to C. updateNextCounter lowers the total by one and decrements every index at
            // or above the removed one, so 3,1 after removing 2 become 2,1.
            @__w.Write("GlobalActions.aspx?action=deletenotification&id=\' + notificationId + \'&userid=\' + user" +
                    "Id, function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Erro" +
                    "r) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            } else\r\n    " +
                    "            showNextNotification(notificationId);\r\n                $(\'#notification" +
                    "\' + notificationId).remove();\r\n            updateNextCounter(currentNotificationIndex" +
                    ", currentNotificationTotal);\r\n            toggleNextNotification();\r\n        });\r\n    }" +
                    ");\r\n\r\n    $(document).on(\'click\', \'#nextNotification\', function () {\r\n        var not" +
                    "ificationId = $(this).find(\'input\').attr(\'value\');\r\n        showNextNotification(n" +
                    "otificationId);\r\n    });\r\n\r\n    function updateNextCounter(notificationIndex, notifcat" +
                    "ionTotal) {\r\n        $(\'.totalCount\').text(notifcationTotal - 1);\r\n        $.each($(\'.n" +
                    "otificationIndex\'),\r\n            function() {\r\n                var index = parseInt($" +
                    "(this).text());\r\n                if (index >= notificationIndex) {\r\n                   " +
                    " $(this).text(index - 1);\r\n                }\r\n            }); \r\n    }\r\n\r\n    function s" +
                    "howNextNotification(notificationId) {\r\n        var amountOfNotifications = document.ge" +
                    "tElementById(\'notificationGroup\').querySelectorAll(\'.NotificationBar\');\r\n        var d" +
                    "icIds = [];\r\n        for (i = 0; i < amountOfNotifications.length; i++) {\r\n            d" +
                    "icIds.unshift({ key: amountOfNotifications[i].id, value: (amountOfNotifications.length-1" +
                    ") - i });\r\n        }\r\n        $(\'.NotificationBar\').hide();\r\n\r\n        var result = d" +
                    "icIds.filter(function(element) {\r\n            return element.key == \'notification\'+ no" +
                    "tificationId;\r\n        });\r\n\r\n        var index = result[0].value;\r\n        if (index !" +
                    "= amountOfNotifications.length - 1) {\r\n            $(\'#\' + dicIds[index+1].key).show();" +
                    "\r\n        } else {\r\n            $(\'#\' + dicIds[0].key).show();\r\n        }\r\n    }\r\n\r\n  " +
                    "  function toggleNextNotification() {\r\n        var amountOfNotifications = document.ge" +
                    "tElementById(\'notificationGroup\').querySelectorAll(\'.NotificationBar\');\r\n        if (amo" +
                    "untOfNotifications.length <= 1) {\r\n            $(\"#nextNotification\").hide();\r\n        } " +
                    "else $(\"#nextNotification\").show();\r\n    }\r\n</script>\r\n\r\n\r\n\r\n");
            // Reads the data when the page renders; the Content and NotificationId columns are
            // used below.
            System.Data.DataTable notifications = LS.Controllers.NotificationController.GetNotificationsByUser(LS.User.Current().UserId);
            @__w.Write("\r\n<div id=\"notificationGroup\">\r\n   ");
            // Zero rows render only the empty notificationGroup div; with no bars, the script's
            // counters have nothing to update.
            for (int i = 0; (i 
                        <= (notifications.Rows.Count - 1)); i = (i + 1)) {
                string content = notifications.Rows[i]["Content"].ToString();
                @__w.Write("\r\n    <div id=\"notification");
                // The id notification{NotificationId} is what the script's '#notification' + id
                // lookup and dicIds keys match on.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(notifications.Rows[i]["NotificationId"]));
                @__w.Write("\" class=\"NotificationBar\">\r\n            ");
                // Content is parsed only when it contains one of these markers; otherwise the
                // stored string is written as is.
                if (((content.Contains("<script") 
                            || content.Contains("</script>")) 
                            == true)) {
                    HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                    htmlDoc.LoadHtml(content);
                    // ToList takes a snapshot first, so removing nodes does not change the
                    // sequence being enumerated.
                    foreach (var t in htmlDoc.DocumentNode.Descendants("script").ToList()) {
                        t.Remove();
                    }
                    // The content becomes the reserialised document with the script elements gone.
                    content = htmlDoc.DocumentNode.OuterHtml;
                }
                // Runs on the output of the script pass, so content holding both element kinds is
                // parsed twice.
                if (((content.Contains("<style") 
                            || content.Contains("</style>")) 
                            == true)) {
                    HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                    htmlDoc.LoadHtml(content);
                    foreach (var t in htmlDoc.DocumentNode.Descendants("style").ToList()) {
                        t.Remove();
                    }
                    content = htmlDoc.DocumentNode.OuterHtml;
                }
                @__w.Write("\r\n        <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"margin: auto; wid" +
                        "th: 900px;font-size: 16px;\">\r\n            <tr>\r\n                <td style=\"width: 100" +
                        "%;\">\r\n                    <strong>");
                // Written without HtmlEncode, so the remaining stored markup renders as HTML
                // inside the strong element.
                @__w.Write(content);
                @__w.Write("</strong>\r\n                </td>\r\n                <td id=\"nextNotification\">\r\n     " +
                        "               <a style=\"font-family: Arial, sans-serif; font-size: 12px;\" class=\"" +
                        "btn\"><span class=\'notificationIndex\'>");
                // Rows are numbered in reverse: with 3 rows, i=0 shows 1 of 3's counterpart 3, i=1
                // shows 2 and i=2 shows 1. This counter is what updateNextCounter compares against
                // when a bar is dismissed.
                @__w.Write(System.Web.HttpUtility.HtmlEncode((notifications.Rows.Count - i)));
                @__w.Write("</span> of <span class=\'totalCount\'> ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(notifications.Rows.Count));
                @__w.Write(" </span> <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/next.gif\" align=\"absbottom\" width=\"12\" height=\"12\"/> </a>\r\n               " +
                        "     <input type=\"hidden\" value=\"");
                // The script reads this hidden value through find('input') when next is clicked,
                // to find the bar to move from.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(notifications.Rows[i]["NotificationId"]));
                @__w.Write("\" />\r\n                </td>\r\n                <td id=\"dismissNotification\">\r\n     " +
                        "               <a style=\"font-family: Arial, sans-serif; font-size: 12px;\" class=\"" +
                        "btn\">Dismiss <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/red_cross.png\" align=\"absbottom\" width=\"12\" height=\"12\"/></a>\r\n            " +
                        "        <input type=\"hidden\" value=\"");
                // The dismiss handler sends this value as the id of the notification to delete.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(notifications.Rows[i]["NotificationId"]));
                @__w.Write("\" />\r\n                </td>\r\n            </tr>\r\n        </table> \r\n    </div>\r" +
                        "\n");
            }
            @__w.Write("\r\n</div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        override protected void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.notification_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -2139407452;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
