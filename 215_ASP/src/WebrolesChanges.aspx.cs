/*
 * Page that dismisses the role-change notice for everyone once any user passing the website-access
 * check loads it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Enums;
using LS.Models;
using LS.Models.ConfigFiles;
using LS.Models.Helpdesk;
using LS.Models.Linux;
using LS.Security;
using LS.WS;
using LS.WS.Main;
using LS.WS.WebrolesChangesHelper;
using System;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Net.NetworkInformation;
using LS.Controls;
using System.Security.Cryptography;
using LS.Enums;
using Miletra.FeatureToggles;
using System.Data.Common;
using System.Web.UI;


public partial class WebrolesChanges : LS.NoViewStatePage {
    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckUserWebsiteAccess();

        // The UPDATE has no WHERE clause, so it sets every tsysconfig row. The Application flag is
        // then cleared so the in-memory value matches the stored one.
        DB.ExecuteNonQuery("UPDATE tsysconfig SET showrolechanges = 0");
        Application["showrolechange"] = false;
    }
}
