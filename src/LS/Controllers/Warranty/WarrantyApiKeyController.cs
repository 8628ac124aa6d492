// The vendors' warranty API keys (tsysWarrantyApiKey) with their schedules, as the server options page lists and edits them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Warranty;

namespace LS.Controllers.Warranty
{
    public static class WarrantyApiKeyController
    {
        /// <summary>All keys by type, or only the key with this id.</summary>
        public static List<WarrantyApiKey> GetAll(int? warrantyApiKeyId = null) =>
            DB.ExecuteDataset("SELECT * FROM tsysWarrantyApiKey WHERE @id IS NULL OR WarrantyApiKeyId = @id ORDER BY Type",
                DB.NewDBParameter("@id", (object)warrantyApiKeyId ?? DBNull.Value)).Rows.Cast<DataRow>().Select(r => new WarrantyApiKey
            {
                WarrantyApiKeyId = Convert.ToInt32(r["WarrantyApiKeyId"]), Type = (string)r["Type"], Key = r["Key"] as string, Secret = r["Secret"] as string,
                ScanInterval = r["ScanInterval"] as int?, LastChanged = r["LastChanged"] as DateTime?, LastScan = r["LastScan"] as DateTime?,
                Status = r["Status"] as string, Error = r["Error"] is DBNull ? (bool?)null : Convert.ToBoolean(r["Error"]), Triggered = Convert.ToBoolean(r["Triggered"]),
                ScheduleId = r["ScheduleId"] as int?,
                Schedule = r["ScheduleId"] is DBNull ? null : ScanScheduleController.GetScanSchedule(Convert.ToInt32(r["ScheduleId"])),
            }).ToList();
    }
}
