// Small actions the console's scripts post from every page (GlobalActions.aspx?action=...); each answers
// {"Error","Emsg"}: a click on a cloud/licence message (logged in tblWebsiteClicks), closing an info block for the
// user or, with the Configuration permission, for everyone (tsysInfoBlocksClosed), hiding the
// licence warning for the session, deleting one of the user's notifications (tblNotification).
using System;
using System.Web;
using LS.Enums;

namespace LS.WS
{
    public static class GlobalActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var user = User.Current();
            if (user.UserId == 0)
            {
                JsonReply.Write(context, true, Tr.Do("Not logged in"));
                return;
            }
            switch ((request["action"] ?? "").ToLowerInvariant())
            {
                case "addwebsiteclick":
                    int.TryParse(request["clicktype"], out var clickType);
                    DB.ExecuteNonQuery("INSERT INTO tblWebsiteClicks (Section, ClickType, IsNotification, UserId, ClickDate) VALUES (@section, @type, @notification, @userId, GETDATE())",
                        DB.NewDBParameter("@section", request["section"] ?? ""), DB.NewDBParameter("@type", clickType),
                        DB.NewDBParameter("@notification", string.Equals(request["isNotification"], "true", StringComparison.OrdinalIgnoreCase)),
                        DB.NewDBParameter("@userId", user.UserId));
                    JsonReply.Write(context, false, "");
                    break;
                case "closeinfoblock":
                    if (!int.TryParse(request["infoblockid"], out var infoBlockId))
                    {
                        JsonReply.Write(context, true, Tr.Do("Unknown info block"));
                        break;
                    }
                    bool global = request["global"] == "1" || string.Equals(request["global"], "true", StringComparison.OrdinalIgnoreCase);
                    if (global && !user.IsInRole(Permission.Configuration))
                    {
                        JsonReply.Write(context, true, Tr.Do("You do not have the permission to close this for all users"));
                        break;
                    }
                    DB.ExecuteNonQuery("INSERT INTO tsysInfoBlocksClosed (InfoBlockId, UserId) VALUES (@id, @userId)",
                        DB.NewDBParameter("@id", infoBlockId), DB.NewDBParameter("@userId", global ? (object)DBNull.Value : user.UserId));
                    JsonReply.Write(context, false, "");
                    break;
                case "hidelicensewarning":
                    context.Session["hidelicensewarning"] = true;
                    JsonReply.Write(context, false, "");
                    break;
                case "deletenotification":
                    int.TryParse(request["id"], out var notificationId);
                    var deleted = DB.ExecuteNonQuery("DELETE FROM tblNotification WHERE NotificationId = @id AND UserId = @userId",
                        DB.NewDBParameter("@id", notificationId), DB.NewDBParameter("@userId", user.UserId));
                    JsonReply.Write(context, deleted == 0, deleted == 0 ? Tr.Do("Notification not found") : "");
                    break;
                case "shortcutinfo":
                    // the page itself lists the shortcuts (globalactions_aspx) from the cache filled here
                    Controllers.Helpdesk.HDShortcutController.EnsureCached();
                    break;
                default:
                    JsonReply.Write(context, true, Tr.Do("Unknown action"));
                    break;
            }
        }
    }
}
