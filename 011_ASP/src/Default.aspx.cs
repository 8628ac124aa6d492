using System;
using System.Data;
using LS;
using LS.CF;
using LS.Enums;

/// <summary>
/// Code-behind for the list of relation types. The markup reads relationTypes while rendering, so
/// it must be filled during Page_Load.
/// </summary>
public class configuration_RelationalMapping_Default : NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    /// <summary>
    /// A DataTable containing a list of Relation Types.
    /// </summary>
    public DataTable relationTypes;
    
    /// <summary>
    /// Gets the System.Web.HttpContext.Profile associated with this Web request.
    /// </summary>
    protected new global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Gets the <see cref="T:ASP.global_asax"/> instance for the current web request.
    /// </summary>
    protected new global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Page_Load function is called when the the web resource is loaded.
    /// </summary>
    protected void Page_Load(System.Object sender, EventArgs e)
    {
        // This page checks only general website access. The add and delete actions it links to
        // live on RelationalMappingActions.aspx, which checks ConfigureSite itself.
        LS.User.Current().CheckUserWebsiteAccess();

        // Fills relationTypes by reference. The render loop walks relationTypes.Rows without a
        // null check, so this call must leave a table in place, even an empty one.
        RelationalMapping.Load(ref relationTypes);
    }
}
