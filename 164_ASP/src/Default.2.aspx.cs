/*
 * Code-behind for an ASP.NET Web Forms page whose load handler does nothing.
 */
using System;


public partial class Scanning_CustomOidScanning_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
            
    }    
}
