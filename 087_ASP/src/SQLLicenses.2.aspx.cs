/*
 * Loads each SQL license's ID and name, ordered by name, when the page loads, and exposes the rows
 * through a public DataTable property.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Script.Serialization;

public partial class Software_licenses_SQLLicenses : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the table is re-read and replaced each
            // time.
            TblSQLLicenses = LS.User.Current().Dblicensesql.QueryRows("SELECT LicenseID, Name FROM Software_LicensesSQL ORDER BY Name");
        }

        /// <summary>
        /// Stays null until Page_Load has run.
        /// </summary>
        public DataTable TblSQLLicenses
        {
            get;
            set;
        }

        
}
