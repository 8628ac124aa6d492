namespace PrineMex.DL.Repositories.Keyboard;

/// <summary>The keyboards the scans found (tblKeyboard, whose Layout is a keyboard layout identifier).</summary>
public partial class KeyboardRepository : PrineMex.IDL.Keyboard.IKeyboardRepository
{
    /// <summary>The layout identifiers of scanned keyboards that are not among the known layouts.</summary>
    public IEnumerable<string> GetMissingLayouts(PrineMex.DL.DatabaseContext context, IEnumerable<string> knownLayouts)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var rows = db.ExecuteDataset(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(context.Database),
            "SELECT DISTINCT Layout FROM tblKeyboard WHERE Layout IS NOT NULL");
        var known = knownLayouts.ToHashSet(StringComparer.OrdinalIgnoreCase);
        return rows.Rows.Cast<System.Data.DataRow>().Select(row => row["Layout"].ToString()).Where(layout => !known.Contains(layout)).ToList();
    }
}
