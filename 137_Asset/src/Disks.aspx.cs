using LS;
using LS.Models.Azure;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


public partial class Asset_AzureSummary_Disks : PageBase
{

}
