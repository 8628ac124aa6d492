/*
 * A web page that declares the controls of an asset-mapping form (OID, asset type, model,
 * manufacturer, an overwrite flag, a name and three icon fields) and keeps no logic of its own. On
 * load it calls the user permission check and then passes the original sender and event arguments
 * to LS.CF.AssetmappingActions.Load.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class configuration_Authorization_AuthorActions : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    protected DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)this.Context.ApplicationInstance; } }

    protected TextBox OID;
    protected DropDownList assetType;
    protected TextBox model;
    protected TextBox manufacturer;
    protected CheckBox allowOverwrite;
    protected HtmlForm Addevice;

    protected TextBox name;
    protected TextBox icon10;
    protected TextBox icon16;
    protected TextBox icon48;
    protected HtmlForm Form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // This call comes before the delegated load, so the Configuration permission check always
        // runs ahead of any form handling.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        LS.CF.AssetmappingActions.Load(sender, e);
    }
}
