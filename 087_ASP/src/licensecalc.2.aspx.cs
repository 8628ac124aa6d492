/*
 * Partial web page class exposing one public DataSet field.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class licensecalc : System.Web.UI.Page
{
    /// <summary>
    /// Initialized inline, so each page instance starts with an empty DataSet.
    /// </summary>
    public DataSet dscomputers = new DataSet();
}
