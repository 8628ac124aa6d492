/*
 * Shows the event summary widget after the Enduser role redirect check. EventSummary.Load gets the
 * fields and form controls by reference and fills them, then the save caption is set.
 */
using LS;
using LS.Enums;
using LS.Models;
using LS.Widgets;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Controls_eventsummary : BaseControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Enduser);

        EventSummary.Load(sender, e, ref WidgetForm, ref dayss, ref displaydomainrole, ref domain, ref result, ref thedomainrole, ref txtdomain, ref days, ref domainrole, ref txtLegendFontSize);

        save.Text = Tr.Do("Save Settings");
    }

    public int dayss;
    public string domain;
    /// <summary>
    /// Only this field starts initialised, as an empty string; the others stay 0 or null unless
    /// Load sets them.
    /// </summary>
    public string displaydomainrole = "";
    public DataTable result;
    public int thedomainrole;

}
