using System;
using System.Collections.Generic;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.IDL.Recognition;

namespace PrineMex.DL.Repositories;

/// <summary>tblDeviceRecognition: the recognitions of devices by MAC address (brand, model, OS …).</summary>
public partial class DeviceRecognitionRepository : IDeviceRecognitionRepository, IRepository
{
    IList<DeviceRecognition> IDeviceRecognitionRepository.FindByMacAddresses(object arg0, IDbContext context)
    {
        var macs = ((IEnumerable<string>)arg0).Where(mac => !string.IsNullOrEmpty(mac)).Distinct().ToList();
        if (macs.Count == 0) return new List<DeviceRecognition>();
        var (db, conn) = AssetMacAddressManager.Open(context);
        using var rows = db.ExecuteDataset(conn, "SELECT * FROM tblDeviceRecognition WHERE MacAddress IN (" + string.Join(",", macs.Select((_, i) => "@Mac" + i)) + ")",
            macs.Select((mac, i) => db.NewDBParameter("@Mac" + i, mac)).ToArray());
        return PrineMex.Utilities.Utils.DataTableToList<DeviceRecognition>(rows);
    }

    /// <summary>Recognitions changed before the date (or never stamped) of a MAC address no asset or fingerprint has; the number removed.</summary>
    int ICanRemoveOldAndUnlinked.RemoveOldAndUnlinked(DateTime arg0, IDbContext context)
    {
        var (db, conn) = AssetMacAddressManager.Open(context);
        return db.ExecuteNonQuery(conn, "DELETE FROM tblDeviceRecognition WHERE (Lastchanged IS NULL OR Lastchanged < @Date) " +
                                        "AND NOT EXISTS (SELECT 1 FROM tblAssets a WHERE a.Mac = tblDeviceRecognition.MacAddress) " +
                                        "AND NOT EXISTS (SELECT 1 FROM tblDeviceFingerPrint f WHERE f.MacAddress = tblDeviceRecognition.MacAddress)", db.NewDBParameter("@Date", arg0));
    }
}
