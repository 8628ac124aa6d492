/*
 * Loads IoMT scan data for one asset: who scanned it, its protocols and its fields. It does so
 * only when the medical-protocols feature toggle is on and the type request value is the IoMT
 * software type.
 */
#region

using System;
using System.Collections.Generic;
using Miletra.FeatureToggles;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models.Iomt;

#endregion

public partial class Asset_Summary_Iomt : NoViewStatePage
{
    public IomtScannedBy ScannedBy;
    public List<string> Protocols = new List<string>();
    public List<IomtField> IomtFields = new List<IomtField>();
    public int Type;
    private static readonly IomtController IomtController = new IomtController(new IomtRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.Normal);
        var assetId = int.Parse(Request["AssetID"]);
        Type = int.Parse(Request["type"]);

        // Returning here leaves ScannedBy null and both lists empty; type is parsed before this
        // check, so a missing type value throws even when the toggle is off.
        if (!FeatureTogglesProvider.IsMedicalProtocolsEnabled || Type != (int) LS.Enums.Asset.IomtSoftware)
        {
            return;
        }

        ScannedBy = IomtController.GetScannedByAssetId(assetId);
        Protocols = IomtController.GetProtocolsByAssetId(assetId);
        IomtFields = IomtController.GetIomtFieldsByAssetId(assetId);
    }
}
