/*
 * Page_Load calls CheckRoleRedirect with ViewConfig, then fills the public Antivirus table with
 * every tsysantivirus row ordered by software, which the page's render loop reads.
 */
using System;
using System.Data;
using LS;
using LS.WS;

public partial class Software_Antivirus_Default : NoViewStatePage
{
    public DataTable Antivirus;

    protected new System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile)Context.Profile;

    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewConfig);
        Antivirus = DB.ExecuteDataset("SELECT * FROM tsysantivirus order by software asc");
    }
}
