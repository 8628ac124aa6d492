/*
 * Declares a page that holds a FeatureToggle instance as a field and turns off view state during
 * initialization. Its Page_Load is empty, so the page does no work of its own when it loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using System.Web.Services;
using System.Security.Principal;
using System.Security.AccessControl;
using Miletra;
using MstcSettings;
using LS.Enums;
using LS.Mail;
using KrakenAPI;

public partial class licenseActions : System.Web.UI.Page
{
  FeatureToggle _ft = new FeatureToggle();

  protected override void FrameworkInitialize()
  {
    base.FrameworkInitialize();
    EnableViewState = false;
  }

  protected void Page_Load(object sender, EventArgs e)
  {

  }
}
