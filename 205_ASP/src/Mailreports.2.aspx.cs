using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Configuration_Emailalerts_Mailreports : LsPage
{
}
