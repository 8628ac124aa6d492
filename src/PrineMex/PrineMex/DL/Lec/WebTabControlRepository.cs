// The web console's dashboard "Web site" widgets (tsysTabControls rows of widget 6, Widgets/Iframe.aspx) with the state each saves
// (widgetstate.statedata: <state><url/><height/><title/><daily/><urls/></state>), for the upgrade's rewrite of their addresses.
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Xml.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.Domain.vCenter;

namespace PrineMex.DL.Lec;

public partial class WebTabControlRepository : PrineMex.IDL.Lec.IWebTabControlRepository, IRepository
{
    private const int IFrameWidget = 6;

    /// <summary>The placed "Web site" widgets with their saved state (StateAsXElement null where the state is no XML).</summary>
    public List<WebTabControl> GetIFrameControls(IDbContext arg0)
    {
        var (db, conn) = AssetMacAddressManager.Open(arg0);
        using var rows = db.ExecuteDataset(conn, "SELECT c.ID, c.TabID, c.ControlID, c.RowID, c.ColumnID, w.statedata FROM tsysTabControls c " +
            "JOIN widgetstate w ON w.widgetid = c.ID WHERE c.ControlID = @ControlID", db.NewDBParameter("@ControlID", IFrameWidget));
        var controls = new List<WebTabControl>();
        foreach (DataRow row in rows.Rows)
        {
            var state = row["statedata"] as string ?? string.Empty;
            controls.Add(new WebTabControl
            {
                Id = System.Convert.ToInt32(row["ID"]), TabId = row["TabID"], ControlId = row["ControlID"], RowId = row["RowID"], ColumnId = row["ColumnID"],
                State = state, StateAsXElement = Parse(state)
            });
        }
        return controls;
    }

    /// <summary>The widget leaves its tab, with its saved state.</summary>
    public void RemoveIFrameControlById(object id, IDbContext arg1)
    {
        var (db, conn) = AssetMacAddressManager.Open(arg1);
        db.ExecuteNonQuery(conn, "DELETE FROM widgetstate WHERE widgetid = @Id", db.NewDBParameter("@Id", id));
        db.ExecuteNonQuery(conn, "DELETE FROM tsysTabControls WHERE ID = @Id", db.NewDBParameter("@Id", id));
    }

    /// <summary>The widget's new state.</summary>
    public void UpdateIFrameControl(WebTabControl item2, IDbContext arg1)
    {
        var (db, conn) = AssetMacAddressManager.Open(arg1);
        db.ExecuteNonQuery(conn, "UPDATE widgetstate SET statedata = @State WHERE widgetid = @Id", db.NewDBParameter("@State", item2.State), db.NewDBParameter("@Id", item2.Id));
    }

    private static XElement Parse(string state)
    {
        try
        {
            return XElement.Parse(state);
        }
        catch (XmlException)
        {
            return null;
        }
    }
}
