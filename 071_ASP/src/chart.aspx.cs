public partial class Controls_chart : System.Web.UI.Page
{
}
