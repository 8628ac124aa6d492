/*
 * Registers or refreshes this service's row in the server table and loads its scanning settings
 * into the shared scan config. An existing row is updated, and its thread counts and listen port
 * are read back through InitAsServerScanningNode. A missing row is inserted with default settings.
 * Both branches then refresh the server cache, and any error is logged at Info level before the
 * connection is closed.
 */
using System;
using System.Data;
using System.Linq;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Logging;
using PrineMex.Utilities;

internal sealed class ServerConfigSync
{
    public static void SyncServerConfig(IScanConfig scanConfig, IDbConnection con)
    {
        try
        {
            DB.Instance.OpenConn(con);

            string startRange;
            string endRange;
            // Both range bounds are copied under one lock so they form a matching pair while the
            // database calls run.
            lock (scanConfig.LockLocalIpAddresses)
            {
                startRange = scanConfig.StartIpRange; 
                endRange = scanConfig.EndIpRange;
            }
            
            DataTable dataTable = scanConfig.SqlRepository.GetTsysAsServer(DB.Instance, con, scanConfig.ThisServer);
            try
            {
                if (dataTable.Rows.Count > 0)
                {
                    scanConfig.SqlRepository.UpdateAsServer(DB.Instance, con, scanConfig.ThisServer, scanConfig.IsDomain, scanConfig.CurrentUser, scanConfig.CurrentDomain, scanConfig.CurrentDnsDomain, startRange, endRange, scanConfig.ServiceVersion);

                    DataTable dataTable2 = scanConfig.SqlRepository.GetMailServer(DB.Instance, con);
                    try
                    {
                        // With more than one mail server row, the first row's server name goes to
                        // SetAsMailServer, and with none, this server's name does. Exactly one row
                        // is left as it is.
                        if (dataTable2.Rows.Count > 1)
                        {
                            scanConfig.SqlRepository.SetAsMailServer(DB.Instance, con, Utils.FixDbNull<string>(dataTable2.Rows[0]["servername"]));
                        }
                        else if (dataTable2.Rows.Count == 0)
                        {
                            scanConfig.SqlRepository.SetAsMailServer(DB.Instance, con, Utils.FixDbNull<string>(dataTable.Rows[0]["servername"]));
                        }
                    }
                    finally
                    {
                        if (dataTable2 != null)
                        {
                            dataTable2.Dispose();
                        }
                    }

                    scanConfig.SqlRepository.UpdateAsServersUpdateDate(DB.Instance, con);
                    // Stored settings are read back only for an existing row; a newly inserted row
                    // keeps the defaults set below.
                    InitAsServerScanningNode(scanConfig, dataTable.Rows[0]);
                }
                else
                {
                    DataTable dataTable3 = scanConfig.SqlRepository.GetTsysAsServers(DB.Instance, con);
                    try
                    {
                        AssetRadarMode attribute = AssetRadarMode.Auto;
                        bool isFirstServer = false;
                        int count = dataTable3.Rows.Count;
                        // Radar mode for the new row: with no servers yet it is On and this is
                        // marked the first server. If every existing flag is 0 the mode is Off, if
                        // every flag is 2 it is On, and any mix gives Auto. For example, three
                        // servers flagged 0, 2 and 2 give Auto.
                        if (count <= 0)
                        {
                            attribute = AssetRadarMode.On;
                            isFirstServer = true;
                        }
                        else
                        {
                            attribute = ((count == Utils.DataTableToList<AsServer>(dataTable3).Count((AsServer e) => e.IsAssetRadarEnabled == 0)) ? AssetRadarMode.Off : ((count != Utils.DataTableToList<AsServer>(dataTable3).Count((AsServer e) => e.IsAssetRadarEnabled == 2)) ? AssetRadarMode.Auto : AssetRadarMode.On));
                        }
                        
                        // An ApiListenPort setting that is missing or outside 1 to 65535 falls
                        // back to 9524.
                        scanConfig.ListenPort = ConfigurationReader.GetNullableIntSetting("ApiListenPort") is > 0 and <= 65535 and var apiPort ? apiPort : 9524;
                        scanConfig.ComputerThreads = 15;
                        scanConfig.IpScanThreads = 50;
                        scanConfig.MaxDeploymentThreads = 12;
                        scanConfig.SqlRepository.InsertAsServer(DB.Instance, con, scanConfig.ThisServer, scanConfig.ServiceVersion, scanConfig.ComputerThreads, scanConfig.IpScanThreads, scanConfig.MaxDeploymentThreads, count <= 0, scanConfig.IsDomain, scanConfig.CurrentUser, scanConfig.CurrentDomain, scanConfig.CurrentDnsDomain, startRange, endRange, attribute, isFirstServer);
                        scanConfig.SqlRepository.UpdateAsServersUpdateDate(DB.Instance, con);
                        scanConfig.SqlRepository.AddDefaultLdapConfiguration(DB.Instance, con, scanConfig.ThisServer);
                        scanConfig.SqlRepository.UpdateLdapConfigurationUpdateDate(DB.Instance, con);
                    }
                    finally
                    {
                        if (dataTable3 != null)
                        {
                            dataTable3.Dispose();
                        }
                    }
                }

                scanConfig.TsysAsServersCache.Update(con);
            }
            finally
            {
                if (dataTable != null)
                {
                    dataTable.Dispose();
                }
            }
        }
        catch (Exception error)
        {
            Logger.Info(error, "Error during check tsysASServers");
        }

        // Runs after success and after the catch logs an error, so the connection opened above is
        // closed in both cases.
        DB.Instance.CloseConn(con);
    }

    private static void InitAsServerScanningNode(IScanConfig scanningNode, DataRow row)
    {
        try
        {
            // Each column is read in its own try, so a missing, null or non-numeric value resets
            // only that setting to its fallback.
            scanningNode.ComputerThreads = Convert.ToInt32(row["ConcurrentThreads"]);
        }
        catch
        {
            scanningNode.ComputerThreads = 25;
        }

        try
        {
            scanningNode.IpScanThreads = Convert.ToInt32(row["IPScanThreads"]);
        }
        catch
        {
            scanningNode.IpScanThreads = 50;
        }

        try
        {
            scanningNode.MaxDeploymentThreads = Convert.ToInt32(row["MaxDeploymentThreads"]);
            // Stored deployment thread counts below 4 are raised to 4, and a failed read uses 8.
            if (scanningNode.MaxDeploymentThreads < 4)
            {
                scanningNode.MaxDeploymentThreads = 4;
            }
        }
        catch
        {
            scanningNode.MaxDeploymentThreads = 8;
        }

        try
        {
            // the port the API listens on (SqlConfigurationProvider): the appSetting ApiListenPort, else the row's
            scanningNode.ListenPort = ConfigurationReader.GetNullableIntSetting("ApiListenPort") is > 0 and <= 65535 and var apiPort ? apiPort : Convert.ToInt32(row["Listenport"]);
        }
        catch
        {
            // Used when the appSetting is not valid and the row's Listenport cannot be converted.
            // A row value that does convert is not range-checked.
            scanningNode.ListenPort = 9524;
        }
    }
}
