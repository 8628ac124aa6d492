#pragma warning disable 1591

/// <summary>
/// Configuration_Emailalerts_Default class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Configuration_Emailalerts_Default : LS.NoViewStatePage
{
    
    /// <summary>
    /// Mailgroups field.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    public global::System.Data.DataTable Mailgroups;
    
    /// <summary>
    /// Reports field.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    public global::System.Data.DataTable Reports;
    
    /// <summary>
    /// Servers field.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    public global::System.Data.DataTable Servers;
    
    /// <summary>
    /// TsysEventAlerts field.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    public global::System.Data.DataTable TsysEventAlerts;

    /// <summary>
    /// ReportSchedules field.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    public global::System.Data.DataTable ReportSchedules;

    /// <summary>
    /// MailConfig field.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    public global::System.Data.DataTable MailConfig;
    
    /// <summary>
    /// IsExportAllowed field.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    public global::LS.Models.Licensing.AllowExportResponse IsExportAllowed;

    /// <summary>
    /// EmailAlertProtocol field.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    public global::LS.Models.AlertMailing.AlertMailingProtocol EmailAlertProtocol;
    
    /// <summary>
    /// Profile property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected new global::System.Web.Profile.DefaultProfile Profile
    {
        // Returns the request's profile cast to the default profile type, so a request without a
        // profile of that type throws here.
        get
        {
            // The cast is evaluated on every access; no value is cached on the page.
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected global::ASP.global_asax ApplicationInstance
    {
        // Exposes the running application object typed as the site's global class, so page code
        // can reach its members without casting.
        get
        {
            // The cast throws if the application instance is not of the global class type.
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}

#pragma warning restore 1591
