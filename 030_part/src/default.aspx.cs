/*
 * Loads the asset type table for the page, builds a list of integer ids treated as locked, and
 * seeds a per-database setting with 0 when it has no value; Page_Load fills both protected fields
 * for the markup to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Miletra;
using LS.CustomControls;
using Miletra.Web.Security;
using LS;

public partial class Configuration_AssetMapping_Default : LsPage 
{
    protected System.Data.DataTable TsysAssetTypes;
    protected List<int> Lockeditems = new List<int>();

    protected void Page_Load(object sender, EventArgs e)
    {
        User.ValidateAdvanced(HttpContext.Current);
        
      
        // COLLATE Latin1_General_CI_AI sorts names ignoring case and accents.
        string sql = "SELECT AssetType, AssetTypename, AssetTypeIcon10, Assettypeicon16, AssetTypeIcon48, CloudId " +
            "FROM TSys_assetTypes ORDER by AssetTypename COLLATE Latin1_General_CI_AI";
        TsysAssetTypes = Db.SelectQuery(sql);

        // Enumerable.Range takes a start and a count, so Range(20, 21) adds 20 through 40; ranges
        // overlap and repeats stay in the list.
        Lockeditems.AddRange(Enumerable.Range(0, 29));
        Lockeditems.AddRange(Enumerable.Range(20, 21));
        Lockeditems.AddRange(Enumerable.Range(24, 27));
        Lockeditems.AddRange(Enumerable.Range(42, 43));
        Lockeditems.AddRange(Enumerable.Range(51, 52));
        Lockeditems.Add(800);
        Lockeditems.Add(2);

        // A whitespace-only value also counts as absent and triggers the insert.
        if (string.IsNullOrWhiteSpace(LsDbControl.GetAppSetting("OIDLookupAllowOverwrite" + LSNewConfig.DbName))) Db.InsertQuery("INSERT INTO tsyssettings_sql (settingName,settingValue) VALUES ('OIDLookupAllowOverwrite" + LSNewConfig.DbName + "',0);"); //add in db if not exists
        
    }

}
