/*
 * Sets the response to expire after 10080 minutes on every load; Response.Expires counts minutes.
 */
using System;
using System.Web;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using LS;

public partial class Thumbnail : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = 10080; // 7 days
    }
}
