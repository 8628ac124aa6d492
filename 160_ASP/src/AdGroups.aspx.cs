public partial class Asset_Summary_AdGroups : System.Web.UI.Page
{
}
