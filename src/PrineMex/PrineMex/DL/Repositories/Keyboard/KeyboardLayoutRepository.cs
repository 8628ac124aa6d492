using PrineMex.Domain.Keyboard;

namespace PrineMex.DL.Repositories.Keyboard;

/// <summary>The keyboard layouts known by identifier (tblKeyboardLayout: display name and layout file, read from a scanned computer's registry).</summary>
public partial class KeyboardLayoutRepository : PrineMex.IDL.Keyboard.IKeyboardLayoutRepository
{
    public void AddAndSave(KeyboardLayout arg0, PrineMex.DL.DatabaseContext context)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.ExecuteNonQuery(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(context.Database),
            "INSERT INTO tblKeyboardLayout (Identifier, DisplayName, FileName) VALUES (@Identifier, @DisplayName, @FileName)",
            db.NewDBParameter("@Identifier", arg0.Identifier), db.NewDBParameter("@DisplayName", (object)arg0.DisplayName ?? DBNull.Value),
            db.NewDBParameter("@FileName", (object)arg0.FileName ?? DBNull.Value));
    }

    public IEnumerable<KeyboardLayout> GetAllAsNoTracking(PrineMex.DL.DatabaseContext context)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var rows = db.ExecuteDataset(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(context.Database),
            "SELECT Identifier, DisplayName, FileName FROM tblKeyboardLayout");
        return rows.Rows.Cast<System.Data.DataRow>().Select(row => new KeyboardLayout
        {
            Identifier = row["Identifier"].ToString(), DisplayName = row["DisplayName"] as string, FileName = row["FileName"] as string
        }).ToList();
    }
}
