/*
 * Declares a partial ASP.NET page class exposing three public status fields.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class scanstatus : System.Web.UI.Page
{
    public bool Inprogress;
    public int Placeinqueue;
    public bool Serverdown;
}
