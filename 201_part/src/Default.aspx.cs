using System;

public class configuration_ScanningSetupGeneral_Default : LS.NoViewStatePage
{
    protected System.Web.UI.WebControls.CheckBox isExtendedDisplayScanningEnabled;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The EditScanningSetup permission check comes before the settings load.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EditScanningSetup);

        // Runs on every request, postbacks included, because there is no IsPostBack check.
        LS.CF.ScanningSetupGeneral.Load();
    }
}
