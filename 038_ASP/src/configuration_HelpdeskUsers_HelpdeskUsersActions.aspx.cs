/*
 * Code-behind for the page that hosts the helpdesk user actions forms. Each page instance builds
 * its own role member controller, starts with two empty tables and reads the license from cache
 * while the page object is constructed. Page_Load hands the event and both tables to one call,
 * which may replace the tables.
 */
using System;
using System.Data;
using System.Web;

public partial class configuration_HelpdeskUsers_HelpdeskUsersActions : LS.NoViewStatePage
{
    protected System.Web.UI.HtmlControls.HtmlForm frmaddteam;
    protected System.Web.UI.HtmlControls.HtmlForm addclientfrm;
    protected System.Web.UI.HtmlControls.HtmlForm selectuserfrm;
    protected System.Web.UI.HtmlControls.HtmlForm frmchangeteams;
    protected System.Web.UI.HtmlControls.HtmlForm frmaddpermission;
    protected System.Web.UI.HtmlControls.HtmlForm frmchangepermission;
    protected System.Web.UI.HtmlControls.HtmlForm frmchangetypes;
    protected System.Web.UI.HtmlControls.HtmlForm copyfromagentfrm;
    protected System.Web.UI.HtmlControls.HtmlForm transferfromagentfrm;
    protected System.Web.UI.HtmlControls.HtmlForm frmeditclientdata;
    protected System.Web.UI.WebControls.FileUpload FileText;
    protected System.Web.UI.WebControls.Button btnOK2;
    protected System.Web.UI.HtmlControls.HtmlForm frmUploadImg;
    protected System.Web.UI.HtmlControls.HtmlForm Form3;
    protected System.Web.UI.HtmlControls.HtmlForm oldwebrolesfrm;
    protected System.Web.UI.HtmlControls.HtmlForm changemembersfrm;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlForm changewebsiteaccessfrm;
    /// <summary>
    /// A new controller and repository are created for every page instance, so no state is shared
    /// between requests through this field.
    /// </summary>
    public LS.Controllers.RoleMemberController RoleMemberController = new LS.Controllers.RoleMemberController(new LS.DAL.RoleMemberRepository());
    /// <summary>
    /// Both tables start empty rather than null, so the Load call always receives a usable table by
    /// reference.
    /// </summary>
    public DataTable data = new DataTable();
    public DataTable userdoms = new DataTable();
    /// <summary>
    /// This runs as a field initializer, before Page_Load; a null cache entry gives a null license,
    /// and an entry of another type throws InvalidCastException.
    /// </summary>
    public LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.LsLicense);

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.HelpdeskUsersActions.Load(sender, e, ref data, ref userdoms);
    }
}
