/*
 * On postback, writes a JSON reply whose one added row holds the selectedrss request value, and
 * flags Error when that value is empty. A first load writes nothing here.
 */
using LS;
using LS.WS.Exclude;
using Enums = LS.Enums; // the page's App_Code imports are lost
using System;
using System.Web.UI.HtmlControls;

public partial class Widgets_RSS_search : NoViewStatePage
{
    protected HtmlForm frmrsssearch;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.LSWebAccess);

        if (IsPostBack)
        {
            var jrOut = new JsReturnObject();
            jrOut.AddedRows.Add(new string[] { Request["selectedrss"].ToString() });
            if (Request["selectedrss"] == "")
            {
                jrOut.Error = true;
            }
            Response.Write(jrOut.GetJson());
        }
    }
}
