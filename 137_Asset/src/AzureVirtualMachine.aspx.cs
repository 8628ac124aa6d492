using System.Web.UI;
using System.Web.UI.WebControls;
using LS;

public partial class Asset_SummarySections_AzureVirtualMachine : PageBase
{
}
