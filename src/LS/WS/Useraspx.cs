// The user page (user.aspx): finds the requested user (username + userdomain, or upn) in the sources the console
// holds — Active Directory users (tblADusers), helpdesk users (htblusers), local accounts of scanned computers
// (the user's domain is a scanned asset's name) — and builds the query its tabs are executed with.
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using LS.Enums;
using LS.Models.ViewModels;

namespace LS.WS
{
    public static class Useraspx
    {
        public static UserViewModel Load(object sender, EventArgs e, HtmlHead header)
        {
            var request = HttpContext.Current.Request;
            var vm = new UserViewModel
            {
                Username = request["username"] ?? "",
                Userdomain = request["userdomain"] ?? "",
                Upn = request["upn"] ?? "",
                Editing = request["edit"] == "1" && User.Current().IsInRole(Permission.EditUserInformation),
            };

            var ad = DB.ExecuteDataset("SELECT Username, Userdomain, Displayname, UPN, OU, Enabled FROM tblADusers " +
                                       "WHERE (Username = @username AND Userdomain = @userdomain) OR (@upn <> '' AND UPN = @upn)",
                DB.NewDBParameter("@username", vm.Username), DB.NewDBParameter("@userdomain", vm.Userdomain), DB.NewDBParameter("@upn", vm.Upn));
            if (ad.Rows.Count > 0)
            {
                var row = ad.Rows[0];
                vm.HasOnPremisesAdData = true;
                vm.Username = row["Username"].ToString();
                vm.Userdomain = row["Userdomain"].ToString();
                vm.Displayname = row["Displayname"] as string;
                vm.Ou = row["OU"] as string ?? "";
                if (string.IsNullOrEmpty(vm.Upn)) vm.Upn = row["UPN"] as string ?? "";
                vm.IsEnabled = Convert.ToBoolean(row["Enabled"]);
            }
            else if (vm.Userdomain != "")
            {
                vm.IsLocalUser = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE AssetName = @domain",
                    DB.NewDBParameter("@domain", vm.Userdomain))) > 0;
            }

            var hd = DB.ExecuteScalar("SELECT userid FROM htblusers WHERE username = @username AND userdomain = @userdomain",
                DB.NewDBParameter("@username", vm.Username), DB.NewDBParameter("@userdomain", vm.Userdomain));
            vm.HdUserId = hd == null || hd is DBNull ? 0 : Convert.ToInt32(hd);
            // WR-2b: the cloud sources of the user's upn: Entra ID, Microsoft 365, the Exchange servers that hold it
            if (vm.Upn != "")
            {
                vm.HasAzureAdData = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAzureAdUser WHERE UserPrincipalName = @upn", DB.NewDBParameter("@upn", vm.Upn))) > 0;
                vm.HasOffice365Data = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblO365User WHERE UserPrincipalName = @upn", DB.NewDBParameter("@upn", vm.Upn))) > 0;
                foreach (DataRow x in DB.ExecuteDataset("SELECT u.UserId, a.AssetName FROM tblExchangeUser u JOIN tblExchangeServer s ON s.ServerId = u.ServerId " +
                                                        "JOIN tblAssets a ON a.AssetID = s.AssetID WHERE u.UserPrincipalName = @upn ORDER BY a.AssetName", DB.NewDBParameter("@upn", vm.Upn)).Rows)
                    vm.ExchangeUserIdsAndServernames[Convert.ToInt32(x["UserId"])] = Convert.ToString(x["AssetName"]);
            }

            vm.TabUrlParameters = "?username=" + HttpUtility.UrlEncode(vm.Username) + "&userdomain=" + HttpUtility.UrlEncode(vm.Userdomain) +
                                  "&upn=" + HttpUtility.UrlEncode(vm.Upn) + (vm.Editing ? "&edit=1" : "");
            if (header != null) header.Title = vm.GetUserDisplayName();
            return vm;
        }
    }
}
