/*
 * After the product-key permission check, a shared loader fills the scan server table and both
 * flags by reference; the table is created empty so the loader receives an existing instance.
 */
using LS;
using LS.COMIntegration;
using LS.Enums;
using System;
using System.Data;


public partial class Configuration_updateConfig : NoViewStatePage
{
    public DataTable scanservers = new DataTable();
    public bool multipleServers;
    public bool customReports;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect( Permission.CanChangeProductKey );

        LS.CF.UpdateConfig.Load( ref scanservers, ref multipleServers, ref customReports );

    }
}
