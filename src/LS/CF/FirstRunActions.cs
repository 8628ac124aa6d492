// Firstrun/FirstRunActions.aspx: the first-run wizard's actions, picked by ?action=. saveadmincredentials checks and stores
// the built-in admin's user name and password (salted hash) and optionally a Windows account that is admin too;
// getcloudlink/linkusingtoken answer for the cloud link, which stays an error while no cloud site is linked.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using LS.Controllers;
using LS.DAL;
using Newtonsoft.Json;

namespace LS.CF
{
    public static class FirstRunActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            object answer;
            switch ((context.Request["action"] ?? "").ToLowerInvariant())
            {
                case "saveadmincredentials":
                    answer = SaveAdminCredentials(context.Request);
                    break;
                case "getcloudlink":
                case "linkusingtoken":
                    var cloud = new CloudConfigurationController(new CloudConfigurationRepository());
                    answer = cloud.GetHasCloudConfiguration()
                        ? new { Error = true, Emsg = "The cloud site cannot be reached from this installation.", ReturnValue = "" }
                        : new { Error = true, Emsg = "This installation is not linked to a cloud site.", ReturnValue = "" };
                    break;
                default:
                    answer = new { Error = true, Emsg = "Unknown action." };
                    break;
            }
            context.Response.ContentType = "text/plain";
            context.Response.Write(JsonConvert.SerializeObject(answer));
            context.Response.End();
        }

        private static object SaveAdminCredentials(HttpRequest request)
        {
            string user = request["adminAccountUsername"] ?? "", password = request["adminAccountPassword"] ?? "";
            string winUser = (request["winUsername"] ?? "").Trim();
            bool winAsAdmin = string.Equals(request["winUserAsAdminCheckbox"], "true", StringComparison.OrdinalIgnoreCase);

            string usernameError = user.Length == 0 ? "This field cannot be empty."
                : user.Length > 50 ? "This field cannot contain more than 50 characters."
                : user.Contains(" ") ? "This field cannot contain white spaces."
                : Regex.IsMatch(user, @"^\s+$|[<!@$#%^&:*()>]") ? "This field cannot contain special characters." : null;
            string passwordError = password.Length == 0 ? "This field cannot be empty."
                : password.Length > 100 ? "This field cannot contain more than 100 characters."
                : password.Length < 10 || !Regex.IsMatch(password, "[0-9]") || !Regex.IsMatch(password, "[A-Z]") || !Regex.IsMatch(password, "[a-z]")
                    ? "The password does not meet the requirements." : null;
            string winUserError = !winAsAdmin ? null
                : winUser.Length == 0 ? "This field cannot be empty."
                : winUser.Length > 150 ? "This field cannot contain more than 150 characters."
                : winUser.Contains(" ") ? "This field cannot contain white spaces."
                : Regex.IsMatch(winUser, @"[<!$#%^&:*()>]") ? "This field cannot contain special characters." : null;

            var returnValues = new { usernameError, passwordError, winUserError };
            if (usernameError != null || passwordError != null || winUserError != null)
                return new { Error = true, Emsg = "", ReturnValues = returnValues };
            if (!new ConfigController(new ConfigRepository()).IsFirstRun())
                return new { Error = true, Emsg = "The first run has already been completed.", ReturnValues = returnValues };

            var salt = new byte[16];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
            string hash;
            using (var sha = SHA256.Create())
                hash = Convert.ToBase64String(sha.ComputeHash(Combine(salt, Encoding.UTF8.GetBytes(password))));

            DB.ExecuteNonQuery("DELETE FROM tsysBuiltInAdmin");
            DB.ExecuteNonQuery("INSERT INTO tsysBuiltInAdmin (Username, PasswordSalt, PasswordHash, WindowsUser) VALUES (@user, @salt, @hash, @win)",
                DB.NewDBParameter("@user", user), DB.NewDBParameter("@salt", Convert.ToBase64String(salt)),
                DB.NewDBParameter("@hash", hash), DB.NewDBParameter("@win", winAsAdmin ? winUser : ""));
            return new { Error = false, Emsg = "", ReturnValues = returnValues };
        }

        private static byte[] Combine(byte[] a, byte[] b)
        {
            var all = new byte[a.Length + b.Length];
            a.CopyTo(all, 0);
            b.CopyTo(all, a.Length);
            return all;
        }
    }
}
