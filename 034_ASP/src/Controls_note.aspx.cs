/*
 * Stores one note per widget in an XML state element: a save request replaces State with the
 * decoded text box text and calls SaveState, and any other request calls LoadState and shows the
 * stored note.
 */
using LS;
using LS.Enums;
using System;
using System.Xml.Linq;

public partial class Controls_note : BaseControl
{
    protected System.Web.UI.WebControls.TextBox txtnote;

    protected System.Web.UI.HtmlControls.HtmlForm WidgetForm;

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        if (!User.Current().IsInRole(Permission.LSWebAccess) && !User.Current().IsAgent())
        {
            // Redirect with only a URL ends the response, so a refused user never reaches the
            // state code below.
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + LS.Models.WebUser.GetPermissionDescription(Permission.LSWebAccess) + "%20or%20Agent%20Permissions");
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

    private void ShowWidget()
    {
        // When no state is stored, a default with an empty note is built, so the lookup below
        // finds a note element.
        if (State == null)
        {
            State = new XElement("state", "");
            State.Add(new XElement("note", ""));
        }

        string Note = Server.HtmlDecode(State.Element("note").Value);

        txtnote.Text = Note;
    }
}
