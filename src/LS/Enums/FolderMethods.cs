// Where the console keeps its files: the helpdesk logo is served from the site's helpdesk/logo folder, the others lie
// under App_Data. A folder is created when first asked for.
using System.IO;
using System.Web;

namespace LS.Enums
{
    public static class FolderMethods
    {
        public static string GetPath(LSFolder folder)
        {
            var path = folder == LSFolder.uploadsLogos
                ? Path.Combine(HttpRuntime.AppDomainAppPath, "helpdesk", "logo")
                : Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", folder.ToString());
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
