/*
 * Handles an asset CSV upload for users with the Configuration permission. Responses are marked
 * uncacheable. On a postback with a non-empty file, it checks the .csv extension, parses the
 * stream with a line limit and stores the rows in Session["IACSV"] for later import steps. Any
 * other request clears that session entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Enums;
using LS.Models.ViewModels;
using LS.Utility;

public partial class AssetsImport : NoViewStatePage
{
    public DataTable Dsname;

    public DataTable Dsspace;

    public DataTable Dssql;

    public Dictionary<string, long> Size;

    public int TotalAssets;

    public bool DefaultPassword;

    public bool ShrinkLog;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Configuration);
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        if (IsPostBack && FileImportAssets.PostedFile.ContentLength > 0)
        {
            // The upload control is disabled while parsing and re-enabled afterwards, whatever the
            // result.
            FileImportAssets.Disabled = true;
            // Rows from an earlier upload are cleared first, so a rejected file leaves no stale
            // data in the session.
            Session["IACSV"] = null;
            if (!FileExtensionChecker.CheckCsv(FileImportAssets.PostedFile.FileName))
            {
                assetImportResults.InnerHtml = "<span class=\"rred\">Only .csv files!</span>";
            }
            else
            {
                // An empty parse result is reported as exceeding the 10000-line limit, with 10001
                // passed as the cap.
                List<string[]> list = General.ParseCSV(FileImportAssets.PostedFile.InputStream, 10001);
                if (list.Count > 0)
                {
                    Session["IACSV"] = list;
                    TextbrowseOverlap.Text = FileImportAssets.PostedFile.FileName;
                    assetImportResults.InnerHtml = "";
                }
                else
                {
                    assetImportResults.InnerHtml = "<span class=\"rred\">Too many lines in the imported file, maximum is 10000.</span>";
                }
            }
            FileImportAssets.Disabled = false;
        }
        else
        {
            Session["IACSV"] = null;
        }
    }
}
