/*
 * Reads event-log rows for one asset, named by the AssetID request value, and keeps two result
 * tables in fields: the three newest entries, and the three most frequent source and event-type
 * pairs from the last six days. A "source" request value narrows both queries by the same fragment
 * and parameter, and each query opens its own connection.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

public partial class Asset_Summary_EventlogEntries : Page
{
    protected DataTable DsEventLogs;
    protected DataTable DsEvents;

    protected void Page_Load(object sender, EventArgs e)
    {
        string qSource = "";
        string pSource = null;

        if (!string.IsNullOrEmpty(Request["source"]))
        {
            // Strips "Microsoft-" and "-Admin" from stored source names before matching, so the
            // query need not include them.
            qSource = " and replace(replace(sourcename,'Microsoft-',''),'-Admin','') like @Source";
            // Hyphens become wildcards, so "Windows-Kernel" gives "%Windows%Kernel%".
            pSource = "%" + Request["source"].Replace("-", "%") + "%";
        }

        string pAssetID = Request["AssetID"];
        string resultEvents = @"SELECT TOP(3)timegenerated,eventid,eventtype,sourcename,message FROM tblEventlog WHERE AssetID = @AID " + qSource + " ORDER BY timegenerated DESC";
        // Counts only rows newer than six days before the current UTC time, grouped per source and
        // type.
        string resultEventsSum = @"SELECT TOP(3) sourcename, eventtype, COUNT(id) AS Total FROM tblEventlog WHERE AssetID = @AID and timegenerated > dateadd(day,-6,getutcdate()) " + qSource + " GROUP BY sourcename, eventtype ORDER BY Total DESC";

        // Use parameterized queries to prevent SQL injection
        using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["MiletraSqlServer"].ConnectionString))
        using (SqlCommand cmd1 = new SqlCommand(resultEvents, conn))
        using (SqlDataAdapter da1 = new SqlDataAdapter(cmd1))
        using (DataSet MyDS1 = new DataSet())
        {
            cmd1.Parameters.AddWithValue("@AID", pAssetID);
            // @Source is bound only when the filter fragment was appended.
            if (pSource != null)
                cmd1.Parameters.AddWithValue("@Source", pSource);
            da1.Fill(MyDS1);

            DsEventLogs = MyDS1.Tables[0];
        }

        using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["MiletraSqlServer"].ConnectionString))
        using (SqlCommand cmd2 = new SqlCommand(resultEventsSum, conn))
        using (SqlDataAdapter da2 = new SqlDataAdapter(cmd2))
        using (DataSet MyDS2 = new DataSet())
        {
            cmd2.Parameters.AddWithValue("@AID", pAssetID);
            if (pSource != null)
                cmd2.Parameters.AddWithValue("@Source", pSource);
            da2.Fill(MyDS2);

            DsEvents = MyDS2.Tables[0];
        }
    }
}
