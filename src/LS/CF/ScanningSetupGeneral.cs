using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace LS.CF
{
    /// <summary>The general scanning setup (configuration/ScanningSetupGeneral/default.aspx): the "extended display scanning" switch,
    /// stored in TsysConfig.ExtendedDisplayScanning. ?action=enableextendeddisplayscanning&amp;isextendeddisplayscanningenabled=0|1
    /// (the box's change script) stores it; otherwise the page's box shows the stored value.</summary>
    public static class ScanningSetupGeneral
    {
        public static void Load()
        {
            var context = HttpContext.Current;
            if (context.Request["action"] == "enableextendeddisplayscanning")
            {
                DB.ExecuteNonQuery("UPDATE TsysConfig SET ExtendedDisplayScanning = @on", DB.NewDBParameter("@on", context.Request["isextendeddisplayscanningenabled"] == "1"));
                context.Response.Clear();
                context.Response.End();
                return;
            }
            if (Find((Page)context.Handler, "isExtendedDisplayScanningEnabled") is CheckBox box)
                box.Checked = Convert.ToBoolean(DB.ExecuteScalar("SELECT ExtendedDisplayScanning FROM TsysConfig"));
        }

        private static Control Find(Control parent, string id)
        {
            foreach (Control child in parent.Controls)
            {
                if (child.ID == id) return child;
                var found = Find(child, id);
                if (found != null) return found;
            }
            return null;
        }
    }
}
