using System;
using System.Data;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>The deployment security options (deployment/packageshares.aspx) and their dialogs (deployment/PackageShareActions.aspx):
    /// the package share the scanning service deploys from (tsysPackageShare: path, account, password; the run mode new
    /// configurations start with) and the share of each IP range location (tsysIPLocations). action=editshare (share, name, password)
    /// and action=editsharelocation&amp;id= (sharePackage, shareUsername, sharePassword) draw their form on a GET and save it on a POST.
    /// A password is kept encrypted with the scanning servers' credential key; that encryption is the product's hidden code, so a
    /// new password is refused and only the placeholder the form shows for a stored one ("*****") or none passes.</summary>
    public static class PackageShares
    {
        private const string Placeholder = "*****";

        private static DataRow Share() =>
            DB.ExecuteDataset("SELECT IFNULL(MAX(SharePath), '') AS DefaultPackageShare, IFNULL(MAX(ShareUsername), '') AS DefaultShareUsername, " +
                              "IFNULL(MAX(SharePassword), '') AS SharePassword, MAX(EncryptionHash) AS EncryptionHash FROM tsysPackageShare").Rows[0];

        public static void Load(ref DataTable IprangeLocations, ref DataRow PackageShare, ref DataRow Settings, ref bool hasherror, ref bool MigrateToNetworkDiscovery)
        {
            IprangeLocations = DB.ExecuteDataset("SELECT LocationID, IPLocation, Realstart, Realend, IFNULL(PackageShare, '') AS PackageShare, " +
                                                 "IFNULL(ShareUsername, '') AS ShareUsername FROM tsysIPLocations ORDER BY IPLocation");
            PackageShare = Share();
            Settings = DB.ExecuteDataset("SELECT IFNULL((SELECT DeploymentRunMode FROM tsysPackageShare LIMIT 1), 1) AS DeploymentRunMode").Rows[0];
            // a stored password that no registered scanning server's key encrypted: the servers can't read it
            hasherror = Convert.ToInt32(DB.ExecuteScalar(
                "SELECT COUNT(*) FROM (SELECT SharePassword AS Password, EncryptionHash AS KeyHash FROM tsysPackageShare " +
                "UNION ALL SELECT SharePassword, ShareKeyHash FROM tsysIPLocations) p WHERE IFNULL(p.Password, '') <> '' AND " +
                "(p.KeyHash IS NULL OR p.KeyHash NOT IN (SELECT EncryptionKeyHash FROM tsysASServers WHERE EncryptionKeyHash IS NOT NULL))")) > 0;
            MigrateToNetworkDiscovery = !(DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM TsysConfig") is DBNull);
        }

        public static void Load(ref DataRow PackageShare, ref bool PasswordEmpty, ref DataRow CurrentIPLocation)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var action = (request["action"] ?? "").ToLowerInvariant();
            PackageShare = Share();
            PasswordEmpty = ((string)PackageShare["SharePassword"]).Length == 0;
            if (action == "editsharelocation")
            {
                int.TryParse(request["id"], out var id);
                var location = DB.ExecuteDataset("SELECT LocationID, IFNULL(PackageShare, '') AS packageShare, IFNULL(ShareUsername, '') AS shareUsername, " +
                                                 "IFNULL(SharePassword, '') AS SharePassword FROM tsysIPLocations WHERE LocationID = @id", DB.NewDBParameter("@id", id));
                if (location.Rows.Count == 0) { context.Response.StatusCode = 404; context.Response.End(); return; }
                CurrentIPLocation = location.Rows[0];
                PasswordEmpty = ((string)CurrentIPLocation["SharePassword"]).Length == 0;
            }
            if (request.HttpMethod != "POST" || (action != "editshare" && action != "editsharelocation")) return;

            var ret = new JsReturnObject();
            var form = request.Form;
            var forLocation = action == "editsharelocation";
            var share = (form[forLocation ? "sharePackage" : "share"] ?? "").Trim();
            var user = (form[forLocation ? "shareUsername" : "name"] ?? "").Trim();
            var password = form[forLocation ? "sharePassword" : "password"] ?? "";
            if (share.Length == 0 || user.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Enter the share and its username"); }
            else if (!(password == Placeholder && !PasswordEmpty) && password.Length > 0)
            { ret.Error = true; ret.Emsg = Tr.Do("The share password can't be stored: its encryption is not available in this installation."); }
            else if (forLocation)
                DB.ExecuteNonQuery("UPDATE tsysIPLocations SET PackageShare = @share, ShareUsername = @user WHERE LocationID = @id",
                    DB.NewDBParameter("@share", share), DB.NewDBParameter("@user", user), DB.NewDBParameter("@id", CurrentIPLocation["LocationID"]));
            else
            {
                if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysPackageShare")) == 0)
                    DB.ExecuteNonQuery("INSERT INTO tsysPackageShare (SharePath, ShareUsername) VALUES (@share, @user)", DB.NewDBParameter("@share", share), DB.NewDBParameter("@user", user));
                else
                    DB.ExecuteNonQuery("UPDATE tsysPackageShare SET SharePath = @share, ShareUsername = @user", DB.NewDBParameter("@share", share), DB.NewDBParameter("@user", user));
            }
            context.Response.Clear();
            context.Response.ContentType = "text/plain"; // the page's script parses it (JSON.parse)
            context.Response.Write(ret.GetJson());
            context.Response.End();
        }
    }
}
