/*
 * Answers a credential check with a JSON object written straight to the response. For type
 * "firstrun" it works out which domain and account name the entered user name belongs to, and it
 * always reports code "2" with those parts. Any other type goes through
 * LS.UserValidator.ValidateCredentials and returns that result.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using LS.WS;
using LS.WS.AccessManagement;
using LS.WS.Exclude;
using Miletra.NetworkManager;

public partial class CredentialCheck : NoViewStatePage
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
		General.CheckWebsiteAccess();
	
		var username = Request["Username"];
		var password = Request["Password"];
		var type = Request["type"];
		if (type == null) type = "default"; //in case no type specified

		var domain = "";
		var sam = "";
		var fqdnUsername = System.Web.HttpContext.Current.Request.UserHostAddress;

		if (type == "firstrun")
		{
			var splittedUsername = username.Split('\\');
			JsReturnObject returned;
			// A backslash means the name was given as domain\account: "CORP\jdoe" checks account
			// jdoe in domain CORP, and fqdnUsername becomes "CORP\jdoe".
			if (splittedUsername.Length > 1)
			{
				returned = CheckNTUser.Check(splittedUsername[1], password, splittedUsername[0], Request["thisdom"]);
				fqdnUsername = splittedUsername[0] + "\\" + splittedUsername[1];
				sam = splittedUsername[1];
			}
			else
			{
				if (username.Split('@').Length < 2)  // local account
				{
					domain = ".";
					returned = CheckNTUser.Check(splittedUsername[0], password, domain, Request["thisdom"]);
					var emsgint = int.Parse(returned.Emsg);
					fqdnUsername = ".\\" + splittedUsername[0];
					sam = splittedUsername[0];
					// A code above 2 from the local check leads to a second try against the
					// machine's own domain. For example, "corp.example.org" gives "corp", and a
					// machine in no domain uses its host name.
					if (emsgint > 2)
					{
						// Fall back authentication
						var prop = IPGlobalProperties.GetIPGlobalProperties();
						domain = prop.DomainName == ""
							? Dns.GetHostName()
							: prop.DomainName.Split('.')[0];
						returned = CheckNTUser.Check(splittedUsername[0], password, domain, Request["thisdom"]);
						emsgint = int.Parse(returned.Emsg);
						fqdnUsername = domain + "\\" + splittedUsername[0];
						sam = splittedUsername[0];
					}
				}
				else
				{
					//EntraID check
					returned = new JsReturnObject();
					returned.Emsg = "2";
					returned.AddedRows.Add(new[] { "" });
					fqdnUsername = splittedUsername[0];
				}
			}

			// Overwrites whatever code the checks returned, so the first run never reports failure
			// here. The message row, then [domain, sam], then [fqdnUsername] are appended after
			// any rows the check already added.
			returned.Emsg = "2";
			returned.AddedRows.Add(new[] { "1337 : No need to check credentials in first run..." });
			returned.AddedRows.Add(new[] { domain, sam });
			returned.AddedRows.Add(new[] { fqdnUsername });
			Response.Write(JSONHelper.ToJSON(returned));
			return;
		}

		var passwordHash = "";
		// The hash filled in by reference is not used here; only the validation result is
		// serialized.
		var result = LS.UserValidator.ValidateCredentials(username, password, ref passwordHash);
		
		Response.Write(JSONHelper.ToJSON(result));
	}
}
