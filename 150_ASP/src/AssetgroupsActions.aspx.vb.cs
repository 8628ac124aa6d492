/*
 * Serves the asset-group actions page. After the ManageSystem permission check, it passes every
 * public data field to AssetgroupsActions.Load by reference. That one call assigns the lookup
 * tables, the current filter and IP location, the error flag and the count on each request. The
 * fields hold nothing until Page_Load has run.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS.Enums;
using LS.CF;
using LS;
using ASP;
using System.Collections.Generic;

/// <summary>
/// Listing IReadOnlySessionState, which extends IRequiresSessionState, gives the page session
/// access in read-only mode.
/// </summary>
public class configuration_AssetGroups_AssetgroupsActions : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.WebControls.TextBox groupname;
    protected System.Web.UI.HtmlControls.HtmlForm Form2;
    protected System.Web.UI.WebControls.FileUpload FileText;
    protected System.Web.UI.HtmlControls.HtmlForm importForm;
    protected System.Web.UI.HtmlControls.HtmlInputHidden tempSelectedOptions;
    protected System.Web.UI.HtmlControls.HtmlForm ImportRangesAD;

    public DataTable Filters;
    public Dictionary<int, string> FilterTypes;
    public DataRow CurrentFilter;
    public DataTable AssetTypes;
    public DataTable DomainRoles;
    public DataTable Oss;
    public DataTable States;
    public DataTable ScanServers;
    public DataTable CustomFields;
    public Dictionary<int, string> CustomNames;
    public DataTable IPLocations;
    public DataTable Chassiss;
    public DataRow CurrentIPLocation;
    public bool hasherror;
    public int count;
    public DataTable SccmServers;

    /// <summary>
    /// Hides the base Profile by casting Context.Profile to DefaultProfile; the cast throws if the
    /// context holds another profile type.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile) this.Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax) this.Context.ApplicationInstance;
        }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.ManageSystem);
        // Passing the fields by ref lets Load assign new tables or rows to them; several arguments
        // share the DataTable type, so their order must follow Load's parameter list without the
        // compiler catching a swap.
        AssetgroupsActions.Load(ref Filters, ref FilterTypes, ref CurrentFilter, ref AssetTypes, ref DomainRoles, ref Oss, ref States, ref ScanServers, ref CustomFields, ref CustomNames, ref IPLocations, ref Chassiss, ref CurrentIPLocation, ref hasherror, ref count, ref SccmServers);
      
    }
}
