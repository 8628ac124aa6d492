/*
 * On each load, calls SaveOptions when the action request value equals saveoptions, ignoring case,
 * and otherwise does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using LS;
using LS.CustomControls;
using Miletra.FeatureToggles;

public partial class Scanning_ScanningMethods_ScanningScope : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (string.Equals(Request["action"], "saveoptions", StringComparison.InvariantCultureIgnoreCase))
        {
            SaveOptions();
        }
    }
}
