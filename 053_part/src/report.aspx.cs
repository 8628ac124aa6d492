/*
 * Initialises the report page by building its view model from a new ScanningReportController,
 * passing the current request, and executing any error result the model returns.
 */
using LS;
using LS.Controllers;
using LS.Controllers.AssetRadar;
using LS.CustomControls;
using LS.Enums;
using LS.Models;
using LS.Models.Attributes;
using System;
using System.Linq;
using System.Web;

public partial class reporttest : PageBase
{
    [NoCache]
    public ReportTestModel ViewModel { get; protected set; }

    protected new ScanningController.ScanningReportController Controller { get; private set; }

    protected void Page_Init(object sender, EventArgs e)
    {
        // A new controller is created on every init, replacing the base class's Controller through
        // new.
        Controller = new ScanningController.ScanningReportController();
        ViewModel = Controller.Index(Request);
        if (ViewModel.ErrorResult != null)
        {
            ViewModel.ErrorResult.ExecuteResult(HttpContext.Current);
        }
    }
}
