/*
 * Code-behind for a page with a checkbox and two text inputs for each weekday plus a zoneid hidden
 * field inside frmEditZoneDays. Page_Load only checks the Admin permission and nothing in this
 * class reads or sets these controls.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class configuration_HelpdeskSetup_ShowDays : LS.NoViewStatePage
{
    /// <summary>
    /// Each day follows the same pattern: chX checkbox, then txtX and txtX2 inputs, with the day's
    /// name as X.
    /// </summary>
    protected CheckBox chMon;
    protected System.Web.UI.HtmlControls.HtmlInputText txtMon;
    protected System.Web.UI.HtmlControls.HtmlInputText txtMon2;
    protected CheckBox chTue;
    protected System.Web.UI.HtmlControls.HtmlInputText txtTue;
    protected System.Web.UI.HtmlControls.HtmlInputText txtTue2;
    protected CheckBox chWed;
    protected System.Web.UI.HtmlControls.HtmlInputText txtWed;
    protected System.Web.UI.HtmlControls.HtmlInputText txtWed2;
    protected CheckBox chThu;
    protected System.Web.UI.HtmlControls.HtmlInputText txtThu;
    protected System.Web.UI.HtmlControls.HtmlInputText txtThu2;
    protected CheckBox chFri;
    protected System.Web.UI.HtmlControls.HtmlInputText txtFri;
    protected System.Web.UI.HtmlControls.HtmlInputText txtFri2;
    protected CheckBox chSat;
    protected System.Web.UI.HtmlControls.HtmlInputText txtSat;
    protected System.Web.UI.HtmlControls.HtmlInputText txtSat2;
    protected CheckBox chSun;
    protected System.Web.UI.HtmlControls.HtmlInputText txtSun;
    protected System.Web.UI.HtmlControls.HtmlInputText txtSun2;
    protected HiddenField zoneid;
    protected HtmlForm frmEditZoneDays;

    /// <summary>
    /// No control values are set here, so the controls show only what the markup gives them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Admin);
    }
}
