// Scanning queue (WR-13): the scanning server a page shows, the registered servers, the lists the queue pages read
// (stored procedures in db/schema/20-web.sql), request values and settings.
using System;
using System.Data;
using System.Data.Common;
using Miletra.SqlServer;
using System.Linq;
using System.Web;

namespace LS
{
    public static partial class General
    {
        /// <summary>The scanning server asked for (?server=), else the first registered one; "" when none is registered.</summary>
        public static string GetScanServer()
        {
            var asked = HttpContext.Current?.Request["server"];
            if (!string.IsNullOrEmpty(asked)) return asked;
            return Convert.ToString(DB.ExecuteScalar("SELECT TOP 1 Servername FROM tsysASServers ORDER BY Servername")) ?? "";
        }

        /// <summary>The registered scanning servers (column Servername).</summary>
        public static DataTable GetScanServers() => DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");

        /// <summary>The scanning servers the current user may see: all registered ones (no per-user server limits are kept).</summary>
        public static DataTable GetAvailableScanServers() => GetScanServers();

        /// <summary>The rows of a stored procedure, its arguments passed in order.</summary>
        public static DataTable GetList(string procedure, params string[] arguments)
        {
            if (!procedure.All(c => char.IsLetterOrDigit(c) || c == '_')) throw new ArgumentException("Not a procedure name", nameof(procedure));
            var parameters = arguments.Select((a, i) => DB.NewDBParameter("@p" + i, a)).ToArray();
            return DB.ExecuteDataset("CALL " + procedure + "(" + string.Join(", ", parameters.Select(p => p.ParameterName)) + ")", parameters);
        }

        /// <summary>Refuses a post another site's page sent: its Origin (else Referer) header names another host than this request's.</summary>
        public static void ValidateCsrf()
        {
            var request = HttpContext.Current.Request;
            var from = request.Headers["Origin"] ?? request.Headers["Referer"];
            if (!string.IsNullOrEmpty(from) && from != "null"
                && !(Uri.TryCreate(from, UriKind.Absolute, out var uri) && string.Equals(uri.Authority, request.Url.Authority, StringComparison.OrdinalIgnoreCase)))
                throw new Exceptions.CustomException("The request came from another site.", from);
        }

        /// <summary>Scanning settings are locked while the installation moves to network discovery.</summary>
        public static void ThrowIfMigratingToNetworkDiscovery()
        {
            if (new Controllers.ConfigController().GetIsMigratingToNetworkDiscovery())
                throw new Exceptions.CustomException("Scanning settings can't be changed while the installation is migrating to network discovery.");
        }

        /// <summary>Refuses a name with the markup signs &lt; or &gt;.</summary>
        public static void CheckForSpecialSigns(string value)
        {
            if (value != null && value.IndexOfAny(new[] { '<', '>' }) >= 0)
                throw new Exceptions.CustomException("Special signs (< and >) are not allowed.");
        }

        /// <summary>A request value (query string or form), "" when absent.</summary>
        public static string SQLReq(string name) => HttpContext.Current?.Request[name] ?? "";

        /// <summary>An open connection to the product database, through the SQL Server stand-in (stubs/SqlServer) as LS.DB's.</summary>
        public static DbConnection LogLsSQLReadinFile()
        {
            var conn = SqlServerDb.CreateConnection(DB.ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>A console setting (tsysSettings) is "True"; false when it is not set.</summary>
        public static bool CheckSettingBooleanValue(string settingName) =>
            string.Equals(Convert.ToString(DB.ExecuteScalar("SELECT SettingValue FROM tsysSettings WHERE SettingName = @name",
                DB.NewDBParameter("@name", settingName))), "True", StringComparison.OrdinalIgnoreCase);

        /// <summary>The scanning server is not registered, or its service has not polled (tsysASServers.ServiceLastPolled, written
        /// each minute by the service status job) in the last five minutes.</summary>
        public static bool ServiceDown(string scanServer) =>
            Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysASServers WHERE Servername = @server AND ServiceLastPolled >= @since",
                DB.NewDBParameter("@server", scanServer ?? ""), DB.NewDBParameter("@since", DateTime.Now.AddMinutes(-5)))) == 0;
    }
}
