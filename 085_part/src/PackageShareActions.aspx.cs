/*
 * Package share page: after the Deployment permission check, one load call fills by reference the
 * share row, a flag for an empty password and the current IP location row.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using LS.Interfaces;
using LS.Models;
using LS.Models.ViewModels;
using LS.Models.Requests;


    public partial class deployment_PackageShareActions : LS.NoViewStatePage
    {

        public DataRow PackageShare;
        public bool PasswordEmpty;
        public DataRow CurrentIPLocation;

        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Deployment);

            LS.CF.PackageShares.Load(ref PackageShare, ref PasswordEmpty, ref CurrentIPLocation);
        }
    }
