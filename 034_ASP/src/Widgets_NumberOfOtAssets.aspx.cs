/*
 * After the web access role check, Count is set to the row count of the table returned for a query
 * on tblassets filtered by the AssetType.OT parameter, while Text keeps its default label.
 */
using LS;
using LS.Enums;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Widgets_NumberOfOtAssets : BaseControl
{
    public int Count;

    public string Text = "OT assets";

    protected HtmlForm WidgetForm;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.LSWebAccess);
        Count = DB.ExecuteDataset("SELECT * FROM tblassets WHERE assettype = @assettype", DB.NewDBParameter("@assettype", AssetType.OT)).Rows.Count;
    }
}
