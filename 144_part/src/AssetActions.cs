/*
 * Code-behind for an asset actions page. Page_Load turns off caching and allows up to ten minutes
 * of script time, then hands the whole request to LS.WS.AssetActions.Load. That call receives the
 * document upload control and the name text box. It fills the comment string and the
 * CustomFieldValues table through ref arguments, and the page markup reads those public fields
 * afterwards.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

[global::System.Serializable]
public class AssetActions : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Filled by LS.WS.AssetActions.Load through a ref argument. It stays null unless that call
    /// assigns it.
    /// </summary>
    public global::System.String comment;

    /// <summary>
    /// Starts as an empty table so the ref argument is never null. Because it is passed by ref,
    /// Load can swap in another table instance.
    /// </summary>
    public global::System.Data.DataTable CustomFieldValues = new global::System.Data.DataTable();

    protected global::System.Web.UI.HtmlControls.HtmlForm frmAddComment;

    protected global::System.Web.UI.WebControls.FileUpload fileup;

    protected global::System.Web.UI.WebControls.TextBox txtdocname;

    protected global::System.Web.UI.WebControls.Button btnOK;

    protected global::System.Web.UI.HtmlControls.HtmlForm adddocfrm;

    protected global::System.Web.UI.HtmlControls.HtmlForm addtogroupfrm;

    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

    protected global::System.Web.UI.HtmlControls.HtmlForm getqrcodes;

    protected global::System.Web.UI.HtmlControls.HtmlForm Form2;

    protected global::System.Web.UI.HtmlControls.HtmlForm getqrcodessingle;

    protected global::System.Web.UI.HtmlControls.HtmlForm frmAssetfieldschange;

    protected global::System.Web.UI.HtmlControls.HtmlInputHidden addingassets;

    protected global::System.Web.UI.HtmlControls.HtmlForm Form3;

    protected global::System.Web.UI.HtmlControls.HtmlForm selectuserfrm;

    protected global::System.Web.UI.HtmlControls.HtmlForm frmAddRelation;

    protected global::System.Web.UI.WebControls.FileUpload FileText;

    protected global::System.Web.UI.WebControls.Button btnOKimg;

    protected global::System.Web.UI.HtmlControls.HtmlForm frmUploadImg;

    protected global::System.Web.UI.HtmlControls.HtmlForm frmaddtolocation;

    protected global::System.Web.UI.HtmlControls.HtmlForm masseditinfoform;

    /// <summary>
    /// Gives typed access to the request's profile. The cast throws if the configured profile is of
    /// another type.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        // reload page everyt time from server, not from cache
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        // An expiry of -1 marks the response as already expired, on top of the no-cache headers,
        // so a cached copy is not reused.
        Response.Expires = -1;
        // This is 600 seconds, so long-running work inside Load is not cut off by the default
        // script timeout.
        Server.ScriptTimeout = 600;
        global::LS.WS.AssetActions.Load((object) sender, e, fileup, txtdocname, ref comment, ref CustomFieldValues);
    }
}
