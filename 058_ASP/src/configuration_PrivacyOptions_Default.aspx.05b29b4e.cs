/*
 * Base class for the privacy options page. Page_Load first checks the current user's website
 * access, then fills the five public fields by reference; the rendering subclass reads those
 * fields while writing the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using LS;

public class configuration_PrivacyOptions_Default : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public List<LS.Models.ScanServer> ScanServers;
    public string ActiveScanServer;
    public bool AllowsAdvancedMetrics;
    public int AdvancedMetricsCount;
    public DateTime? LastSentDate;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        // The fields stay at their defaults until this call returns.
        LS.CF.PrivacyOptions.Load(sender, e, ref ScanServers, ref ActiveScanServer, ref AllowsAdvancedMetrics, ref AdvancedMetricsCount, ref LastSentDate);
    }
}
