// The console's configuration log (tsysConfigurationLog): who changed which setting, when.
using LS.Enums;

namespace LS.Controllers
{
    public static class LoggingController
    {
        public static void InsertLogItem(LogAction action, string description, User user) =>
            DB.ExecuteNonQuery("INSERT INTO tsysConfigurationLog (UserId, Date, Action, Description) VALUES (@userId, GETDATE(), @action, @description)",
                DB.NewDBParameter("@userId", user.UserId), DB.NewDBParameter("@action", (int)action), DB.NewDBParameter("@description", description));
    }
}
