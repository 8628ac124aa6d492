/// <summary>
/// Configuration_Emailalerts_Mailreports class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Configuration_Emailalerts_Mailreports {
    
    /// <summary>
    /// Form1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
