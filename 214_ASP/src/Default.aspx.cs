/*
 * Fields of a partial Page class holding setup, template, account, filter, rule and closing-rule
 * data, scan servers and two flags; no logic is shown here.
 */
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using LS.Models.Helpdesk;

public partial class configuration_HelpdeskEmail_Default : Page
{
    /// <summary>
    /// Holds a single DataRow rather than a table, so only one setup record is kept.
    /// </summary>
    public DataRow DsSetup;
    public Dictionary<int, EmailTemplate> DsTemplates;
    public DataTable DsEmailAccounts;
    public DataTable DsFilters;
    public DataTable DsRules;
    public Dictionary<int, AutomaticClosingRule> DsAutomaticClose;
    protected DataTable scanservers;
    protected bool hasherror = false;
    protected bool BasicAuthenticationConfigured;
}
