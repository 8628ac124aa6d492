/*
 * Builds the main master page's view model from MainMasterController when the page initialises. If
 * the model carries an error result, that result is executed. The default report and asset search
 * columns are then replaced by classic-layout settings when those are present.
 */
using LS;
using LS.Controllers;
using LS.Models;
using LS.Models.Attributes;
using System;
using System.Linq;
using System.Web;

public partial class MainMaster : System.Web.UI.MasterPage
{
    [NoCache]
    public MainMasterModel ViewModel { get; protected set; }

    protected void Page_Init(object sender, EventArgs e)
    {
        // Stores in the backing field, falling back to a new MainMasterController when Controller
        // is null.
        _Controller = Controller ?? new MainMasterController();
        ViewModel = _Controller.Index();
        if (ViewModel.ErrorResult != null)
        {
            ViewModel.ErrorResult.ExecuteResult(HttpContext.Current);
        }

        var settings = ClassicLayoutController.GetClassicSettings();
        // Each column setting overrides the model's default only when the settings exist and the
        // value is non-empty.
        if (settings != null && !string.IsNullOrEmpty(settings.ReportNameSearchColumns))
        {
            ViewModel.DefaultReportsSearchColumns = settings.ReportNameSearchColumns;
        }
        if (settings != null && !string.IsNullOrEmpty(settings.AssetNameSearchColumns))
        {
            ViewModel.DefaultAssetsSearchColumns = settings.AssetNameSearchColumns;
        }
    }
}
