/*
 * Builds the scanning queue overview page. It adds a robots meta tag, requires OperatorAdvanced,
 * and then has LS.CF.ScanningQueue.Load fill every public field by reference.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;

using LS;

public partial class Scanning_ScanningQueue_Default : NoViewStatePage
{
    /// <summary>
    /// Only LsAgentAndPush and AlternativeScans start as empty tables. Ipscanp, Servers and
    /// Windowsscanning stay null until Load assigns them.
    /// </summary>
    public DataTable Ipscanp, Servers, Windowsscanning, LsAgentAndPush = new DataTable(), AlternativeScans =new DataTable();
    public DataRow Serverinfo;
    public int Ipscanproc;
    public string Scanserver;
    public string license;
    public int Windowsscanproc;

    public bool ShowMoreQueues;

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        HtmlMeta h = new HtmlMeta { Name = "robots", Content = "noindex,follow" };
        // Master.Master reaches the master of this page's own master, where the "metatags" control
        // is looked up.
        Master.Master.FindControl("metatags").Controls.Add(h);
        LS.User.Current().CheckRoleRedirect(Enums.Permission.OperatorAdvanced);
        // Every argument is passed by ref, so these fields hold whatever Load leaves in them.
        LS.CF.ScanningQueue.Load(ref Ipscanp, ref Ipscanproc, ref Scanserver, ref  Serverinfo, ref  Servers, ref  Windowsscanning, ref  Windowsscanproc, ref  license, ref  LsAgentAndPush, ref  AlternativeScans, ref ShowMoreQueues);
    }
}
