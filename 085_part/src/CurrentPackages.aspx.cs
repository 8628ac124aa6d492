/*
 * Checks the current user's Deployment permission, then loads the current-packages view model into
 * a public field for the page to use.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Interfaces;
using LS.Models.ViewModels;

    public partial class deployment_CurrentPackages : LS.NoViewStatePage
    {
        public CurrentPackagesViewModel ViewModel;
        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Deployment);

            ViewModel = LS.CF.CurrentPackages.Load();
        }
    }
