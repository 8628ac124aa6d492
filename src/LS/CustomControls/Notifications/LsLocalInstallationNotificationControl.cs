// One row of the installation notifications menu: icon, title, description, a link into the console (MenuUrl, under
// the site's path) and a link to more information (KbUrl). Written out by ToString().
using System.Text;
using System.Web;
using LS.Models;

namespace LS.CustomControls.Notifications
{
    public class LsLocalInstallationNotificationControl
    {
        public string ID { get; set; }
        public LocalInstallationNotification InstallationNotification { get; set; }

        public override string ToString()
        {
            var n = InstallationNotification ?? new LocalInstallationNotification();
            var html = new StringBuilder("<tr class=\"installationnotification criticality-").Append(n.Criticality.ToString().ToLowerInvariant()).Append('"');
            if (!string.IsNullOrEmpty(ID)) html.Append(" id=\"").Append(HttpUtility.HtmlAttributeEncode(ID)).Append('"');
            html.Append("><td valign=\"top\"><img src=\"").Append(General.PathPrefix()).Append("images/").Append(HttpUtility.HtmlAttributeEncode(n.Icon)).Append("\" width=\"16\" height=\"16\" alt=\"\" /></td>");
            html.Append("<td width=\"100%\"><div style=\"margin-bottom: 3px;\"><b>").Append(HttpUtility.HtmlEncode(n.Title)).Append("</b></div>");
            html.Append("<div>").Append(HttpUtility.HtmlEncode(n.Description)).Append("</div><div style=\"margin-top: 4px;\">");
            if (!string.IsNullOrEmpty(n.MenuUrl))
                html.Append("<a href=\"").Append(General.PathPrefix()).Append(HttpUtility.HtmlAttributeEncode(n.MenuUrl)).Append("\">")
                    .Append(HttpUtility.HtmlEncode(n.CustomMenuUrlTitle ?? Tr.Do("Go to page"))).Append("</a>&nbsp;");
            if (!string.IsNullOrEmpty(n.KbUrl))
                html.Append("<a href=\"").Append(HttpUtility.HtmlAttributeEncode(n.KbUrl)).Append("\" target=\"_blank\">")
                    .Append(HttpUtility.HtmlEncode(n.CustomKbUrlTitle ?? Tr.Do("More information"))).Append("</a>");
            return html.Append("</div></td><td></td></tr>").ToString();
        }
    }
}
