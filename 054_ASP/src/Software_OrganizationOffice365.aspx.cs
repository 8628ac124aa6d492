/*
 * Loads an Office 365 organization for display: each load builds a controller over a new
 * repository and runs the site access check. When a tenantid request value is present, it replaces
 * the default Organization with that tenant's data.
 */
using ClassDigital.Digistate;
using ClassDigital.Digistate.Models;
using ClassDigital.Digistate.Providers;
using LS;
using LS.Controllers;
using LS.Controllers.Office365;
using LS.DAL;
using LS.Models;
using LS.Models.Office365;
using System;

public partial class Software_OrganizationOffice365 : LS.NoViewStatePage
{
    /// <summary>
    /// Starts as a new empty object, so the page holds a non-null value when no tenantid is given.
    /// </summary>
    public Office365Organization Organization = new Office365Organization();
    protected new System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile)Context.Profile;
	protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
	protected void Page_Load(object sender, EventArgs e)
    {
        Office365OrganizationController office365OrganizationController = new Office365OrganizationController(dal: new Office365Repository());
        General.CheckWebsiteAccess();
        if (!String.IsNullOrEmpty(Request["tenantid"]))
        {
            this.Organization = office365OrganizationController.GetAllOrganizationData(Request["tenantid"]);
        }
    }
}
