public partial class ViewPage : System.Web.UI.Page
{
}
