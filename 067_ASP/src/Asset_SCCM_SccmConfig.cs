/*
 * Page_Load allows only application administrators, then loads the cached licence. It turns the
 * assetid, cfgname, subdet and sccmsiteid query values into the fields the page markup renders:
 * the last-scan row path, the section page path, the icon and the heading.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using Controllers = LS.Controllers;

public partial class Asset_SCCM_SccmConfig : LS.NoViewStatePage
{
	public LS.License Licence;

	public String lastScanRowPath;
	public String sectionPath;
	public String sectionName;
	public String imagePath;
	public int sccmsiteid;
	public Boolean showAll;

    protected void Page_Load(object sender, EventArgs e)
    {

        // The role check comes before any request values are read.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ApplicationAdmin);

        Licence = (LS.License)Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.LicenseKey);

        lastScanRowPath = General.PathPrefix() + "Asset/Helpers/LastScanRow.aspx?assetid=" + HttpUtility.UrlEncode(Request["assetid"]) + "&cfgname=" + HttpUtility.UrlEncode(Request["cfgname"]);

        sectionName = Request["subdet"];

        //SCCM sites have a secondary key linking them with assets so an additional URL parameter is required vs. other SCCM tables
        if (IsSectionFileName(sectionName))
        {
            // A present but non-integer sccmsiteid leaves sectionPath unset; TryParse also leaves
            // sccmsiteid at 0.
            if (Request["sccmsiteid"] != null)
            {
                if (Int32.TryParse(Request["sccmsiteid"], out sccmsiteid))
                {
                    sectionPath = General.PathPrefix() + "Asset/SCCM/SummarySections/" + sectionName + ".aspx?assetid=" + HttpUtility.UrlEncode(Request["assetid"]) + "&sccmsiteid=" + sccmsiteid.ToString();
                }
            }
            else
            {
                sectionPath = General.PathPrefix() + "Asset/SCCM/SummarySections/" + sectionName + ".aspx?assetid=" + HttpUtility.UrlEncode(Request["assetid"]);
            }
        }

        // Only these five section names, compared in lower case, get the SCCM icon; any other name
        // leaves imagePath null.
        switch (Strings.LCase(sectionName))
        {
            case "generalsccminfo":
            case "sccmsites":
            case "sccmsoftware":
            case "sccmnetworkadapterinfo":
            case "sccmsitedetails":
                {
                    imagePath = General.GetImagePath("sccm48.png");
                    break;
                }
        }

        // If the split and case steps yield "Sccm sites", the replacements below give "SCCM
        // sites".
        sectionName = Strings.UCaseFirst(Strings.LCase(Strings.CamelCaseSplit(sectionName)));
        sectionName = sectionName.Replace("sccm", "SCCM");
        sectionName = sectionName.Replace("Sccm", "SCCM");
    }

    private static bool IsSectionFileName(String name)
    {
        // Rejects empty names, names with any invalid file-name character such as path separators,
        // and "." or "..". An accepted name can only be a single file name within SummarySections.
        return !String.IsNullOrEmpty(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && name != "." && name != "..";
    }
}
