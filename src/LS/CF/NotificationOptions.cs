using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using LS.Models.Dto;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The notification options (configuration/Notifications): the categories of tsysNotificationCategories, each selected
    /// unless the current user turned it off (tblUserNotificationCategories); the warnings menu leaves out the installation
    /// notifications of a category the user turned off. Category -1 is always shown and cannot be turned off.
    /// Action (NotificationActions.aspx, posted): enableNotificationCategory (id, category: true or false).</summary>
    public static class NotificationOptions
    {
        public static void Load(object sender, EventArgs e, ref List<NotificationCategory> notificationCategories)
        {
            notificationCategories = new List<NotificationCategory>();
            var rows = DB.ExecuteDataset("SELECT c.NotificationCategoryId, c.CategoryName, c.Description, u.IsSelected FROM tsysNotificationCategories c " +
                                         "LEFT JOIN tblUserNotificationCategories u ON u.NotificationCategoryId = c.NotificationCategoryId AND u.UserId = @user " +
                                         "ORDER BY c.NotificationCategoryId", DB.NewDBParameter("@user", User.Current().UserId));
            foreach (DataRow r in rows.Rows)
                notificationCategories.Add(new NotificationCategory
                {
                    NotificationCategoryId = Convert.ToInt32(r["NotificationCategoryId"]),
                    CategoryName = r["CategoryName"] as string ?? "",
                    Description = r["Description"] as string ?? "",
                    IsSelected = r["IsSelected"] == DBNull.Value || Convert.ToBoolean(r["IsSelected"]),
                });
        }

        public static void LoadActions()
        {
            var request = HttpContext.Current.Request;
            if (request.HttpMethod != "POST" || request["action"] != "enableNotificationCategory") return;
            string answer;
            if (!int.TryParse(request.Form["id"], out var id) || id == -1 || !bool.TryParse(request.Form["category"], out var selected) ||
                Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysNotificationCategories WHERE NotificationCategoryId = @id", DB.NewDBParameter("@id", id))) == 0)
                answer = JsonConvert.SerializeObject(new { Error = true, Emsg = "This notification category cannot be changed." });
            else
            {
                var user = DB.NewDBParameter("@user", User.Current().UserId);
                DB.ExecuteNonQuery("DELETE FROM tblUserNotificationCategories WHERE UserId = @user AND NotificationCategoryId = @id", user, DB.NewDBParameter("@id", id));
                DB.ExecuteNonQuery("INSERT INTO tblUserNotificationCategories (UserId, NotificationCategoryId, IsSelected) VALUES (@user, @id, @selected)",
                    DB.NewDBParameter("@user", User.Current().UserId), DB.NewDBParameter("@id", id), DB.NewDBParameter("@selected", selected));
                answer = JsonConvert.SerializeObject(new { Error = false });
            }
            var response = HttpContext.Current.Response;
            response.Clear();
            response.Write(answer);
            response.End();
        }
    }
}
