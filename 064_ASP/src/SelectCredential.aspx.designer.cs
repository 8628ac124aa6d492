public partial class Configuration_Credentials_SelectCredential {
    
    /// <summary>
    /// Form1 control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
