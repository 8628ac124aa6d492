using System;
using LS;
using LS.CF;
using LS.Enums;

/// <summary>
/// Code-behind for the popup that adds a relation type. Session state is read-only here, so the
/// page can read the current user but never writes session values.
/// </summary>
public class configuration_RelationalMapping_RelationalMappingActions : NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    /// <summary>
    /// A TextBox containing the name.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox name;
    
    /// <summary>
    /// A TextBox containing the reverse name.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox reversename;
    
    /// <summary>
    /// A TextBox containing the 10x10 icon file name.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox icon10;
    
    /// <summary>
    /// A TextBox containing the 16x16 icon file name.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox icon16;
    
    /// <summary>
    /// The Form1 control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    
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
        (LS.User.Current()).CheckRoleRedirect(Permission.ConfigureSite);

        // The role check comes first. CheckRoleRedirect is expected to leave the page when the
        // user lacks ConfigureSite, so RelationalMappingActions.Load only runs for permitted
        // users.
        RelationalMappingActions.Load(sender, e);
    }
}
