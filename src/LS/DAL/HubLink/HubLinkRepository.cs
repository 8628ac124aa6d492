using System;
using System.Collections.Generic;
using System.Data;
using LS.Models.HubLink;

namespace LS.DAL.HubLink
{
    /// <summary>Discovery hub links of tsysHubLinks.</summary>
    public class HubLinkRepository
    {
        public List<Models.HubLink.HubLink> GetByStatus(HubLinkStatus status)
        {
            var list = new List<Models.HubLink.HubLink>();
            foreach (DataRow row in DB.ExecuteDataset("SELECT Id, HubId, HubName, ServerName, ApprovalStatus, LinkRequestDate, LastSynced FROM tsysHubLinks " +
                                                      "WHERE ApprovalStatus = @status ORDER BY HubName", DB.NewDBParameter("@status", (int)status)).Rows)
                list.Add(new Models.HubLink.HubLink
                {
                    Id = Convert.ToInt32(row["Id"]), HubId = Guid.Parse(row["HubId"].ToString()), HubName = row["HubName"] as string ?? "",
                    ServerName = row["ServerName"] as string ?? "", ApprovalStatus = (HubLinkStatus)Convert.ToInt32(row["ApprovalStatus"]),
                    LinkRequestDate = Convert.ToDateTime(row["LinkRequestDate"]),
                    LastSynced = row["LastSynced"] is DateTime synced ? synced : DateTime.MinValue,
                });
            return list;
        }

        /// <summary>Sets a link's state; false when no link has this id.</summary>
        public bool SetStatus(int id, HubLinkStatus status) =>
            DB.ExecuteNonQuery("UPDATE tsysHubLinks SET ApprovalStatus = @status WHERE Id = @id", DB.NewDBParameter("@status", (int)status), DB.NewDBParameter("@id", id)) > 0;
    }
}
