/*
 * Page code for package shares that runs the deployment read permission check first, then makes
 * one call that fills the IP range locations, the share and settings rows and two flags as public
 * fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.CF;
using LS.Controllers;
using LS.CustomControls;
using LS.Enums;


public partial class deployment_PackageShares : NoViewStatePage
    {
        public DataTable IprangeLocations;
        public DataRow PackageShare;
        public DataRow Settings;
        public bool hasherror;
        public bool MigrateToNetworkDiscovery;

        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(Permission.DeploymentRead);
            // The fields are passed by ref so that the loader assigns them directly.
            LS.CF.PackageShares.Load(ref IprangeLocations, ref PackageShare, ref Settings, ref hasherror, ref MigrateToNetworkDiscovery);
        }

    }
