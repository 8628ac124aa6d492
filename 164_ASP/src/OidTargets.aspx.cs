/*
 * Page with no logic beyond holding one public view model field.
 */
using LS;
using LS.Models.Oid;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class configuration_CustomOidScanning_Targets : Page
{
    /// <summary>
    /// Initialized when each page instance is constructed.
    /// </summary>
    public ConfigureOidsViewModel ViewModel = new ConfigureOidsViewModel();
}
