// Keyboard layouts: those of an asset's keyboards (tblKeyboard.Layout) and one layout by its identifier, named by tblKeyboardLayout.
using System.Collections.Generic;
using System.Data;
using LS.Models;

namespace LS.Controllers
{
    public class KeyboardLayoutController
    {
        private const string Columns = "tblKeyboardLayout.Identifier, tblKeyboardLayout.DisplayName, tblKeyboardLayout.Variant, tblKeyboardLayout.FileName";

        /// <summary>The layouts of the asset's keyboards that have a name, once each, by name.</summary>
        public List<KeyboardLayout> GetKeyboardLayouts(int assetId)
        {
            var rows = DB.ExecuteDataset("SELECT DISTINCT " + Columns + " FROM tblKeyboard JOIN tblKeyboardLayout ON tblKeyboardLayout.Identifier = tblKeyboard.Layout " +
                                         "WHERE tblKeyboard.AssetID = @assetId ORDER BY tblKeyboardLayout.DisplayName", DB.NewDBParameter("@assetId", assetId));
            var layouts = new List<KeyboardLayout>();
            foreach (DataRow r in rows.Rows) layouts.Add(ToLayout(r));
            return layouts;
        }

        /// <summary>The layout with this identifier, or null when none is known.</summary>
        public KeyboardLayout GetKeyboardLayout(string identifier)
        {
            var rows = DB.ExecuteDataset("SELECT " + Columns + " FROM tblKeyboardLayout WHERE Identifier = @identifier", DB.NewDBParameter("@identifier", identifier));
            return rows.Rows.Count == 0 ? null : ToLayout(rows.Rows[0]);
        }

        private static KeyboardLayout ToLayout(DataRow r) => new KeyboardLayout
        {
            Identifier = r["Identifier"] as string, DisplayName = r["DisplayName"] as string, Variant = r["Variant"] as string, FileName = r["FileName"] as string,
        };
    }
}
