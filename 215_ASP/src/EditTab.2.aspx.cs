using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using System.Data.SqlClient;
using Newtonsoft.Json;
using System.Web.Script.Serialization;

public partial class EditTab
{
    
}
