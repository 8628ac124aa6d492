using System;
using System.Data;
using LS.Controllers;
using LS.Enums;

namespace LS.CF
{
    /// <summary>The licence overview (configuration/Default.aspx): the cached licence's edition and state, its end date, the
    /// scanning servers and their versions, the console's version, the weekly update check setting and the helpdesk agents in use.
    /// The licence is the one the site loaded (License.Load): no key is validated here, so no agent licence or trial is shown.</summary>
    public static class Default
    {
        public static void Load(ref DataTable dsservices, ref LicenseType licenseEdition, ref LicenseStatus licenseStatus, ref string serviceversion,
            ref string validuntil, ref string webversion, ref bool updates, ref DataTable agentlicenses, ref DataTable standardlicense,
            ref bool standardused, ref DataTable apikeys, ref int activeagents, ref bool agenttrial, ref string agenttrialvalidto,
            ref int trialleft, ref SiteMode siteMode)
        {
            var license = CacheController.GetFromCache(CacheItem.License) as License ?? License.Load();
            licenseEdition = license.Edition;
            licenseStatus = license.Status;
            validuntil = license.Validto == DateTime.MinValue ? "" : license.Validto.ToString(User.Current().DateFormat);
            agenttrial = license.AgentTrial;
            agenttrialvalidto = license.AgentTrialValidTo == DateTime.MinValue ? "" : license.AgentTrialValidTo.ToString(User.Current().DateFormat);
            trialleft = Math.Max(0, (license.AgentTrialValidTo - DateTime.Now).Days);
            siteMode = SiteMode.Default;

            dsservices = DB.ExecuteDataset("SELECT servername, version FROM tsysASServers ORDER BY servername");
            serviceversion = dsservices.Rows.Count > 0 ? dsservices.Rows[0]["version"].ToString() : "";
            webversion = General.GetWebversion();
            updates = Convert.ToBoolean(DB.ExecuteScalar("SELECT updatecheck FROM tsysconfig"));
            activeagents = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM htblagents WHERE active = 1"));

            // agent licence keys: none are accepted without key validation, so the list is empty under the columns the page reads
            agentlicenses = new DataTable();
            foreach (var column in new[] { "licenseid", "agentorderreference", "agentOrderedby", "agentlicensequantity", "agentlicensestatus", "assigned" })
                agentlicenses.Columns.Add(column);
            agentlicenses.Columns.Add("agentvalidto", typeof(DateTime));
        }
    }
}
