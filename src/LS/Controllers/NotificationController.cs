// Notifications shown in the bar above the pages (Notification.aspx): tblNotification rows for every user
// (UserId NULL) or for this user that have not expired.
using System.Data;

namespace LS.Controllers
{
    public static class NotificationController
    {
        public static DataTable GetNotificationsByUser(int userId) =>
            DB.ExecuteDataset("SELECT NotificationId, Content FROM tblNotification WHERE (UserId IS NULL OR UserId = @userId) " +
                              "AND (ExpirationDate IS NULL OR ExpirationDate > GETDATE()) ORDER BY NotificationId",
                DB.NewDBParameter("@userId", userId));
    }
}
