/*
 * Loads the combined relations of one asset and decides whether ended relations are shown.
 * HasEndedRelations comes from the full set before any filtering. The current user's
 * ShowEndedRelations setting then picks either the full table or the result of
 * EndedRelations.Hide.
 */
using System;
using System.Data;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.DAL;

public partial class Asset_Summary_ShowRelations : NoViewStatePage
{
    public DataTable CombinedRelations = new DataTable();
    public bool HasEndedRelations;
    public bool ShowEndedRelations;
    public int AssetId;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Read);

        AssetId = int.Parse(Request["AssetID"]);

        // Unlike the other pages, this controller is created for each request rather than held in
        // a static field.
        var relationController = new AssetRelationController(new AssetRelationRepository());
        var combinedRelationsWithEnded = relationController.GetCombinedRelations(AssetId);
        
        // Computed from the unfiltered set, so it reports ended relations even when they are
        // hidden below.
        HasEndedRelations = EndedRelations.Exist(combinedRelationsWithEnded);
        ShowEndedRelations = User.Current().ShowEndedRelations;
        CombinedRelations = ShowEndedRelations ? combinedRelationsWithEnded : EndedRelations.Hide(combinedRelationsWithEnded);
    }
}
