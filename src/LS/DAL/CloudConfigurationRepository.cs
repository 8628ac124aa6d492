// Reads the installation's cloud links from tsysCloudConfiguration.
using System;
using System.Collections.Generic;
using System.Data;
using LS.Models.Cloud;

namespace LS.DAL
{
    public class CloudConfigurationRepository
    {
        public List<CloudConfiguration> GetConfigurations()
        {
            var list = new List<CloudConfiguration>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT CloudConfigurationId, Region, SiteName, Status, FeedbackMessage, InstallationName, InstallationDescription, ScanningServerName, IsInitialPush, IsDeleting FROM tsysCloudConfiguration ORDER BY CloudConfigurationId").Rows)
                list.Add(new CloudConfiguration
                {
                    CloudConfigurationId = Convert.ToInt32(r["CloudConfigurationId"]),
                    Region = r["Region"] as string,
                    SiteName = r["SiteName"] as string,
                    Status = (CloudConfigurationStatus)Convert.ToInt32(r["Status"]),
                    FeedbackMessage = r["FeedbackMessage"] as string ?? "",
                    InstallationName = r["InstallationName"] as string ?? "",
                    InstallationDescription = r["InstallationDescription"] as string ?? "",
                    ScanningServerName = r["ScanningServerName"] as string ?? "",
                    IsInitialPush = Convert.ToBoolean(r["IsInitialPush"]),
                    IsDeleting = Convert.ToBoolean(r["IsDeleting"]),
                });
            return list;
        }
    }
}
