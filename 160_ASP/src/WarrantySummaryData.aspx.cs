using System.Web;
using System.Web.UI;


public partial class Asset_Summary_WarrantySummaryData : System.Web.UI.Page
{
}
