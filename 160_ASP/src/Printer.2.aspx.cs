/*
 * Reads the toner rows and the latest printer counter row for the session's current asset. Both
 * tables and four parsed page counters are exposed as public fields for the page. Both queries use
 * one quote-escaped key, and the counters default to zero and are filled only from the newest
 * printer row.
 */
using System;
using System.Data;
using LS;
using LS.Models;

public partial class Asset_Summary_Printer : System.Web.UI.Page
{
    public DataTable DsToners   = null;
    public DataTable DsPrinter  = null;

    public int PageCountTotal   = 0;
    public int TotalPrinted     = 0;
    public int MonoPrinted      = 0;
    public int ColorPrinted     = 0;


    protected void Page_Load(object sender, EventArgs e)
    {
        LSSessionDTO dto                = Session[LS.SessionVariables.LSSession] as LSSessionDTO;
		string        baseSql           = "select [tonermaximum],[tonerremaining],[tonerslot],[tonerstatus],[Tonername],[tonercolornr]"
                                           + "FROM [printertonerinfo] "
                                           + "WHERE tonerassetkey='{0}' ORDER BY assetname ";
		string        printerSql        = "select top 1 pagecounttotal,totalprinted,monoprinted,colorprinted,printerstatus "
                                           + "FROM [printerinfo] pri "
                                           + "WHERE pri.assetkey='{0}' "
                                           + "ORDER BY scantime DESC";
        // A null asset key becomes empty, and each single quote is doubled so the key stays inside
        // the quoted SQL literal.
        string        assetKey          = (dto.CurrentAssetKey ?? string.Empty).Replace("'", "''");

        DsToners                        = Apps.Database.GetDataTable(string.Format(baseSql,   assetKey));
        DsPrinter                       = Apps.Database.GetDataTable(string.Format(printerSql,assetKey));

        if (DsPrinter.Rows.Count > 0)
        { 
            // TryParse writes 0 on failure, so a NULL column, whose ToString gives an empty
            // string, yields 0; DataRow column lookup ignores case.
            int.TryParse(DsPrinter.Rows[0]["PageCounttotal"].ToString(),out PageCountTotal);
            int.TryParse(DsPrinter.Rows[0]["MonoPrinted"].ToString(),out MonoPrinted);
            int.TryParse(DsPrinter.Rows[0]["ColorPrinted"].ToString(),out ColorPrinted);
            int.TryParse(DsPrinter.Rows[0]["TotalPrinted"].ToString(),out TotalPrinted);
        }
    }
}
