/*
 * Lists asset scanning exclusions one hundred rows at a time, filtered by kind, by text fragments
 * and by reason, and sorted by a chosen column. Page_Load reads the request values into the
 * protected fields, using defaults when a value is blank, and then calls GetData. GetData builds a
 * filtered, ordered and paged query from those fields. The same filter also feeds a count query,
 * so Amount holds the number of matching rows across all pages, while Exclusions holds only the
 * current page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using System.Data.SqlClient;

public partial class Scanning_ScanningMethods_ScanningExclusions : System.Web.UI.Page
{
    protected int Page;
    protected string Exclude;
    protected string Comments;
    protected string Reason;        
    /// <summary>
    /// Display kind code: -1 means no kind filter, and 3 to 6 match the computed Type column of the
    /// query; any other value yields no rows.
    /// </summary>
    protected int Type;
    protected int Sort;
    protected int Amount;
    protected int Selected;

    /// <summary>
    /// Set only when at least one row with AssetExclusionType 0 exists, whatever the current
    /// filters are.
    /// </summary>
    protected bool AnyUserMadeExclusionExists;

    protected DataTable Exclusions;



    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrWhiteSpace(Request["pg"])) Page = LS.Utils.ValToInt(Request["pg"]); else Page = 0;
        if (!string.IsNullOrWhiteSpace(Request["exc"])) Exclude = Request["exc"]; else Exclude = string.Empty;
        if (!string.IsNullOrWhiteSpace(Request["com"])) Comments = Request["com"]; else Comments = string.Empty;
        if (!string.IsNullOrWhiteSpace(Request["rea"])) Reason = Request["rea"]; else Reason = string.Empty;
        // A missing kind defaults to -1, which GetData turns into a filter over stored kinds 0, 1
        // and 2.
        if (!string.IsNullOrWhiteSpace(Request["exctype"])) Type = LS.Utils.ValToInt(Request["exctype"]); else Type = -1;
        if (!string.IsNullOrWhiteSpace(Request["sorttype"])) Sort = LS.Utils.ValToInt(Request["sorttype"]); else Sort = 0;
        if (!string.IsNullOrWhiteSpace(Request["sel"])) Selected = LS.Utils.ValToInt(Request["sel"]); else Selected = 1;

        GetData();
    }

    private void GetData()
    {
        // The {0} slot receives the WHERE clause. Stored kind 1 is split by whether its text looks
        // like a dotted four-part number: those rows get Type 4 and the others Type 6, while kind
        // 0 becomes 5 and kind 2 becomes 3.
        string asqlquery = @"/* scanningexclusionsdata */ SELECT AssetExclusionID IgnoreID, t.AssetExclusionTypeText TypeText, AssetExclusionQuery Exclude, h.AssetExclusionReasonText Reason, AssetExclusionComment Comment,
            CASE WHEN AssetExclusionType=0 THEN 5 WHEN AssetExclusionType=1 AND Not (AssetExclusionQuery Like '[0-9]%[.][0-9]%[.][0-9]%[.][0-9]%') THEN 6 WHEN AssetExclusionType=1 THEN 4 WHEN AssetExclusionType=2 THEN 3 ELSE AssetExclusionType END Type,
            CASE WHEN AssetExclusionType=0 THEN 'glyphicons glyphicons-computer' WHEN AssetExclusionType=1  AND Not (AssetExclusionQuery Like '[0-9]%[.][0-9]%[.][0-9]%[.][0-9]%') THEN 'glyphicons glyphicons-function' WHEN AssetExclusionType=1 THEN 'glyphicons glyphicons-settings' WHEN AssetExclusionType=2 THEN 'glyphicons glyphicons-card-credit' END Icon,
            AssetExclusionType1ScanningServerID Scanservers
        FROM tblAssetExclusion e 
        LEFT JOIN tblAssetExclusionType1 t ON e.AssetExclusionTypeText=t.AssetExclusionTypeText
        LEFT JOIN tblAssetExclusionReason h ON e.AssetExclusionReasonText=h.AssetExclusionReasonText {0} ";
        string amountquery = "SELECT COUNT(*) AS Count FROM ( ";

        string whereclauses;

        string[] types = { "AssetExclusionType=0", "AssetExclusionType=1",  "AssetExclusionType=2" };

        // Indexed by the display kind, so each entry lines up with the Type code computed in the
        // query; indexes 0 to 2 hold an always-false condition.
        string[] typefilters = { "1=0", "1=0", "1=0", "AssetExclusionType=2",
            "AssetExclusionType=1 AND AssetExclusionQuery Like '[0-9]%[.][0-9]%[.][0-9]%[.][0-9]%'",
            "AssetExclusionType=0",
            "AssetExclusionType=1 AND Not (AssetExclusionQuery Like '[0-9]%[.][0-9]%[.][0-9]%[.][0-9]%')" };

       if (Type != -1)
        {
            // Example: Type 4 gives WHERE (AssetExclusionType=1 AND AssetExclusionQuery Like the
            // dotted pattern), and Type 9 falls outside the array and gives WHERE (1=0).
            whereclauses = string.Format("WHERE ({0})", Type >= 0 && Type < typefilters.Length ? typefilters[Type] : "1=0");
        }
        else
        {
            int counter = 0;
            // Without a kind filter the clause becomes WHERE (AssetExclusionType=0 OR
            // AssetExclusionType=1 OR AssetExclusionType=2).
            whereclauses = "WHERE (";
            foreach (string type in types)
            {
                if (counter > 0) whereclauses += " OR ";
                whereclauses += type;
                counter++;
            }
            whereclauses +=")";
        }

        // Text filters are joined with AND after the parenthesized kind condition and use
        // parameters whose values are wrapped in % for a contains match.
        if (!string.IsNullOrEmpty(Exclude)) whereclauses+= " AND AssetExclusionQuery LIKE @e ";
        if (!string.IsNullOrEmpty(Comments)) whereclauses += " AND AssetExclusionComment LIKE @c ";
        if (!string.IsNullOrEmpty(Reason)) whereclauses += " AND h.AssetExclusionReasonText LIKE @r ";

        var stringbuilder = new StringBuilder();

        switch (Sort)
        {
            case 5:
                stringbuilder.Append("AssetExclusionComment");
                break;
            case 4:
                stringbuilder.Append("h.AssetExclusionReasonText");
                break;
            case 3:
                stringbuilder.Append("AssetExclusionQuery");
                break;
            default:
                stringbuilder.Append("AssetExclusionType");
                break;
        }
        
        stringbuilder.Append(" DESC");

        string orderby = stringbuilder.ToString();

        // Adds every other sortable column as a descending tie-breaker and skips the one already
        // leading; each code maps into the split list by subtracting 3. Example: Sort 4 yields
        // h.AssetExclusionReasonText DESC,AssetExclusionComment DESC,AssetExclusionQuery
        // DESC,AssetExclusionType DESC.
        int[] sorts = { 5, 4, 3, 6 };

        foreach (int sortitem in sorts)
        {
            string column = "AssetExclusionQuery,h.AssetExclusionReasonText,AssetExclusionComment,AssetExclusionType".Split(',')[sortitem - 3];
            if (!orderby.StartsWith(column + " ")) orderby += "," + column + " DESC";
        }

        // OFFSET/FETCH needs the ORDER BY. Page 2 skips 200 rows and returns at most 100.
        string query = string.Format(asqlquery, whereclauses) + " ORDER BY " + orderby + " OFFSET @offset ROWS FETCH NEXT 100 ROWS ONLY";

        // The count wraps the unordered, unpaged select as a derived table aliased c, so it counts
        // every match.
        amountquery = amountquery + string.Format(asqlquery, whereclauses) + ")c";

        using (var conn = new SqlConnection(LS.Utils.SqlDBConnectionString))
        using (var cmd = new SqlCommand(query,conn))
        {
            // All three text parameters are added even when their clause was not appended; a blank
            // filter becomes just %.
            cmd.Parameters.AddWithValue("@e", "%" + Exclude + "%");
            cmd.Parameters.AddWithValue("@c", "%" + Comments + "%");
            cmd.Parameters.AddWithValue("@r", "%" + Reason + "%");
            cmd.Parameters.AddWithValue("@offset", Page * 100);
            using (var adapter = new SqlDataAdapter(cmd))
            {
                var datatable = new DataTable();
                // Fill opens and closes the connection itself, so no explicit Open is needed here.
                adapter.Fill(datatable);
                Exclusions = datatable;
            }
        }

        using (var conn = new SqlConnection(LS.Utils.SqlDBConnectionString))
        using (var cmd = new SqlCommand(amountquery, conn))
        {
            cmd.Parameters.AddWithValue("@e", "%" + Exclude + "%");
            cmd.Parameters.AddWithValue("@c", "%" + Comments + "%");
            cmd.Parameters.AddWithValue("@r", "%" + Reason + "%");
            conn.Open();
            Amount = LS.Utils.ValToInt(cmd.ExecuteScalar());
            conn.Close();
        }

        // Counts kind-0 rows over the whole table and ignores the page filters.
        if (LS.Utils.ValToInt(LS.DB.ExecuteScalar("/* checkforusermadeexclusions */ SELECT COUNT(*) AS Count FROM tblAssetExclusion WHERE AssetExclusionType=0")) > 0)
        {
            AnyUserMadeExclusionExists = true;
        }
    }
}
