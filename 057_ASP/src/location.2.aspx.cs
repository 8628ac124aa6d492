public partial class location : System.Web.UI.Page
{
}
