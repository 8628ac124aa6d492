// The controls the licence tracking actions page's generated class (116 licenseactions.aspx.cs, ASP.software_licenses_licenseactions_aspx)
// sets: no copy of configuration_LicenseTracking_LicenseActions declares them (its designer file is lost).
public partial class configuration_LicenseTracking_LicenseActions
{
    protected global::System.Web.UI.HtmlControls.HtmlForm frmlicense;
    protected global::System.Web.UI.HtmlControls.HtmlForm frmos;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form2;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form3;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form4;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form5;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form6;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form7;
    protected global::System.Web.UI.WebControls.FileUpload fileupload;
    protected global::System.Web.UI.WebControls.TextBox docname;
    protected global::System.Web.UI.WebControls.TextBox doccomment;
    protected global::System.Web.UI.WebControls.Button btnOK;
}
