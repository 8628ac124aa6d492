using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Miletra;
using LS;

public partial class configuration_Dashboard_Dashboardactions : config_inner
{

}
