using System;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.UI;
using LS;

public partial class InvalidCertificate : NoViewStatePage
{
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

	protected void Page_Load(object sender, EventArgs e)
	{
		//Abandon any session, because it will not be available on this page anyway
		Session.Abandon();
	}
}
