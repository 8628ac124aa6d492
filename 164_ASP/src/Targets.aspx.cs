/*
 * On each page load, gets the OID targets view model from the static OidTargets.Load and keeps it
 * in a public field.
 */
using System;
using LS;
using LS.CF;
using LS.Factories;
using LS.Models.Enums;
using LS.Models.ViewModels;
using LS.Models.ViewModels.Action;
using LS.Models.ViewModels.Oid;
using StandaloneLSApp.OldCSharpCode;
using Newtonsoft.Json;
using OfficeOpenXml;
using System.Web.UI;
using System.Web;
using LS.Models.ViewModels.UI.SearchCriteria;

public partial class configuration_CustomOidScanning_Targets : NoViewStatePage
{
    #region Variables
    public OidTargetsViewModel ViewModel;
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // No postback flag is passed, so first requests and postbacks make the same call.
        ViewModel = OidTargets.Load();
    }

}
