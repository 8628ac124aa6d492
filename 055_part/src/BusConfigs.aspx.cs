/*
 * Loads the bus configurations of the asset named by the cookie. When that asset is a switch
 * cabinet with exactly one configuration holding exactly one module, it shows that module's child
 * configurations instead. It then preselects the child module with the lowest position, and
 * records the cabinet module as its parent.
 */
using LS;
using LS.Enums;
using LS.Helpers;
using LS.Interfaces;
using LS.Models;
using LS.Models.Ot;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

public partial class Asset_Ot_BusConfigs : LS.Page
{
    private Asset _asset;

    private const string AssetTypeOtSwitchcabinet = "OT.Switchcabinet";

    protected List<OtBusConfig> BusConfigs;
    /// <summary>
    /// These stay null unless HandleSwitchcabinetAsset runs.
    /// </summary>
    protected string SelectedModuleId;
    protected string SelectedModuleParentId;

    protected void Page_Load(object sender, EventArgs e)
    {
        var bam = new BusAssetManager();
        BusConfigs = bam.ReadBusConfigs(LSCookie.AssetIDint);

        var assetID = LSCookie.AssetIDint;
        _asset = Asset.Get(assetID, LSCookie.UserIDint);

        var assettypeinfo = _asset.Extendedinfo.Find(x => x.FieldName == OtConstants.ExtInfoFieldName).Value;
        // Any asset type, or any other count of configurations or modules, leaves the top-level
        // list unselected.
        if (assettypeinfo == AssetTypeOtSwitchcabinet && BusConfigs.Count == 1 && BusConfigs[0].OtModules.Count == 1)
        {
            HandleSwitchcabinetAsset();
        }
    }

    private void HandleSwitchcabinetAsset()
    {
        var parentModule = BusConfigs[0].OtModules[0];
        SelectedModuleId = BusConfigs[0].OtModules[0].Id.ToString();

        // From here the page works with the cabinet module's children, not the asset's own
        // configurations.
        BusConfigs = parentModule.BusConfigs;
        if (BusConfigs.Count > 0)
        {
            SelectedModuleParentId = SelectedModuleId;

            // This orders by each configuration's first module position, and an empty
            // configuration counts as 0. With positions 3 and 1, the configuration at 1 wins.
            var smallestChildA = BusConfigs.OrderBy(x => x.OtModules != null && x.OtModules.Count > 0 ? x.OtModules.First().PositionInBusConfig : 0).First();
            SelectedModuleId = smallestChildA.OtModules != null && smallestChildA.OtModules.Count > 0 ? smallestChildA.OtModules.First().Id.ToString() : null;
        }
    }
}
