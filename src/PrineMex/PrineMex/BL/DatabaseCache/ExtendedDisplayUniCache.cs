// The extended display catalog (tblExtendedDisplayUni) the start caches when productivity displays are on: static data, read once.
using System.Collections.Generic;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.ExtendedDisplay;

namespace PrineMex.BL.DatabaseCache;

public partial class ExtendedDisplayUniCache
{
    public ExtendedDisplayUniCache(PrineMex.Config.ScanConfiguration arg0) { }

    /// <summary>Every catalog row, its columns into the properties of their names.</summary>
    public List<ExtendedDisplayUni> GetExtendedDisplayUnis()
    {
        using var conn = DB.Instance.NewDbConnection();
        using var rows = DB.Instance.ExecuteDataset(conn, "SELECT * FROM tblExtendedDisplayUni");
        return PrineMex.Utilities.Utils.DataTableToList<ExtendedDisplayUni>(rows);
    }
}
