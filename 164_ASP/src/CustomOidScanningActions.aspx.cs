/*
 * Builds the page's view model on every request by passing the postback flag to a new
 * CustomOidScanningActions loader, then stores the result in a public field.
 */
using System;
using LS;
using LS.Controllers;
using LS.Factories;
using LS.CF;
using LS.Models.Enums;
using LS.Models.ViewModels;
using LS.Models.ViewModels.Oid;
using Newtonsoft.Json;
using LS.Targeting;
using LS.Models.ViewModels.Action;
using StandaloneLSApp.OldCSharpCode;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS.Models.ViewModels.UI.SearchCriteria;

public partial class configuration_CustomOidScanning_CustomOidScanningActions : NoViewStatePage
{
    public CustomOidScanningActionsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A new loader is created on each request, and its result replaces any model from an
        // earlier request.
        ViewModel = new CustomOidScanningActions().Load(IsPostBack);
    }
}
