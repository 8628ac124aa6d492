using System.Web;
using LS;

public partial class configuration_Api_ApiActions : System.Web.UI.Page
{
}
