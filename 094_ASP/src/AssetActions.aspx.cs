/*
 * Disables browser and proxy caching of the response and gives the request longer to run. It then
 * hands the whole request to LS.WS.AssetActions.Load, together with the page's upload control and
 * document name box. The comment text and the CustomFieldValues table are passed by reference, so
 * whatever that loader assigns ends up in the page's public fields after Page_Load returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing.Imaging;
using LS;
using LS.WS;
using License = LS.License;


public partial class AssetActions : NoViewStatePage
{
    public string comment;
    /// <summary>
    /// Starts as an empty table, so the field is not null before Page_Load replaces or fills it.
    /// </summary>
    public DataTable CustomFieldValues = new DataTable();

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

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        // These three settings together ask browsers and proxies not to reuse a stored copy;
        // Expires -1 marks the response as already expired.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        // Allows this request up to 600 seconds before ASP.NET aborts it.
        Server.ScriptTimeout = 600;

        LS.WS.AssetActions.Load(sender, e, fileup, txtdocname, ref comment, ref CustomFieldValues);
    }

}
