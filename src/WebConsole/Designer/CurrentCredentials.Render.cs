// Scanning/Credentials/CurrentCredentials.aspx: the render method its generated class (064 ASP/CurrentCredentials.aspx.cs) hands to
// SetRenderMethodDelegate is lost from the first commit; written from what the credentials page's script reads of it: table
// #CredentialsTable with a hidden tr.dummy to clone, one row per credential (id = CredID, data-credtype) whose cells are the
// type icon, type, name, login, whether a mapping uses it (online.png), the edit link (.editcred) and the delete link
// (a.table-action-deletelink), and #countcredentials holding the number of credentials.
using System.Data;
using System.Web;
using System.Web.UI;

public partial class Scanning_Credentials_CurrentCredentials
{
    protected void RenderCredentialTypes(HtmlTextWriter writer, Control container)
    {
        string prefix = LS.General.PathPrefix();
        string actions = prefix + "Scanning/Credentials/credentialsactions.aspx?action=";
        if (hasherror)
            writer.Write("<p class=\"rred\">Some credentials were encrypted with another key than this installation's. Enter their secrets again.</p>");
        writer.Write("<span id=\"countcredentials\" style=\"display: none;\">" + amount + "</span>");
        writer.Write("<table id=\"CredentialsTable\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\"><thead><tr><th width=\"16\"></th>" +
                     "<th class=\"credentialssortrow\" rel=\"1\">Type</th><th class=\"credentialssortrow\" rel=\"2\">Name</th><th class=\"credentialssortrow\" rel=\"3\">Login</th>" +
                     "<th>In use</th><th width=\"16\"></th><th width=\"16\"></th></tr></thead><tbody>");
        writer.Write("<tr class=\"dummy\" style=\"display: none;\"><td><img src=\"\" width=\"16\" height=\"16\" alt=\"\"/></td><td></td><td></td><td></td><td></td><td></td><td></td></tr>");
        foreach (DataRow r in credentials.Rows)
        {
            var type = (LS.Enums.CredentialType)System.Convert.ToInt32(r["Credtype"]);
            writer.Write("<tr id=\"" + r["CredID"] + "\" data-credtype=\"" + (int)type + "\">");
            writer.Write("<td><img src=\"" + prefix + "images/" + HttpUtility.HtmlAttributeEncode(LS.Enums.CredentialTypeMethods.GetIcon(type)) + "\" width=\"16\" height=\"16\" alt=\"\"/></td>");
            writer.Write("<td>" + HttpUtility.HtmlEncode(r["Type"]) + "</td><td>" + HttpUtility.HtmlEncode(r["Credname"]) + "</td>");
            writer.Write("<td>" + CheckLoginAssigned((string)r["Username"]) + "</td>");
            writer.Write("<td>" + (System.Convert.ToInt32(r["InUse"]) == 1 ? "<img style=\"margin: 0 auto;\" src=\"" + prefix + "images/online.png\" alt=\"in use\"/>" : "") + "</td>");
            writer.Write("<td><a href=\"" + actions + "editcred\" class=\"editcred\" title=\"Edit credential " + HttpUtility.HtmlAttributeEncode(r["Credname"].ToString()) + "\"><img src=\"" + prefix + "images/edit.png\" width=\"16\" height=\"16\" alt=\"\"/></a></td>");
            writer.Write("<td><a href=\"" + actions + "delcred\" class=\"table-action-deletelink\"><img src=\"" + prefix + "images/delete16.png\" width=\"16\" height=\"16\" alt=\"\"/></a></td>");
            writer.Write("</tr>");
        }
        writer.Write("</tbody></table>");
    }
}
