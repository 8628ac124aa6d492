/*
 * Answers the scanning queue page's requests with JSON describing the queues of one scan server.
 * With action=clearQueue it deletes that server's scans through a stored procedure and returns
 * without writing a body. Otherwise, on a non-postback request, it loads the IP scan, Windows
 * scanning, agent/push and alternative queues plus the server info, and turns each queue into
 * short lists of "index #target" strings. It also reads the AuClearScanQueue setting, then writes
 * everything as one JSON array of name/value pairs and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using LS;
using System.Web.Script.Serialization;
using System.Data.SqlClient;
using System.Data;
using System.Linq;

public partial class Scanning_ScanningQueue_ScanningQueueActions : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
            // Caching is turned off so each request gets the current queue state rather than a
            // stored copy.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetNoStore();
         

        
            var postedIdList = General.SQLReq("action");
            var serverName = General.SQLReq("serverName");
            var type = General.SQLReq("type");

            // Besides the server and the current UTC time, this branch passes the type parameter
            // as @TargetedTypes. It returns before the JSON branch, so the response body stays
            // empty.
            if (postedIdList == "clearQueue")
            {
                var conn = General.LogLsSQLReadinFile();
                var myCommand = new SqlCommand("miletra_DeleteScansFromScanServer", conn) { CommandType = CommandType.StoredProcedure };

                var Servername = new SqlParameter("@Servername", System.Data.SqlDbType.NVarChar, 200) { Value = serverName };
                var TimeStamp = new SqlParameter("@TimeStamp", System.Data.SqlDbType.DateTime) { Value = System.DateTime.UtcNow };
                var TargetedTypes = new SqlParameter("@TargetedTypes", System.Data.SqlDbType.NVarChar) { Value = type };

                myCommand.Parameters.Add(Servername);
                myCommand.Parameters.Add(TimeStamp);
                myCommand.Parameters.Add(TargetedTypes);

                myCommand.ExecuteNonQuery();
                conn.Close();
                return;
            }

            if (!IsPostBack)
            {
                // The queues below are queried with the serverName request parameter. Server info
                // instead uses the host of the user's selected scan server, the part before the
                // first backslash.
                var scanServerName = General.GetScanServer();
                var scanServerHost = scanServerName.Split('\\')[0];

                //get list of ipscan in prosscessing and in queue
                var Ipscanp = General.GetList("miletra_verifyscannerspolling", serverName);
                // ScanType "4" rows are the IP scans counted as processing; every other row in the
                // table counts as queued.
                var Ipscanproscanc = (from DataRow row in Ipscanp.Rows where row["ScanType"].ToString() == "4" select row).Count();

                //get list of windows scaninprogress and in queue
                var Windowsscanning = General.GetList("miletra_retrieve_scanning_queue_inprogress", serverName);
                var Windowsscanproc = (from DataRow row in Windowsscanning.Rows where row["ScanType"].ToString() == "2" select row).Count();

                // LsAgent and LsPush
                var LsAgentAndPushlist = General.GetList("miletra_retrieve_LsAgent_and_LsPush_inprogress");

                // Alternative scans methods
                var AlternativeScansList = General.GetList("miletra_retrieve_alternative_scanning_queue_inprogress");

                var Serverinfo = General.GetList("miletra_get_scanserver_info", scanServerHost);

                const long Ipscanquecountc = 0;
                long Activeworkscanquecountc = 0;
                string Ipscanquecount;
                string activeWorkgQueueCount;

                // The queued count is total rows minus processing rows, never below zero. For
                // example, 12 rows with 3 of type 4 give "9", and 3 rows all of type 4 give "0".
                if (Ipscanp.Rows.Count > Ipscanproscanc)
                {
                    Ipscanquecount = (Ipscanp.Rows.Count - Ipscanproscanc).ToString();
                }
                else
                {
                    Ipscanquecount = Ipscanquecountc.ToString();
                }

                if (Windowsscanning.Rows.Count > Windowsscanproc)
                {
                    activeWorkgQueueCount = (Windowsscanning.Rows.Count - Windowsscanproc).ToString();
                }
                else
                {
                    activeWorkgQueueCount = Activeworkscanquecountc.ToString();
                }


                //create object to convert to JSON
                var ipscanp = new List<List<string>>();
                var ipscanqueu = new List<List<string>>();
                var ipscanproccount = new List<List<string>>();
                var scannerserverstate = new List<List<string>>();
                var totalscanned = new List<List<string>>();
                var servicestarted = new List<List<string>>();
                var servicestopped = new List<List<string>>();

                var ipscanquecount = new List<List<string>>();
                var ActiveWorkgscanproccount = new List<List<string>>();
                var ActiveWorkgscanquecount = new List<List<string>>();

                var Windowsscanning1 = new List<List<string>>();
                var lsAgentAndPush = new List<List<string>>();
                var alternativeScans = new List<List<string>>();

                // For a non-empty table, records the first processing row with its table index,
                // e.g. "2 #" plus its target when row 2 is the first of type 4. A table with rows
                // but none of type 4 gets the placeholder text, and an empty table leaves ipscanp
                // empty.
                if (!(Ipscanp.Rows.Count == 0))
                {
                    if (Ipscanp.AsEnumerable().Any(x => x.Field<string>("ScanType") == "4"))
                    {
                        var row = Ipscanp.AsEnumerable().FirstOrDefault(x => x.Field<string>("ScanType") == "4");
                        var col = Ipscanp.Columns["target"];
                        var i = Ipscanp.Rows.IndexOf(row);
                        var rtv = new List<string> { i.ToString() + " #" + row[col].ToString() };
                        ipscanp.Add(rtv);
                    }
                    else
                    {
                        ipscanp.Add(new List<string> { "0 #No details, that is strange" });
                    }
                }

                // Previews up to five rows, starting at the index equal to the processing count;
                // that is the first queued row when processing rows come first in the result.
                // Type-4 rows in that window are skipped, and with 50 or more rows and none
                // processing the preview stays empty. Example: 10 rows, 2 processing, scans
                // indexes 2 to 6.
                if (Ipscanproscanc < Ipscanp.Rows.Count)
                {
                    const int f = 5;
                    if ((f > 0) && ((Ipscanp.Rows.Count < 50) || (Ipscanproscanc > 0)))
                    {
                        var k = Ipscanproscanc;
                        if (k > Ipscanp.Rows.Count - 1) k = Ipscanp.Rows.Count - 1;
                        for (var j = k; j <= k + f - 1; j++)
                        {
                            if (j > Ipscanp.Rows.Count - 1) break;
                            if ((Ipscanp.Rows.Count == 0))
                                break;

                            if (Ipscanp.Rows[j]["ScanType"].ToString() != "4")
                            {
                                var col = Ipscanp.Columns["target"];
                                var rtv = new List<string> { j + " #" + Ipscanp.Rows[j][col] };
                                ipscanqueu.Add(rtv);
                            }
                        }

                    }
                }
                else
                {
                    // With nothing queued, the client gets a single "0 #" entry.
                    ipscanqueu.Add(new List<string> { "0 #" });
                }

                // ipscanproccount and ActiveWorkgscanproccount carry the total row count of their
                // tables, processing and queued together.
                ipscanproccount.Add(new List<string> { Ipscanp.Rows.Count.ToString() });
                ipscanquecount.Add(new List<string> { Ipscanquecount });
                ActiveWorkgscanproccount.Add(new List<string> { Windowsscanning.Rows.Count.ToString() });
                ActiveWorkgscanquecount.Add(new List<string> { activeWorkgQueueCount });

                //same thing again for scanning completed
                if (!(Windowsscanning.Rows.Count == 0))
                {
                    if (Windowsscanning.AsEnumerable().Where(x => x.Field<string>("ScanType") == "2").Any())
                    {
                        var row = Windowsscanning.AsEnumerable().FirstOrDefault(x => x.Field<string>("ScanType") == "2");
                        var col = Windowsscanning.Columns["target"];
                        var i = Windowsscanning.Rows.IndexOf(row);
                        var rtv = new List<string> { i.ToString() + " #" + row[col].ToString() };
                        Windowsscanning1.Add(rtv);
                    }
                    else
                    {
                        Windowsscanning1.Add(new List<string> { "0 #No details, that is strange" });
                    }

                }


                if (Windowsscanproc < Windowsscanning.Rows.Count)
                {
                    const int f = 5;
                    // This guard differs from the IP one: the preview is skipped only when there
                    // are exactly 50 rows and none in progress. Rows of ScanType "2" or "8" are
                    // listed and others skipped; e.g. 8 rows with 1 in progress scans indexes 1 to
                    // 5.
                    if ((f > 0) & !((Windowsscanning.Rows.Count == 50) & (Windowsscanproc == 0)))
                    {
                        var k = Windowsscanproc;
                        if (k > Windowsscanning.Rows.Count - 1) k = Windowsscanning.Rows.Count - 1;
                        for (var j = k; j <= k + f - 1; j++)
                        {
                            if (j > Windowsscanning.Rows.Count - 1) break;
                            if (Windowsscanning.Rows.Count == 0) break;
                            if (Windowsscanning.Rows[j]["ScanType"].ToString() == "2" | Windowsscanning.Rows[j]["ScanType"].ToString() == "8")
                            {
                                var col = Windowsscanning.Columns["target"];
                                var rtv = new List<string> { j + " #" + Windowsscanning.Rows[j][col] };
                                Windowsscanning1.Add(rtv);
                            }
                        }

                    }
                }
                else
                {
                    Windowsscanning1.Add(new List<string> { "0 #" });
                }

                // The agent/push and alternative queues are queried without a server, so they are
                // filled only when the requested server equals the user's selected one. Otherwise
                // both lists go out empty.
                if (scanServerName == serverName)
                {
                    if (LsAgentAndPushlist.Rows.Count > 0)
                    {
                        // Takes the first min(5, rows) rows with their indexes: 7 rows give
                        // entries 0 to 4, and 2 rows give 0 and 1. An empty table yields "0 #".
                        var k = 5 < LsAgentAndPushlist.Rows.Count ? 5 : LsAgentAndPushlist.Rows.Count;
                        for (var j = 0; j <= k - 1; j++)
                        {
                            if (j > LsAgentAndPushlist.Rows.Count - 1) break;
                            var col = LsAgentAndPushlist.Columns["target"];
                            var rtv = new List<string> { j + " #" + LsAgentAndPushlist.Rows[j][col] };
                            lsAgentAndPush.Add(rtv);
                        }
                    }
                    else
                    {
                        lsAgentAndPush.Add(new List<string> { "0 #" });
                    }


                    if (AlternativeScansList.Rows.Count > 0)
                    {
                        var k = 5 < AlternativeScansList.Rows.Count ? 5 : AlternativeScansList.Rows.Count;
                        for (var j = 0; j <= k - 1; j++)
                        {
                            if (j > AlternativeScansList.Rows.Count - 1) break;
                            var col = AlternativeScansList.Columns["target"];
                            var rtv = new List<string> { j + " #" + AlternativeScansList.Rows[j][col] };
                            alternativeScans.Add(rtv);
                        }
                    }
                    else
                    {
                        alternativeScans.Add(new List<string> { "0 #" });
                    }
                }




                //server state
                var State = Serverinfo.Rows.Count > 0 ? Convert.ToString(Serverinfo.Rows[0]["ServerState"]) : "0";
                // State and Computerscanned fall back to "0" when the server has no info row.
                scannerserverstate.Add(new List<string> { State });

                var Computerscanned = Serverinfo.Rows.Count > 0 ? Convert.ToString(Serverinfo.Rows[0]["Computerscanned"]) : "0";
                totalscanned.Add(new List<string> { Computerscanned });

                var Servicestarted = Serverinfo.Rows.Count > 0 ? Serverinfo.Rows[0]["Servicestarted"].ToString() : "0";
                // A DBNull column converts to an empty string, which is shown as "-". Otherwise
                // the value is parsed as a date and formatted with the current user's
                // DateTimeFormat.
                if (Servicestarted == "")
                {
                    servicestarted.Add(new List<string> { "-" });
                }
                else
                {
                    servicestarted.Add(new List<string> { Convert.ToDateTime(Servicestarted).ToString(LS.User.Current().DateTimeFormat) });
                }

                // The servicestopped entry is filled from the Servicelastpolled column.
                var Servicestopped = Serverinfo.Rows.Count > 0 ? Serverinfo.Rows[0]["Servicelastpolled"].ToString() : "0";
                if (Servicestopped == "")
                {
                    servicestopped.Add(new List<string> { "-" });
                }
                else
                {
                    servicestopped.Add(new List<string> { Convert.ToDateTime(Servicestopped).ToString(LS.User.Current().DateTimeFormat) });
                }


                //clear queue
                var clearQueueState = "0";
                // ClearQueue becomes "1" only when the first returned row's SettingValue is
                // exactly "True", compared case-sensitively; no row or any other value leaves "0".
                // Unlike the other entries, it is sent as a bare string.
                var conn = LS.General.LogLsSQLReadinFile();
                var selectCommandParams = new SqlCommand("miletra_WDGetSetting", conn) { CommandType = CommandType.StoredProcedure };

                var myParm = new SqlParameter("@SettingName", SqlDbType.NVarChar) { Value = "AuClearScanQueue" };
                selectCommandParams.Parameters.Add(myParm);
                var dataAdapter1 = new SqlDataAdapter(selectCommandParams);
                var clearqueue = new System.Data.DataTable();
                dataAdapter1.Fill(clearqueue);
                if (clearqueue.Rows.Count > 0)
                {
                    if (Convert.ToString(clearqueue.Rows[0]["SettingValue"]) == "True")
                    {
                        clearQueueState = "1";
                    }
                }


                //Create JSON
                var js = new JavaScriptSerializer();


                // Serialized as an array of objects with Name and Value fields, e.g.
                // {"Name":"ipscanquecount","Value":[["9"]]}. Renaming a key here changes the JSON
                // the client receives.
                var outputList = new System.Collections.Generic.List<JSON_Object>
                                         {
                                             new JSON_Object("ipscanp", ipscanp),
                                             new JSON_Object("ipscanqueu", ipscanqueu),
                                             new JSON_Object("ipscanproccount", ipscanproccount),
                                             new JSON_Object("ipscanquecount", ipscanquecount),
                                             new JSON_Object("serverstat", scannerserverstate),
                                             new JSON_Object("Windowsscanning1", Windowsscanning1),
                                             new JSON_Object("ActiveWorkgscanproccount", ActiveWorkgscanproccount),
                                             new JSON_Object("ActiveWorkgscanquecount", ActiveWorkgscanquecount),
                                             new JSON_Object("totalscanned", totalscanned),
                                             new JSON_Object("servicestarted", servicestarted),
                                             new JSON_Object("servicestopped", servicestopped),
                                             new JSON_Object("ClearQueue", clearQueueState),
                                             new JSON_Object("LsAgentAndPush", lsAgentAndPush),
                                             new JSON_Object("AlternativeScans", alternativeScans)
                                         };

                var jsonOutput = js.Serialize(outputList);
                // Clear discards any page output buffered so far, so the body holds only the JSON.
                // End stops the rest of the page lifecycle from writing after it.
                Response.Clear();
                Response.ContentType = "application/json; charset=utf-8";
                Response.Write(jsonOutput);
                Response.End();

            }
        
    }
}

/// <summary>
/// Name/value pair whose public fields JavaScriptSerializer writes as one JSON object; Value may be
/// a nested list or a plain string.
/// </summary>
public class JSON_Object
{
    public string Name;
    public Object Value;

    public JSON_Object(string name, Object value)
    {
        Name = name;
        Value = value;
    }
}
