/*
 * Page whose load handler replaces its public view model with the result of
 * LS.WS.Integrations.Load.
 */
using LS.Models;
using LS.Models.InfoBlocks;
using LS.Models.ViewModels;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Integrations : LS.NoViewStatePage
{
    /// <summary>
    /// Holds an empty instance, not null, until Page_Load replaces it.
    /// </summary>
    public IntegrationsViewModel ViewModel = new IntegrationsViewModel();

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = LS.WS.Integrations.Load();
    }
}
