using System;
using System.Data;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>The replication page's dialog and table posts (configuration/DatabaseReplication/RemoteDatabaseActions.aspx).
    /// action=addRemoteDatabase / editRemoteDatabase&amp;ID= draw the form on a GET (the time schedules, and for an edit the row)
    /// and save it on a POST (IPDNS, port, password, description, schedule, enabled): an address, a port 1-65535, a password for a
    /// new one (the edit form's placeholder "*****" or none keeps the stored one) and a known schedule are required; the answer holds
    /// the row as the page's table shows it. scannow&amp;id= asks for a scan (RunNow); the table posts actDelRemoteDatabase (ID)
    /// and CHKactDatabaseReplication (ID, Enabled 1/0).</summary>
    public static class DatabaseReplicationActions
    {
        private const string Placeholder = "*****";

        public static void Load(ref DataTable timeschedules, ref DataTable RemoteDatabase)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var action = request["action"];
            if (request.HttpMethod == "POST")
            {
                var ret = new JsReturnObject();
                switch (action)
                {
                    case "addRemoteDatabase":
                    case "editRemoteDatabase":
                        Save(request, action == "editRemoteDatabase", ret);
                        break;
                    case "scannow":
                        Change("UPDATE tsysRemoteDatabases SET RunNow = 1 WHERE RemoteDatabaseID = @id", request["id"], ret);
                        break;
                    case "actDelRemoteDatabase":
                        Change("DELETE FROM tsysRemoteDatabases WHERE RemoteDatabaseID = @id", request.Form["ID"], ret);
                        break;
                    case "CHKactDatabaseReplication":
                        Change("UPDATE tsysRemoteDatabases SET Enabled = @enabled WHERE RemoteDatabaseID = @id", request.Form["ID"], ret,
                            DB.NewDBParameter("@enabled", request.Form["Enabled"] == "1"));
                        break;
                    default:
                        return;
                }
                context.Response.Clear();
                context.Response.Write(ret.GetJson());
                context.Response.End();
                return;
            }
            timeschedules = DB.ExecuteDataset("SELECT ScheduleID, ScheduleName FROM tsysDeploymentSchedules ORDER BY ScheduleName");
            if (action == "editRemoteDatabase")
                RemoteDatabase = RemoteDatabases("WHERE RemoteDatabaseID = @id", DB.NewDBParameter("@id", Id(request["ID"])));
        }

        /// <summary>The remote databases (all, or those <paramref name="where"/> selects), the address as "IP/DNS".</summary>
        public static DataTable RemoteDatabases(string where, params IDbDataParameter[] parameters) =>
            DB.ExecuteDataset("SELECT RemoteDatabaseID, IPDNS AS `IP/DNS`, Port, Description, ScheduleID, Enabled, RunNow, LastScan FROM tsysRemoteDatabases " +
                              where + " ORDER BY IPDNS, Port", parameters);

        private static int Id(string value) => int.TryParse(value, out var id) ? id : 0;

        private static void Change(string sql, string id, JsReturnObject ret, params IDbDataParameter[] parameters)
        {
            var all = new IDbDataParameter[parameters.Length + 1];
            parameters.CopyTo(all, 0);
            all[parameters.Length] = DB.NewDBParameter("@id", Id(id));
            if (DB.ExecuteNonQuery(sql, all) == 0) { ret.Error = true; ret.Emsg = Tr.Do("The remote database was not found."); }
        }

        private static void Save(HttpRequest request, bool editing, JsReturnObject ret)
        {
            var form = request.Form;
            var id = Id(request.QueryString["ID"]);
            string address = (form["IPDNS"] ?? "").Trim(), password = form["password"] ?? "", description = (form["description"] ?? "").Trim();
            bool enabled = form["enabled"] == "true";
            void Fail(string message) { ret.Error = true; ret.Emsg = Tr.Do(message); }
            if (editing && Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysRemoteDatabases WHERE RemoteDatabaseID = @id", DB.NewDBParameter("@id", id))) == 0)
            { Fail("The remote database was not found."); return; }
            if (address.Length == 0) { Fail("Enter the IP or DNS address of the remote database."); return; }
            if (!int.TryParse((form["port"] ?? "").Trim(), out var port) || port < 1 || port > 65535) { Fail("Enter a port from 1 to 65535."); return; }
            bool keepPassword = editing && (password == Placeholder || password.Length == 0);
            if (!keepPassword && password.Length == 0) { Fail("Enter the password of the remote database."); return; }
            var schedule = DB.ExecuteDataset("SELECT ScheduleID, ScheduleName FROM tsysDeploymentSchedules WHERE ScheduleID = @id", DB.NewDBParameter("@id", Id(form["schedule"])));
            if (schedule.Rows.Count == 0) { Fail("Choose a schedule."); return; }

            var parameters = new[] { DB.NewDBParameter("@address", address), DB.NewDBParameter("@port", port), DB.NewDBParameter("@password", password),
                DB.NewDBParameter("@description", description), DB.NewDBParameter("@schedule", schedule.Rows[0]["ScheduleID"]), DB.NewDBParameter("@enabled", enabled),
                DB.NewDBParameter("@id", id) };
            if (editing)
                DB.ExecuteNonQuery("UPDATE tsysRemoteDatabases SET IPDNS = @address, Port = @port, Description = @description, ScheduleID = @schedule, Enabled = @enabled" +
                                   (keepPassword ? "" : ", Password = @password") + " WHERE RemoteDatabaseID = @id", parameters);
            else
            {
                DB.ExecuteNonQuery("INSERT INTO tsysRemoteDatabases (IPDNS, Port, Password, Description, ScheduleID, Enabled) VALUES (@address, @port, @password, @description, @schedule, @enabled)", parameters);
                id = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(RemoteDatabaseID) FROM tsysRemoteDatabases"));
            }

            var row = RemoteDatabases("WHERE RemoteDatabaseID = @id", DB.NewDBParameter("@id", id)).Rows[0];
            string prefix = General.PathPrefix(), actions = prefix + "configuration/DatabaseReplication/RemoteDatabaseActions.aspx";
            string scanNow = Convert.ToBoolean(row["RunNow"]) ? "<span class=\"lastScan\">" + Tr.Do("In scanning queue") + "</span>"
                : "<a class=\"btn scannow scanbtn\" href=\"" + actions + "?action=scannow&id=" + id + "\"><img src=\"" + prefix + "images/scannow.png\" width=\"10\" height=\"10\" />" + Tr.Do("Scan now") + "</a>";
            string check = "<input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\"" + (enabled ? " checked='checked'" : "") + "/>";
            string ip = HttpUtility.HtmlEncode(address), desc = HttpUtility.HtmlEncode(description);
            if (editing)
                ret.AddedRows.Add(new object[] { scanNow, check, ip, port.ToString(), desc });
            else
                ret.AddedRows.Add(new object[] { scanNow, id.ToString(), check, "<img src=\"" + prefix + "images/dbrep.png\" width=\"16\" height=\"16\" />", ip, port.ToString(), desc,
                    HttpUtility.HtmlEncode(schedule.Rows[0]["ScheduleName"]), "",
                    "<a href=\"" + actions + "?action=editRemoteDatabase&amp;ID=" + id + "\" class=\"actEditRemoteDatabase\"><img src=\"" + prefix + "images/edit.png\" /></a>" });
        }
    }
}
