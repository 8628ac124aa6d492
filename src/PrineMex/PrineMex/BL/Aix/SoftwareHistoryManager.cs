using System.Data;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.Aix;

/// <summary>The software history of the assets (tblSoftwareHist): what each scan saw added (1) or removed (2).</summary>
public partial class SoftwareHistoryManager : PrineMex.IBL.DatabaseCleaning.ISoftwareHistoryManager
{
    /// <summary>
    /// Removes the history rows that repeat another one of the same asset in every value it records (program, version, install
    /// date, user scope, action and time), keeping the first; handles at most <paramref name="maxAmountOfIdsToGet"/> assets and
    /// returns the number of rows removed.
    /// </summary>
    public int CleanUpSoftwareHistoryDuplicates(Miletra.EF.Toolkit.IDbContext dbContext, int maxAmountOfIdsToGet)
    {
        const string sameEntry = "k.AssetID = h.AssetID AND k.softid = h.softid AND k.softwareVersion <=> h.softwareVersion AND k.Installdate <=> h.Installdate " +
                                 "AND k.Action = h.Action AND k.CurrentUser <=> h.CurrentUser AND k.MSI <=> h.MSI AND k.MsStore <=> h.MsStore AND k.Is32Bit <=> h.Is32Bit " +
                                 "AND k.lastchanged <=> h.lastchanged AND k.Trackercode < h.Trackercode";
        var connection = SoftwareManager.Connection(dbContext);
        DB.Instance.OpenConn(connection);
        using var assets = DB.Instance.ExecuteDataset(connection,
            $"SELECT DISTINCT h.AssetID FROM tblSoftwareHist h JOIN tblSoftwareHist k ON {sameEntry} ORDER BY h.AssetID LIMIT @Max",
            DB.Instance.NewDBParameter("@Max", maxAmountOfIdsToGet));
        return assets.Rows.Cast<DataRow>().Sum(row => DB.Instance.ExecuteNonQuery(connection,
            $"DELETE h FROM tblSoftwareHist h JOIN tblSoftwareHist k ON {sameEntry} WHERE h.AssetID = @AssetID", DB.Instance.NewDBParameter("@AssetID", row["AssetID"])));
    }
}
