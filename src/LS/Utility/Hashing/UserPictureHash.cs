// The file name a user's uploaded picture is stored under in ~/userpictures/: a hash of domain\username, so any name
// makes a safe file name.
using System.Security.Cryptography;
using System.Text;

namespace LS.Utility.Hashing
{
    public static class UserPictureHash
    {
        public static string ComputeFileName(string userdomain, string username)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(((userdomain ?? "") + "\\" + (username ?? "")).ToLowerInvariant()));
                var sb = new StringBuilder();
                foreach (var b in hash) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>The picture's application-relative path.</summary>
        public static string GetRelativePath(string userdomain, string username) => "~/userpictures/" + ComputeFileName(userdomain, username) + ".jpg";
    }
}
