// RemoveTab.aspx: removes a tab of the start page (tsysTabs) with its widgets, beside the tab dialogs AddTabs.aspx and EditTab.aspx;
// the removal is the dashboard's own (WidgetHandler.DeleteTabs: ID the tab; a tab the user may not change, or the user's last tab,
// stays), answering the id of the tab left to show or "0".
using System;
using System.Web;

namespace LS.WS
{
    public static class RemoveTab
    {
        public static void Load(object sender, EventArgs e) => WidgetHandler.DeleteTabs(HttpContext.Current);
    }
}
