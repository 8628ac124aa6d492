// What the helpdesk's client master (helpdesk/Client.master, for users who are not agents) shows: the helpdesk look and logo,
// the signed-in user's row, the shortcuts, the helpdesk settings and the ticket counts of the user's filter tabs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Models.Helpdesk;
using LS.WS.Exclude;

namespace LS.WS
{
    public static class ClientMaster
    {
        public static void Init(object sender, EventArgs e, ref DataTable hdheader, ref string hdlogo, ref DataTable user, ref Dictionary<int, HDShortcut> hdshortcuts,
            ref DataTable hdSettings, ref JsHelpdeskCache hdcache)
        {
            var current = User.Current();
            hdheader = DB.ExecuteDataset("SELECT customheader, colorbg, singlebg, colortext, font, name, showname, nameshadow, logo FROM htbllook");
            hdlogo = hdheader.Rows.Count > 0 ? hdheader.Rows[0]["logo"].ToString() : "";
            user = DB.ExecuteDataset("SELECT userid, name, username, userdomain FROM htblusers WHERE userid = @id", DB.NewDBParameter("@id", current.UserId));
            hdshortcuts = Controllers.Helpdesk.HDShortcutController.GetClonedCachedShortcuts().ToDictionary(s => s.Key, s => s.Value);
            hdSettings = DB.ExecuteDataset("SELECT kbenabled, kbagentonly, shortcuts FROM htblsettings");
            hdcache = new JsHelpdeskCache();
            lock (current.Cache.TabTicketCounts)
                foreach (var c in current.Cache.TabTicketCounts.Where(c => c.Value >= 0)) hdcache.TabTicketCount[c.Key.ToString()] = c.Value;
        }
    }
}
