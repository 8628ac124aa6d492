/*
 * Checks the current user's asset page configuration permission, then has CF.AssetPages.Load fill
 * the icon list and six data tables, which the page exposes as public fields.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using LS;

public partial class Configuration_AssetPages_Default : LS.NoViewStatePage
{    
    public FileInfo[] Iconlist;
    public DataTable TsysCustomNames;
    public DataTable Tsysactions;
    public DataTable Tsysassetlinks;
    public DataTable Tsysconfig;
    public DataTable DsStates;
    public DataTable CustomFieldTypes;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.ConfigurationAssetpages);

        CF.AssetPages.Load(out Tsysactions, out TsysCustomNames, out Tsysassetlinks, out Iconlist, out Tsysconfig,
            out DsStates, out CustomFieldTypes);
    }

    //Function used to generate <checked='checked'> for adjustment checkboxes
    public string ConvertChecked(string s)
    {
        bool b = false;
        // TryParse leaves b false for null, empty or non-boolean text, so those cases render
        // unchecked; for example, "True" or "true" gives checked='checked'.
        bool.TryParse(s, out b);
        if (b)
            return "checked='checked'";
        else
            return "";
    }
}
