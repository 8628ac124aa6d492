/*
 * On load, this page asks LS.General.downLoadFile to serve the PNG in the icon folder named by the
 * "name" query value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using LO = Logger;
using LD = LansDBAO;

public partial class Configuration_GetIcons : LS.MiletraWebPage {
    override protected void OnLoad(EventArgs e)
    {
        // For example, name=save gives iconFiles() + "save.png"; a missing name concatenates as
        // empty, giving iconFiles() + ".png".
        LS.General.downLoadFile(Context, LS.General.iconFiles() + Request.QueryString["name"] + ".png", true);
    } // method
} // class
