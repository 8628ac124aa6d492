// The Entra ID users widget (Widgets/AzureAdUsers.aspx): per scanned tenant (its name from tblO365Organization), its
// users counted per group they are a member of; users in no group count under an empty group name.
using System;
using System.Data;
using System.Linq;
using LS.Models.AzureAd.Widgets;
using LS.Models.ViewModels.AzureAd;

namespace LS.Widgets
{
    public static class AzureAdUsers
    {
        public static AzureAdUsersViewModel Load(object sender, EventArgs e)
        {
            var rows = DB.ExecuteDataset(
                "SELECT u.TenantId, IFNULL(o.DisplayName, u.TenantId) AS TenantName, IFNULL(g.DisplayName, '') AS GroupName, " +
                "SUM(CASE WHEN u.AccountEnabled = 1 THEN 1 ELSE 0 END) AS Enabled, COUNT(*) AS Total FROM tblAzureAdUser u " +
                "LEFT JOIN tblO365Organization o ON o.TenantId = u.TenantId LEFT JOIN tblAzureAdGroupMember m ON m.UserId = u.Id " +
                "LEFT JOIN tblAzureAdGroup g ON g.Id = m.GroupId WHERE u.TenantId IS NOT NULL " +
                "GROUP BY u.TenantId, IFNULL(o.DisplayName, u.TenantId), IFNULL(g.DisplayName, '') ORDER BY TenantName, u.TenantId, GroupName").Rows.Cast<DataRow>();
            return new AzureAdUsersViewModel
            {
                AzureAdTenantUserAmounts = rows.GroupBy(r => r["TenantId"].ToString()).Select(t => new AzureAdUserTenantInfo
                {
                    TenantId = t.Key, TenantName = t.First()["TenantName"].ToString(),
                    UserAmountsPerGroup = t.Select(r => new AzureAdUserAmountPerGroup
                    {
                        GroupName = r["GroupName"].ToString(), Enabled = Convert.ToInt32(r["Enabled"]), Total = Convert.ToInt32(r["Total"]),
                    }).ToList(),
                }).ToList(),
            };
        }
    }
}
