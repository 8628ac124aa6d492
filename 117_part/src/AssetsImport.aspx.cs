/*
 * Handles an asset CSV upload after checking the scan-create permission, and turns off response
 * caching. On a post back carrying a non-empty file, the name is checked as CSV, the contents are
 * parsed with a line cap, and the parsed fields are kept in session under IACSV. Validation and
 * size errors go into the results element as red text. Any other request clears the IACSV entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using LS;
using LS.Enums;

public partial class AssetsImport : NoViewStatePage
{
    protected TextBox TextbrowseOverlap;
    protected HtmlInputFile FileImportAssets;
    protected HtmlGenericControl assetImportResults;
    public DataTable Dsname;
    public DataTable Dsspace;
    public DataTable Dssql;
    public Dictionary<string, long> Size;
    public int TotalAssets;
    public bool DefaultPassword;
    public bool ShrinkLog;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetsScanCreate);

        // These three settings stop browsers and proxies from reusing a cached copy, so each visit
        // reflects the current session state.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        if (IsPostBack && FileImportAssets.PostedFile.ContentLength > 0)
        {
            FileImportAssets.Disabled = true;

            // The old upload is dropped before validation, so a rejected file never leaves an
            // earlier file's data in session.
            Session["IACSV"] = null;

            string checkFileError = null;
            try
            {
                LS.Utility.FileExtensionChecker.CheckCsv(FileImportAssets.PostedFile.FileName);
            }
            catch (LS.Exceptions.CustomException ex)
            {
                checkFileError = ex.Message;
            }

            if (checkFileError != null)
            { 
                // The checker's message is HTML-encoded before it is inserted as markup.
                assetImportResults.InnerHtml = "<span class=\"rred\">" + Server.HtmlEncode(checkFileError) + "</span>";
            }
            else
            {
                // 10001 is one above the stated maximum of 10000 lines.
                var csvFields = General.ParseCSV(FileImportAssets.PostedFile.InputStream, 10001);

                // Store posted file in session variable
                if (csvFields.Count > 0)
                {
                    Session["IACSV"] = csvFields;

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
            // A first visit, or a post back with no file, also clears IACSV.
            Session["IACSV"] = null;
        }
    }
}
