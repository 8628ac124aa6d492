/*
 * For printer-type assets, loads toner rows and page counters from tblAssetCustom, then derives
 * total, mono and colour page counts. Other types return early with empty tables and zero counts.
 */
using System;
using System.Data;
using System.Web.Profile;
using LS.Enums;

/// <summary>
/// Summary description for Asset_Summary_Printer.
/// </summary>
public class Asset_Summary_Printer : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.DeviceReadAccess);

        int assetId = int.Parse(Request["AssetID"]);

        if (int.Parse(Request["type"]) != ((int) AssetType.Printer))
            return;

        DsToners = LS.DB.ExecuteDataset("SELECT * FROM tblcustdevprinter WHERE assetid = @assetId ORDER BY tonernr", true, LS.DB.NewDBParameter("@assetId", assetId));

        DsPrinter = LS.DB.ExecuteDataset(@"SELECT Printedpages, Printerstatus, PrintedColorPages, PrintedMonoPages
                            FROM tblAssetCustom WHERE AssetID = @assetId", true, LS.DB.NewDBParameter("@assetId", assetId));

        if (DsPrinter.Rows.Count <= 0)
            return;

        try
        {
            // decimal.ToInt32 throws OverflowException for counts outside the int range; the catch
            // takes any exception and stores a fixed fallback just below Int32.MaxValue.
            TotalPrinted = decimal.ToInt32(LS.Utils.FixDbNull<decimal>(DsPrinter.Rows[0]["Printedpages"]));
        }
        catch (Exception)
        {
            TotalPrinted = Int32.MaxValue - 100;
        }

        object objMono = DsPrinter.Rows[0]["PrintedMonoPages"];
        object objColor = DsPrinter.Rows[0]["PrintedColorPages"];

        // The split is adjusted only when both the mono and colour columns are non-null. Example:
        // total 0, mono 30 and colour 10 give a total of 40. Total 500 with mono and colour at 0
        // sets colour to 500 and leaves mono at 0, because the mono test runs first. Negative
        // counts are then clamped to 0.
        if (!Equals(DBNull.Value, objMono) && !Equals(DBNull.Value, objColor))
        {
            MonoPrinted = LS.Utils.FixDbNull<int>(DsPrinter.Rows[0]["PrintedMonoPages"]);
            ColorPrinted = LS.Utils.FixDbNull<int>(DsPrinter.Rows[0]["PrintedColorPages"]);

            if (TotalPrinted == 0)
                TotalPrinted = ColorPrinted + MonoPrinted;
            if (MonoPrinted == 0)
                ColorPrinted = TotalPrinted;
            if (ColorPrinted == 0)
                MonoPrinted = TotalPrinted;
            if (ColorPrinted < 0)
                ColorPrinted = 0;
            if (MonoPrinted < 0)
                MonoPrinted = 0;
        }
    }

    public DataTable DsToners = new DataTable();
    public DataTable DsPrinter = new DataTable();
    public int TotalPrinted;
    public int MonoPrinted;
    public int ColorPrinted;
    
    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
}
