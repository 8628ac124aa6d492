/*
 * Lists the Linux software of the asset given by AssetID, using the filter request value to choose
 * between two stored procedures. It then collects the names of columns that hold no data in any
 * row, so the markup can hide them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using LS;
using LS.WS;
using LS.Models;
using LS.Enums;
using LS.DAL;

public partial class softlinux : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public DataTable DsSoftware;
    public LinuxSoftwareFilterType SoftwareFilter;

    public string DbObject;
    public List<string> ColumnsToHide = new List<string>();

    protected void Page_Load(object sender, EventArgs e)
    {
        // check if the current user has access to this page
        LS.User.Current().CheckRoleRedirect(Permission.ViewAssetInformation);

        // A missing or unknown filter leaves the enum's default value.
        Enum.TryParse(Request["filter"], out SoftwareFilter);

        // All uses the unfiltered procedure; any other filter uses the filtered one, which also
        // receives the filter type as an integer.
        DbObject = SoftwareFilter == LinuxSoftwareFilterType.All ? "web50softwarelinux" : "web50softwarelinuxfiltered";

        DsSoftware = DB.ExecuteObject(DbObject, true,
            DB.NewDBParameter("@assetid", Request["AssetID"]),
            DB.NewDBParameter("@type", (int)SoftwareFilter));

        var columns = DsSoftware.Columns.Cast<DataColumn>().ToArray();

        for (int x = 0; x < columns.Length; x++)
        {
            DataColumn column = columns[x];

            // A column is listed when every row is null or every row's value renders as an empty
            // string. An empty result makes All true, so then every column is listed.
            if (DsSoftware.AsEnumerable().All(dr => dr.IsNull(column))
                || DsSoftware.AsEnumerable().All(dr => dr[column].ToString() == ""))
            {
                // Names are stored in lower case, so any check against ColumnsToHide must also use
                // lower case.
                ColumnsToHide.Add(column.ColumnName.ToLower());
            }
        }
    }
}
