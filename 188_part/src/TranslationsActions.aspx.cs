/*
 * Checks that the current user has the ChangeSettings permission, then passes this page's load
 * event, with its own sender and arguments, to CF.TranslationActions.Load.
 */
#region

using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers;
using LS.Enums;
using CF = LS.CF;

#endregion

public class configuration_Translations_TranslationsActions : NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    /// <summary>
    /// The as cast gives null, not an exception, when the context's profile is of another type.
    /// </summary>
    protected DefaultProfile Profile => Context.Profile as DefaultProfile;
    protected ASP.global_asax ApplicationInstance => Context.ApplicationInstance as ASP.global_asax;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ChangeSettings);

        CF.TranslationActions.Load(sender, e);
    }
}
