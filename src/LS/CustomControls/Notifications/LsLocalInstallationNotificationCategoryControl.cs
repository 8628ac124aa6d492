// A section of the warnings menu: the category's heading and its notifications; nothing when it has none. A section
// below another one gets the lighter heading.
using System.Collections.Generic;
using System.Text;
using System.Web;
using LS.Models;

namespace LS.CustomControls.Notifications
{
    public class LsLocalInstallationNotificationCategoryControl
    {
        public string Title { get; set; }
        public bool HasPreviousTopic { get; set; }
        public List<LocalInstallationNotification> InstallationNotifications { get; set; } = new List<LocalInstallationNotification>();

        public override string ToString()
        {
            if (InstallationNotifications == null || InstallationNotifications.Count == 0) return "";
            var html = new StringBuilder("<p").Append(HasPreviousTopic ? " style=\"background-color: transparent; border-bottom: none; padding-top: 4px; padding-bottom: 4px;\"" : "")
                .Append('>').Append(HttpUtility.HtmlEncode(Title)).Append("</p><article><table style=\"width: 100%;\"><tbody>");
            foreach (var n in InstallationNotifications)
                html.Append(new LsLocalInstallationNotificationControl { InstallationNotification = n });
            return html.Append("</tbody></table></article>").ToString();
        }
    }
}
