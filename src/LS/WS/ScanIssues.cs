using System;
using System.Data;
using System.Linq;
using System.Web;
using LS.Models.ViewModels;

namespace LS.WS
{
    /// <summary>The scan issues of the asset of the request (AssetID; popup=1 for the popup form) for Asset/ScanIssues.aspx.</summary>
    public static class ScanIssues
    {
        public static ScanIssuesViewModel Load()
        {
            var request = HttpContext.Current.Request;
            var model = new ScanIssuesViewModel { AssetId = int.Parse(request["AssetID"]), Popup = request["popup"] == "1" };
            var asset = DB.ExecuteDataset("SELECT AssetName, Domain, Assettype, OScode, Lasttried FROM tblAssets WHERE AssetID = @assetid",
                DB.NewDBParameter("@assetid", model.AssetId));
            if (asset.Rows.Count == 0) return model;
            var row = asset.Rows[0];
            model.AssetName = row["AssetName"].ToString();
            model.Domain = row["Domain"] as string;
            model.IsUnscannedWindows = Convert.ToInt32(row["Assettype"]) == -1 && string.IsNullOrEmpty(row["OScode"] as string);
            model.Errors = DB.ExecuteDataset("SELECT CFGname, Errortext, ErrorType FROM tblerrors WHERE AssetID = @assetid ORDER BY ErrorID",
                    DB.NewDBParameter("@assetid", model.AssetId)).Rows.Cast<DataRow>()
                .Select(r => new ScanIssue { CfgName = r["CFGname"] as string, ErrorText = r["Errortext"] as string, ErrorType = Utils.FixDbNull<int>(r["ErrorType"]) })
                .ToList();
            if (model.Errors.Count > 0) model.ScanError = (Enums.ScanError)model.Errors[0].ErrorType;
            model.TitleIcon = "<img src=\"" + General.PathPrefix() + "images/Warning16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;";
            model.ScanIssueFoundTr = "<tr><td>" + model.TitleIcon + "<strong>Scan issue found</strong></td></tr>";
            model.DateTag = row["Lasttried"] == DBNull.Value ? "" :
                "<div class=\"scanIssuesDate\">Last tried: " + HttpUtility.HtmlEncode(Convert.ToDateTime(row["Lasttried"]).ToString(User.Current().DateTimeFormat)) + "</div>";
            return model;
        }
    }
}
