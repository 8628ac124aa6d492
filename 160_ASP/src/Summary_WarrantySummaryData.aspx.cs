/*
 * Loads the warranty rows of one asset. Each warranty is joined to its detail rows, which give the
 * start date, end date and service type alongside the purchase country and ship date.
 */
#region

using System;
using System.Data;

#endregion

public partial class Asset_Summary_WarrantySummaryData : LS.NoViewStatePage
{
    public DataTable DsWarranty = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Normal);
        var assetId = int.Parse(Request["AssetID"]);

        // Only warranties with a LastWarrantySuccess value are returned, and they are sorted with
        // the latest warranty end date first.
        DsWarranty = LS.DB.ExecuteDataset(@"SELECT tblWarranty.PurchaseCountry, tblWarranty.ShipDate, tblWarrantyDetails.WarrantyStartDate,
                                        tblWarrantyDetails.WarrantyEndDate,tblWarrantyDetails.ServiceType FROM tblWarranty
                                        INNER JOIN tblWarrantyDetails ON tblWarranty.WarrantyId = tblWarrantyDetails.WarrantyId
                                        WHERE (NOT (tblWarranty.LastWarrantySuccess IS NULL)) AND (tblWarranty.AssetId = @assetid)
                                        ORDER BY tblWarrantyDetails.WarrantyEndDate DESC",
            true, LS.DB.NewDBParameter("@assetid", assetId));
    }
}
