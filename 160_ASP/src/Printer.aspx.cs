/*
 * Checks asset-view permission, then for printer assets loads toner rows and page-count figures
 * into public fields, stopping early when the type is not a printer or no count row exists. The
 * mono and colour counts are then reconciled against the total.
 */
using System;
using System.Web.UI;
using LS;
using LS.Enums;
using System.Data;

public partial class Asset_Summary_Printer : NoViewStatePage
{
    public DataTable DsToners = new DataTable();
    public DataTable DsPrinter = new DataTable();
    public int TotalPrinted;
    public int MonoPrinted;
    public int ColorPrinted;

    protected void Page_Load(Object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ViewAssets);
        int assetId = int.Parse(Request["AssetID"]);
        
        // On an early return the tables stay empty and every count stays 0.
        if (int.Parse(Request["type"]) != (int)AssetType.Printer) return;

        DsToners = DB.ExecuteDataset("SELECT * FROM tblcustdevprinter WHERE assetid = @assetId ORDER BY tonernr",
            true, DB.NewDBParameter("@assetId", assetId));
        DsPrinter = DB.ExecuteDataset(@"SELECT Printedpages, Printerstatus, PrintedColorPages, PrintedMonoPages
                            FROM tblAssetCustom WHERE AssetID = @assetId", true, DB.NewDBParameter("@assetId", assetId));

        if (DsPrinter.Rows.Count <= 0) return;

        try
        {
            // Any exception here, such as Decimal.ToInt32 overflowing, sets the total to
            // Int32.MaxValue - 100.
            TotalPrinted = Decimal.ToInt32(Utils.FixDbNull<decimal>(DsPrinter.Rows[0]["Printedpages"]));
        }
        catch(Exception)
        {
            TotalPrinted = Int32.MaxValue - 100;
        }
        
        var monoPrinted = DsPrinter.Rows[0]["PrintedMonoPages"];
        var colorPrinted = DsPrinter.Rows[0]["PrintedColorPages"];

        // If either split column is DBNull, mono and colour both stay 0.
        if (!System.DBNull.Value.Equals(monoPrinted) && !System.DBNull.Value.Equals(colorPrinted))
        {
            MonoPrinted = Utils.FixDbNull<int>(DsPrinter.Rows[0]["PrintedMonoPages"]);
            ColorPrinted = Utils.FixDbNull<int>(DsPrinter.Rows[0]["PrintedColorPages"]);
            
            // The total is rebuilt first so the zero checks below copy the final value.
            if (TotalPrinted == 0)
            {
                TotalPrinted = ColorPrinted + MonoPrinted;
            }

            // Example: total 300, mono 0, colour 120 gives colour 300. If both are 0, only colour
            // takes the total.
            if (MonoPrinted == 0)
            {
                ColorPrinted = TotalPrinted;
            }

            if (ColorPrinted == 0)
            {
                MonoPrinted = TotalPrinted;
            }

            // Negative counts are clamped to 0.
            if (ColorPrinted < 0)
            {
                ColorPrinted = 0;
            }

            if (MonoPrinted < 0)
            {
                MonoPrinted = 0;
            }
        }
    }
}
