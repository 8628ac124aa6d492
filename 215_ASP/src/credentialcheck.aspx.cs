/*
 * Checks posted Username and Password credentials and writes the result as JSON. With
 * type=firstrun, it works out server, domain and full name through CheckNTUser.Check and returns
 * them in a JsReturnObject. Otherwise, UserValidator.ValidateCredentials decides the result.
 */
using System;
using System.DirectoryServices;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Enums;
using System.Net.NetworkInformation;
using System.Net;
using LS.Models;
using LS.WS;
using LS.WS.Exclude;
using System.DirectoryServices.ActiveDirectory;
using LS.Models.App_Code.Authentication;
using LS.Security;
public partial class CredentialCheck : LS.NoViewStatePage
{
	protected void Page_Load(object sender, EventArgs e) {
		General.CheckWebsiteAccess();
		string piUserName = Request["Username"];
		string piPassword = Request["Password"];
		// A missing type becomes default, which takes the ValidateCredentials path.
		string type = Request["type"] ?? "default";


		String piServer = "";
		String piDomain = "";
		String hostname = System.Web.HttpContext.Current.Request.UserHostAddress;
	

		if (type == "firstrun") {
		  String fulldomain;
		  String[] splstring = piUserName.Split(@"\".ToString().ToCharArray());
		    JsReturnObject jsReturnObject;

			// With a backslash, splstring[1] is passed as the user and splstring[0] as the server
			// argument.
			if (splstring.Length > 1) {
				jsReturnObject = CheckNTUser.Check(splstring[1], piPassword, splstring[0], Request["thisdom"]);
		      fulldomain = splstring[0] + @"\" + splstring[1];
		      piDomain = splstring[1];
			} else if (piUserName.Split("@".ToString().ToCharArray()).Length < 2) { //Accept UPNs
				piServer = ".";
				jsReturnObject = CheckNTUser.Check(splstring[0], piPassword, piServer, Request["thisdom"]);
				int return_value = Int32.Parse(jsReturnObject.Emsg);
				fulldomain = ".\\" + splstring[0];
				piDomain = splstring[0];
				//If it fails, get the Local Device's Host name, check with that
				if (Int32.Parse(jsReturnObject.Emsg) > 2) {
					IPGlobalProperties myIP = IPGlobalProperties.GetIPGlobalProperties();
					if (myIP.DomainName == "") {
						piServer = Dns.GetHostName();
					} else {
						piServer = myIP.DomainName.Split('.')[0];
					}
					jsReturnObject = CheckNTUser.Check(splstring[0], piPassword, piServer, Request["thisdom"]);
					return_value = Int32.Parse(jsReturnObject.Emsg);
					fulldomain = piServer + @"\" + splstring[0];
					piDomain = splstring[0];
				}
			} else {
		        // A name containing @ is not checked; it is returned as fulldomain with one empty
		        // row added first.
		        jsReturnObject = new JsReturnObject();
				jsReturnObject.Emsg = "2";
		        jsReturnObject.AddedRows.Add(new string[] { "" });
				fulldomain = splstring[0];
			}
		    // Every first-run branch ends here. Emsg is set to 2 and three rows are appended in
		    // fixed order: a message, then piServer and piDomain, then fulldomain.
		    jsReturnObject.Emsg = "2";
		    jsReturnObject.AddedRows.Add(new string[] { "1337 : No need to check credentials in first run..." });
		    jsReturnObject.AddedRows.Add(new string[] { piServer, piDomain });
			jsReturnObject.AddedRows.Add(new string[] { fulldomain });
			Response.Write(LS.JSONHelper.ToJSON(jsReturnObject));
		    return;
		}

		string msg = "";
		// msg receives the validator's message, but only isValid is written to the response.
		var isValid =UserValidator.ValidateCredentials(piUserName, piPassword, out msg);
		Response.Write(JSONHelper.ToJSON(isValid));
	}
}
