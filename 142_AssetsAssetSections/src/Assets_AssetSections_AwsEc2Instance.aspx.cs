/*
 * Backs an asset section page: on load it runs the current user's role check with the asset read
 * permission, and it exposes the request's profile, application instance and master page as their
 * concrete types through casts.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.SessionState;

namespace Assets.AssetSections
{
    public class Assets_AssetSections_AwsEc2Instance : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Assets_Read);

        }
            

        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)Context.Profile;
            }
        }

        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)Context.ApplicationInstance;
            }
        }

        #region Nested Master Type Properties
        /// <summary>
        /// The cast throws InvalidCastException if this page runs under a master page of another
        /// type.
        /// </summary>
        public ASP.asset_master Master
        {
            get
            {
                return (ASP.asset_master)base.Master;
            }
        }
        #endregion
    }
}
