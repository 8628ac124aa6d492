/*
 * Resolves the asset ID, reads the greyed-out and ended-relation options, and fills the relation
 * fields before base.OnLoad raises the Load event.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using LS;
using LS.WS;
using LS.WS.Actions;

public partial class Asset_Summary_ShowRelations : Page
{
    // Set at the top as we need them for the below method
    protected int? offset;
    protected int? fetchSize;
    protected int AssetId = 0;
    protected DataTable CombinedRelations;
    protected bool ShowEndedRelations;
    protected bool HasEndedRelations;

    protected override void OnLoad(EventArgs e)
    {
        if (!String.IsNullOrEmpty(Request.QueryString["AssetId"]))
        {
            AssetId = Convert.ToInt32(Request.QueryString["AssetId"]);
        }
        else
        {
            AssetId = Asset.GetAssIDFromUID(Request.QueryString["UID"]);
        }

        bool showGreyedOutRelations = true;

        // Only the value "0" hides greyed-out relations; anything else, or no value, shows them.
        if (Request.QueryString["showgreyed"] != null && Request.QueryString["showgreyed"] == "0")
        {
            showGreyedOutRelations = false;
        }

        ShowEndedRelations = SessionUtils.GetItem<bool>("pref.asset.showEndedRelations") == true;
        // Passes true when the preference is set and null otherwise, never false.
        bool? showEnded = ShowEndedRelations ? true : (bool?)null;

        // Retrieve the relations of the asset
        CombinedRelations = DB.RetrieveAssetRelations(AssetId, showGreyedOutRelations, showEnded);
        // Computed independently of the session preference.
        HasEndedRelations = DB.HasAssetRelations(AssetId, showEnded: false);

        // Called last so Load handlers see the filled fields.
        base.OnLoad(e);
    }
}
