using System.Collections.Generic;
using System.Data;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

namespace LS.WS
{
    /// <summary>The helpdesk e-mail page (configuration/HelpdeskEmail): the e-mail accounts (htblemailaccounts), the mail settings row of
    /// htblsettings, the ignore filters ordered by type (the page walks them type by type), templates, dispatching rules in their order,
    /// automatic closing rules and the scanning servers (the one that handles mail is marked). hasherror would flag a stored password
    /// encrypted under another key than the scanning service's; that key is the service's own, so the page is never told of one.
    /// BasicAuthenticationConfigured: an account reads or sends with a user name and password (not Microsoft Graph).</summary>
    public static class HelpdeskEmail
    {
        public static void Load(ref DataTable dsEmailAccounts, ref DataRow dsSetup, ref DataTable dsFilters, ref Dictionary<int, EmailTemplate> dsTemplates,
            ref DataTable dsRules, ref Dictionary<int, AutomaticClosingRule> dsAutomaticClose, ref DataTable scanservers, ref bool hasherror,
            ref bool basicAuthenticationConfigured)
        {
            dsEmailAccounts = DB.ExecuteDataset("SELECT accountid, displayname, address, `default`, '' AS password FROM htblemailaccounts ORDER BY displayname");
            dsSetup = DB.ExecuteDataset("SELECT * FROM htblsettings").Rows[0];
            dsFilters = DB.ExecuteDataset("SELECT filterid, type, filter FROM htblemailfilters ORDER BY type, filterid");
            dsTemplates = EmailTemplateController.GetClonedCachedEmailTemplates();
            dsRules = DB.ExecuteDataset("SELECT ruleid, name, description, enabled, stopdispatching FROM htblspecialrules ORDER BY sortorder, ruleid");
            dsAutomaticClose = AutomaticClosingRuleController.GetClonedCachedAutomaticClosingRules();
            scanservers = DB.ExecuteDataset("SELECT Servername, Mailserver = 1 AS handlesmail FROM tsysASServers ORDER BY Servername");
            scanservers.Columns.Add("mailserver", typeof(bool));   // the page reads it as a bool
            foreach (DataRow r in scanservers.Rows) r["mailserver"] = System.Convert.ToBoolean(r["handlesmail"]);
            hasherror = false;
            basicAuthenticationConfigured = BasicAuthenticationConfigured();
        }

        public static bool BasicAuthenticationConfigured() => System.Convert.ToInt32(DB.ExecuteScalar(
            "SELECT COUNT(*) FROM htblemailaccounts WHERE (noincoming = 0 AND protocol <> 4 AND authenticationincoming = 1) OR (nooutgoing = 0 AND protocoloutgoing <> 3 AND authenticationoutgoing = 1)")) > 0;
    }
}
