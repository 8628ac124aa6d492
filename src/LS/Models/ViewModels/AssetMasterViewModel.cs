// Data of the asset master page (asset.master) that the asset pages share: the asset row and its related rows.
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;

namespace LS.Models.ViewModels
{
    public class AssetMasterViewModel
    {
        public ContentPlaceHolder AssetHead { get; set; }
        /// <summary>The asset: one row (tblAssets with its custom fields, type, state and OS), none for a new asset.</summary>
        public DataTable DsAsset = new DataTable();
        public DataTable DsAssetVendor = new DataTable();
        /// <summary>The 20 custom fields' names and kinds (tsysAssetCustomNames), in field order.</summary>
        public DataTable DsCustomNames = new DataTable();
        public DataTable DsWindowsNetwork = new DataTable();
        /// <summary>The location asset this asset is placed in (AssetID, AssetName, RelationID), if any.</summary>
        public DataTable Location = new DataTable();
        public List<HyperVGuest> HyperVGuests;
        public List<Powershell.PowershellDefinition> PowershellDefinitions = new List<Powershell.PowershellDefinition>();
        public List<LS.Models.Oid.OIDKey> OidKeys = new List<LS.Models.Oid.OIDKey>();
        public LS.Models.Exchange.ExchangeServer ExchangeServerData;
        public Sccm.SccmAsset SccmAsset;
        public int SccmServerAssetId;
        public string SccmServerName;
        public string SccmServerIcon;
        public bool VproEnabled;
        public string VproUrl;
        public string VproVersion;
        public bool ShouldShowLastseen = true;
        /// <summary>Scan errors recorded for the asset.</summary>
        public int ErrorCount;
        /// <summary>The page class (lower case, e.g. "asp.asset_aspx") that runs under the master.</summary>
        public string CurrentPage = "";
        public string ActionPath = "";
        /// <summary>Image of the asset's type (tsysAssetTypes.AssetTypeIcon16), used as the page's icon.</summary>
        public string AssetImage = "";
        /// <summary>Assets that count against the licence.</summary>
        public int LicensedAssets;
        /// <summary>Whether the asset runs Windows 6.0 (Vista) or later (tblAssets.Version): the hardware tab's sections only those scan.</summary>
        public bool IsVistaOrLater;
    }

    public class HyperVGuest
    {
        public int AssetId { get; set; }
        public string Name { get; set; }
        public string HostName { get; set; }
    }
}
