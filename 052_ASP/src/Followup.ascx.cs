/*
 * Page_Load runs an access check, passes the public fields by reference to a shared loader that
 * may fill them, then captions the save button.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;

public partial class Widgets_FollowUp : LS.BaseControl
{
    /// <summary>
    /// Defaults that stay in place unless the loader reassigns them through its ref parameters.
    /// </summary>
    public string title = "Follow ups";
    public int report = 1;
    public DataTable tickets;
    public string options;
    public int height;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckAgentRedirect();
        LS.Widgets.FollowUp.Load(sender, e, ref WidgetForm, ref title, ref options, ref tickets, ref height, ref report);
        save.Text = Tr.Do("Save Settings", LS.Tr.TranslationEncoding.None);
    }
}
