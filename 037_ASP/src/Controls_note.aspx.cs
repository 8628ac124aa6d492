/*
 * Note widget: after the website access check, users who lack InventoryReports and are not agents
 * are redirected. A save request stores the HTML-decoded textbox text as the note element of a new
 * state; any other request loads the saved state and shows its note.
 */
using System;
using System.Web;
using System.Xml.Linq;
using LS.Models;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;
using LS.Functions;

public partial class Controls_note : BaseControl
{
	protected void Page_Load(object sender, EventArgs e)
    {
		General.CheckWebsiteAccess();

        if (!User.Current().IsInRole(Enums.Permission.InventoryReports) && !User.Current().IsAgent())
        {
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Enums.Permission.InventoryReports) + "%20or%20Agent%20Permissions");
        }

		WidgetForm.Action = FormAction;

		if (IsSaveState())
		{
			State = new XElement("state", "");

			State.Add(new XElement("note", Server.HtmlDecode(txtnote.Text)));

			SaveState();
		}
		else
		{
			LoadState();

			ShowWidget();
		}
	}
	
	void ShowWidget()
	{
		// With no saved state an empty note is used, so the textbox shows an empty string.
		if(State == null)
		{
			State = new XElement("state", "");
			State.Add(new XElement("note", ""));
		}
		
		string val = Server.HtmlDecode(State.Element("note").Value);

		txtnote.Text = val;
	}
}
