using System.Data;
using System.Linq;
using System.Web;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The asset mapping page's feed (Configuration/AssetMapping/getJson.aspx): action=getassettypes answers every asset type
    /// (tsysAssetTypes) by name as AddedRows of [name, number], for the OID table's type lists.</summary>
    public static class AssetMapping
    {
        public static void Load()
        {
            if (HttpContext.Current.Request["action"] != "getassettypes") return;
            var types = DB.ExecuteDataset("SELECT AssetTypename, AssetType FROM tsysAssetTypes ORDER BY AssetTypename").Rows.Cast<DataRow>()
                .Select(r => new object[] { r["AssetTypename"], r["AssetType"] }).ToArray();
            var response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/json";
            response.Write(JsonConvert.SerializeObject(new { AddedRows = types }));
            response.End();
        }
    }
}
