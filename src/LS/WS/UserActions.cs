using System;
using System.IO;
using System.Linq;
using System.Web;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>The user pages' saves (UserActions.aspx), posted as the page's whole form and answered as {Error, Emsg}:
    /// saveuser (username, userdomain; the user page's helpdesk fields and a lock box per field but info, makehd 1 to make the user
    /// a helpdesk user, delimg 1 to delete the uploaded picture) and savehduser (uid; the helpdesk user page's fields, without a name
    /// for the built-in admin, and delimg), on htblusers as the pages read it. A user page's user with no helpdesk row and no makehd
    /// has no helpdesk fields to save.</summary>
    public static class UserActions
    {
        private static readonly string[] Fields = { "name", "email", "description", "address", "telephone", "mobile", "fax", "company", "department", "info" };

        public static void Load()
        {
            var context = HttpContext.Current;
            var request = context.Request;
            if (request.HttpMethod != "POST") return;   // GET: the page draws the delete and picture upload forms
            var ret = new JsReturnObject();
            switch (request["action"])
            {
                case "saveuser":
                    User.Current().CheckRoleRedirect(Enums.Permission.EditUserInformation);   // the navigation's Save link
                    string username = request["username"] ?? "", userdomain = request["userdomain"] ?? "";
                    if (request.Form["makehd"] == "1")
                        DB.ExecuteNonQuery("INSERT IGNORE INTO htblusers (username, userdomain) VALUES (@username, @userdomain)",
                            DB.NewDBParameter("@username", username), DB.NewDBParameter("@userdomain", userdomain));
                    var locked = Fields.Where(f => f != "info").ToArray();
                    DB.ExecuteNonQuery("UPDATE htblusers SET " + string.Join(", ", Fields.Select(f => f + " = @" + f).Concat(locked.Select(f => f + "Lock = @" + f + "Lock"))) +
                                       " WHERE username = @username AND userdomain = @userdomain",
                        Fields.Select(f => DB.NewDBParameter("@" + f, request.Form[f] ?? "")).Concat(locked.Select(f => DB.NewDBParameter("@" + f + "Lock", request.Form[f + "lock"] != null)))
                            .Concat(new[] { DB.NewDBParameter("@username", username), DB.NewDBParameter("@userdomain", userdomain) }).ToArray());
                    if (request.Form["delimg"] == "1") DeletePicture(context.Server.MapPath(Utility.Hashing.UserPictureHash.GetRelativePath(userdomain, username)));
                    break;
                case "savehduser":
                    User.Current().CheckRoleRedirect(Enums.Permission.COMP_USERS_USERS);   // the helpdesk user page's Save link
                    var uid = int.TryParse(request["uid"], out var id) ? id : 0;
                    if (DB.ExecuteDataset("SELECT userid FROM htblusers WHERE userid = @id", DB.NewDBParameter("@id", uid)).Rows.Count == 0)
                    { ret.Error = true; ret.Emsg = Tr.Do("This user does not exist."); break; }
                    var posted = Fields.Where(f => request.Form[f] != null).ToArray();   // the built-in admin's name is not an input
                    if (posted.Length > 0)
                        DB.ExecuteNonQuery("UPDATE htblusers SET " + string.Join(", ", posted.Select(f => f + " = @" + f)) + " WHERE userid = @id",
                            posted.Select(f => DB.NewDBParameter("@" + f, request.Form[f])).Concat(new[] { DB.NewDBParameter("@id", uid) }).ToArray());
                    if (request.Form["delimg"] == "1") DeletePicture(context.Server.MapPath("~/helpdesk/pictures/" + uid + ".jpg"));   // the file the page looks for
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.Write(ret.GetJson());
            context.Response.End();
        }

        private static void DeletePicture(string file)
        {
            if (File.Exists(file)) File.Delete(file);
        }
    }
}
