/*
 * Accepts a CSV upload for asset import after checking import rights, and turns off client
 * caching. On a postback with a non-empty file, it checks the extension, parses up to 10001 lines
 * and keeps the rows in Session["IACSV"]. Every other request clears that session entry.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using UIHelpers;
using Resources;
using System.Data;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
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
        LS.User.Current().CheckRoleRedirect(Enums.Permission.AssetsImport);
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        if (IsPostBack && FileImportAssets.PostedFile.ContentLength > 0)
        {
            FileImportAssets.Disabled = true;
            // Cleared first, so a rejected upload leaves no rows from an earlier one.
            Session["IACSV"] = null;
            if(FileExtensionChecker.CheckCsv(FileImportAssets.PostedFile.FileName))
            {
                // An empty parse result is reported as exceeding 10000 lines, so a file that
                // yields no rows gets that same message.
                List<string[]> rows = General.ParseCSV(FileImportAssets.PostedFile.InputStream, 10001);
                if (rows.Count > 0)
                {
                    Session["IACSV"] = rows;
                    TextbrowseOverlap.Text = FileImportAssets.PostedFile.FileName;
                    assetImportResults.InnerHtml = "";
                }
                else
                {
                    assetImportResults.InnerHtml = "<span class=\"rred\">Too many lines in the imported file, maximum is 10000.</span>";
                }
            }
            else
            {
                assetImportResults.InnerHtml = "<span class=\"rred\">Only .csv files!</span>";
            }            

            FileImportAssets.Disabled = false;
        }
        else
        {
            Session["IACSV"] = null;
        }
    }
}
