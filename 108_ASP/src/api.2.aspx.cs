/*
 * Ends the response with status 400 unless PWConfig reports the server as special; on a special
 * server Page_Load returns without doing anything further.
 */
using System;
using System.Web;
using System.Web.Security;
using LS;
using System.Web.Mail;
using System.Runtime.Remoting;
using System.Net.Mail;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web.Util;
using System.Diagnostics.Eventing.Reader;

public partial class api : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (PWConfig.IsServerSpecial() == false)
        {
            Response.StatusCode = 400;
            Response.End();
            return;
        }
    }
}
