/*
 * On each page load, looks up the sensor information for the session's current asset key and
 * exposes it through ScannedBy.
 */
using LS;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS.Models.Assets;
using LS.Queries;

public partial class Asset_Summary_It : LSPage
{
    public SensorInfo ScannedBy;

    protected void Page_Load(object sender, EventArgs e)
    {
        string assetKey = this.CurrentLSSession.CurrentAssetKey;
        ScannedBy = AssetSensorQuery.GetSensorInformationFromAsset(assetKey);
    }
}
