using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;

public partial class Maps : System.Web.UI.Page
{
    /// <summary>
    /// AutoEventWireup binds this by name, turning view state off before controls load.
    /// </summary>
    new protected void Page_Init(object sender, EventArgs e)
    {
        //we don't need the viewstate here
        this.EnableViewState = false;
    }

}
