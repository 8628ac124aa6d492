namespace LS.WS
{
    public static class HelpdeskActions
    {
        /// <summary>Query string part that changes when the user's picture (Thumbnail.aspx) changes: the picture's
        /// change time from htblusers, so browsers fetch a new picture only after a change.</summary>
        public static string GetUserImageVersion(string userId, string userDomain, string userName)
        {
            var changed = DB.ExecuteScalar("SELECT picturechanged FROM htblusers WHERE userdomain = @domain AND username = @name",
                DB.NewDBParameter("@domain", userDomain), DB.NewDBParameter("@name", userName));
            return "v=" + (changed is System.DateTime d ? d.Ticks.ToString() : "0");
        }
    }
}
