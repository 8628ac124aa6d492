/*
 * Loads a vCenter overview widget after a SeeReports role check, passing the center list, display
 * switches, expand flag and height by ref to Widgets.VCenterOverview.Load.
 */
using System.Web;
using System.Web.SessionState;
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using LS;
using LS.Models.vCenter;

public partial class Widgets_vCenterOverview : BaseControl, IRequiresSessionState
{
    public List<VCenter> Centers;
    public bool Showhosts;
    public bool Showguests;
    public bool Showstorages;
    public bool Shownetworks;
    /// <summary>
    /// Starts true, so Load receives true and the field stays true unless Load sets it false.
    /// </summary>
    public bool DefaultExpanded = true;
    public string Height;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.SeeReports);
        Widgets.VCenterOverview.Load(sender, e, ref WidgetForm, ref Centers, ref Showhosts, ref Showguests, ref Shownetworks, ref Showstorages, ref DefaultExpanded, ref Height);
    }
}
