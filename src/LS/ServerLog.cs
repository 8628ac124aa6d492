using System.Data;
using System.Web;

namespace LS
{
    /// <summary>The server log (configuration/ServerLog/Default.aspx): the scanning servers (tsysASServers) and the rows one
    /// of them wrote to tsyserrors, newest first. ?server= picks the server, else the first one.</summary>
    public static class ServerLog
    {
        public static void Load(ref DataTable servers, ref string scanserver, ref DataTable result)
        {
            servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            scanserver = HttpContext.Current.Request["server"];
            if (string.IsNullOrEmpty(scanserver) && servers.Rows.Count > 0) scanserver = (string)servers.Rows[0]["Servername"];
            result = DB.ExecuteDataset(
                "SELECT CASE WHEN ErrorType IN (0, 8, 9) THEN 'Performanceinfo.png' ELSE 'Warning.png' END AS icon, Added AS Date, ErrorText AS Message " +
                "FROM tsyserrors WHERE Scanserver = @server ORDER BY Added DESC, Errorid DESC", DB.NewDBParameter("@server", scanserver ?? ""));
        }
    }
}
