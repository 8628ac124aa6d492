/*
 * Lists an asset's software, optionally filtered by the filter query value, and works out which
 * result columns the markup should hide because no row has a value in them.
 */
using LS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS.Enums;
using System.Web.SessionState;
using ASP;

public class softlinux : NoViewStatePage, IRequiresSessionState
{

    public DataTable DsSoftware;        
    public LinuxSoftwareFilterType SoftwareFilter;
    public List<string> ColumnsToHide = new List<string>();        
    public string DbObject;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetAccess);

        // A missing or unparseable filter leaves SoftwareFilter at its zero value.
        Enum.TryParse(Request["filter"], out SoftwareFilter);

        // Any filter other than NoFilter selects the filtered object name, and the filter is also
        // passed as its int value in @type.
        if (SoftwareFilter == LinuxSoftwareFilterType.NoFilter)
        {
            DbObject = "web50softwarelinux";
        }
        else
        {
            DbObject = "web50softwarelinuxfiltered";
        }

        DsSoftware = DB.ExecuteObject(
            DbObject
            , true
            , DB.NewDBParameter("@assetid", Request["AssetID"])
            , DB.NewDBParameter("@type", (int)SoftwareFilter)
            );

        var columns = DsSoftware.Columns.Cast<DataColumn>().ToArray();
        for (var x = 0; x < columns.Length; x++)
        {
            DataColumn column = columns[x];
            // A column is hidden when every row is null or every row's text is empty. All returns
            // true when there are no rows, so an empty result hides every column. Names are stored
            // in lower case.
            if (DsSoftware.AsEnumerable().All(dr => dr.IsNull(column)) || DsSoftware.AsEnumerable().All(dr => dr[column].ToString() == ""))
            {
                ColumnsToHide.Add(column.ColumnName.ToLower());
            }
        }
    }

    new protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    new protected global_asax ApplicationInstance
    {
        get
        {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }
}
