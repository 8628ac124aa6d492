/*
 * Builds the markup for two LDAP configuration dialogs, an add/edit form and a delete
 * confirmation, and picks one by the request's "action" value. FrameworkInitialize creates both
 * forms and gives each a render delegate, so their content is written by
 * RenderAddEditLdapConfigFrm or RenderDelLdapConfigFrm only when Render calls RenderControl on
 * that form. Render writes nothing on a postback or for an unknown action. For add/edit it first
 * writes styles and jQuery handlers that find the generated inputs by id. Both forms read the
 * shared Configuration object and the "Servername" request value, and send them back in hidden
 * fields.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Scanning_ScanningMethods_LdapConfigurationsActions
{
    protected HtmlForm addEditLdapConfigFrm;
    protected HtmlForm delLdapConfigFrm;

    /// <summary>
    /// Runs before the page builds its controls, so both forms exist as page children from the
    /// start. Each form's render delegate supplies its inner content, while the HtmlForm still
    /// writes the surrounding form element.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // With view state off, ASP.NET does not carry field values between requests; the submitted
        // values come only from the inputs and hidden fields that the delegates write.
        EnableViewState = false;

        addEditLdapConfigFrm = new HtmlForm();
        addEditLdapConfigFrm.ID = "addEditLdapConfigFrm";
        addEditLdapConfigFrm.SetRenderMethodDelegate(RenderAddEditLdapConfigFrm);
        Controls.Add(addEditLdapConfigFrm);

        delLdapConfigFrm = new HtmlForm();
        delLdapConfigFrm.ID = "delLdapConfigFrm";
        delLdapConfigFrm.SetRenderMethodDelegate(RenderDelLdapConfigFrm);
        Controls.Add(delLdapConfigFrm);
    }

    /// <summary>
    /// These three headers stop browsers and proxies from caching the dialog, and Expires = -1
    /// marks it as already expired. Each time a dialog opens it therefore shows the current
    /// configuration.
    /// </summary>
    protected void Page_PreRender(object sender, EventArgs e)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // On a postback this method returns before writing anything, so markup is produced only
        // for a first request.
        if (IsPostBack) return;

        // Add and edit share one form; RenderAddEditLdapConfigFrm tells them apart by reading the
        // same "action" value again.
        switch (Request["action"])
        {
            case "addLdapConfig":
            case "editLdapConfig":
                // Each handler is removed with off before on binds it to document, so loading the
                // dialog again does not stack duplicate handlers. The port checkboxes enable or
                // disable their number input and fill in 389 or 636 when it is empty. In the
                // server list, "All" (#isGlobal) becomes checked only when no other checkbox is
                // left unchecked. Toggling "All" checks or clears every server box and sets or
                // removes the highlight on its row (parent().parent()).
                writer.Write(
                    "<style type=\"text/css\">" +
                    "    #addEditLdapConfigFrm td {" +
                    "        vertical-align: top;" +
                    "    }" +

                    "    #addEditLdapConfigFrm label {" +
                    "        white-space: nowrap;" +
                    "    }" +

                    "    #addEditLdapConfigFrm input[type=\"text\"], #addEditLdapConfigFrm textarea {" +
                    "        width: 250px;" +
                    "    }" +

                    "    #addEditLdapConfigFrm textarea {" +
                    "        height: 100px;" +
                    "    }" +

                    "    #addEditLdapConfigFrm input[type=\"number\"] {" +
                    "        width: 75px;" +
                    "    }" +
                    "</style>" +

                    "<script type=\"text/javascript\">" +
                    "    $(document).off('change', '#ldapConfigLdapEnabled');" +
                    "    $(document).on('change', '#ldapConfigLdapEnabled', function () {" +
                    "        if ($(this).prop('checked')) {" +
                    "            $('#ldapConfigLdapPort').removeAttr('disabled');" +
                    "            if ($('#ldapConfigLdapPort').val() === '') {" +
                    "                $('#ldapConfigLdapPort').val('" + 389 + "');" +
                    "            }" +
                    "        }" +
                    "        else {" +
                    "            $('#ldapConfigLdapPort').attr('disabled', 'disabled');" +
                    "        }" +
                    "    });" +

                    "    $(document).off('change', '#ldapConfigLdapsEnabled');" +
                    "    $(document).on('change', '#ldapConfigLdapsEnabled', function () {" +
                    "        if ($(this).prop('checked')) {" +
                    "            $('#ldapConfigLdapsPort').removeAttr('disabled');" +
                    "            if ($('#ldapConfigLdapsPort').val() === '') {" +
                    "                $('#ldapConfigLdapsPort').val('" + 636 + "');" +
                    "            }" +
                    "        }" +
                    "        else {" +
                    "            $('#ldapConfigLdapsPort').attr('disabled', 'disabled');" +
                    "        }" +
                    "    });" +

                    "    $(document).off('change', '#chooseLdapScanningServers input:not(\"#isGlobal\")');" +
                    "    $(document).on('change', '#chooseLdapScanningServers input:not(\"#isGlobal\")', function () {" +
                    "        if ($(this).prop('checked')) $(this).parent().parent().css(\"background\", \"var(--surface-highlight)\");" +
                    "        else $(this).parent().parent().css(\"background\", \"none\");" +
                    "        " +
                    "        if ($('#chooseLdapScanningServers input:not(\"#isGlobal\"):not(:checked)').length === 0) $('#chooseLdapScanningServers #isGlobal').prop('checked', true);" +
                    "        else $('#chooseLdapScanningServers #isGlobal').prop('checked', false);" +
                    "    });" +

                    "    $(document).off('change', '#chooseLdapScanningServers #isGlobal');" +
                    "    $(document).on('change', '#chooseLdapScanningServers #isGlobal', function () {" +
                    "        if ($(this).prop('checked')) $('#chooseLdapScanningServers input:not(\"#isGlobal\")').prop('checked', true).parent().parent().css(\"background\", \"var(--surface-highlight)\");" +
                    "        else $('#chooseLdapScanningServers input:not(\"#isGlobal\")').prop('checked', false).parent().parent().css(\"background\", \"none\");" +
                    "    });" +
                    "</script>"
                    );

                // The style and script are written before the form element, so they sit outside
                // the form.
                addEditLdapConfigFrm.RenderControl(writer);
                break;

            case "delLdapConfig":
                // Once the document is ready, the text of "#dialogCancel span" changes to "No",
                // turning the dialog into a yes/no question.
                writer.Write(
                    "<script type=\"text/javascript\">" +
                    "    $(document).ready(function () {" +
                    "        $('#dialogCancel span').text('No');" +
                    "    });" +
                    "</script>"
                    );
                delLdapConfigFrm.RenderControl(writer);
                break;
        }
    }

    /// <summary>
    /// An edit of a configuration with empty or null DNS and NetBIOS names counts as the "All
    /// domains" configuration. In that case the names and description appear as plain text, and no
    /// server choice is written. An add never counts as all-domains, even when both names are
    /// empty. Server checkboxes appear only when AsServerNames has more than one entry. With one
    /// entry or none, a single hidden field for the requested server is written instead.
    /// </summary>
    private void RenderAddEditLdapConfigFrm(HtmlTextWriter writer, Control container)
    {
        bool allDomains = Request["action"] == "editLdapConfig"
            && string.IsNullOrEmpty(Configuration.Dns)
            && string.IsNullOrEmpty(Configuration.Netbios);
        bool chooseServers = !allDomains && AsServerNames.Count() > 1;

        writer.Write("<table cellpadding=\"3\" cellspacing=\"1\" style=\"margin-top: 10px; margin-left: 10px; float: left; margin-right: 15px; padding-right: 10px; ");
        // The dividing border is drawn only when the server table floats beside this one.
        if (chooseServers) writer.Write("border-right: solid 1px #dddddd;");
        writer.Write("\">");

        writer.Write("<tr><td><label for=\"ldapConfigDns\">Domain DNS name:</label></td><td>");
        // Values are HTML-encoded because they go into attribute values and element text; a null
        // name gives an empty value.
        if (allDomains) writer.Write("All domains");
        else writer.Write("<input type=\"text\" id=\"ldapConfigDns\" name=\"ldapConfigDns\" class=\"stylish required nospecialsigns\" maxlength=\"150\" value=\"" + HttpUtility.HtmlEncode(Configuration.Dns) + "\"/>");
        writer.Write("</td></tr>");

        writer.Write("<tr><td><label for=\"ldapConfigNetbios\">Domain NetBIOS name:</label></td><td>");
        if (allDomains) writer.Write("All domains");
        else writer.Write("<input type=\"text\" id=\"ldapConfigNetbios\" name=\"ldapConfigNetbios\" class=\"stylish required netbios nospecialsigns\" maxlength=\"15\" value=\"" + HttpUtility.HtmlEncode(Configuration.Netbios) + "\"/>");
        writer.Write("</td></tr>");

        writer.Write("<tr><td><label for=\"ldapConfigDescription\">Description:</label></td><td>");
        // In the all-domains case the description is shown encoded but cannot be edited, and no
        // ldapConfigDescription field is posted.
        if (allDomains) writer.Write(HttpUtility.HtmlEncode(Configuration.Description));
        else writer.Write("<textarea type=\"text\" id=\"ldapConfigDescription\" name=\"ldapConfigDescription\" class=\"stylish nospecialsigns\" maxlength=\"4000\">" + HttpUtility.HtmlEncode(Configuration.Description) + "</textarea>");
        writer.Write("</td></tr>");

        // The names "Ldap" and "Ldaps" produce the ids ldapConfigLdapEnabled, ldapConfigLdapPort,
        // ldapConfigLdapsEnabled and ldapConfigLdapsPort, which the script in Render targets.
        // Renaming them breaks the enable/disable toggling. The defaults 389 and 636 match the
        // ones the script fills in.
        RenderPortRow(writer, "Ldap", "LDAP", Configuration.LdapPort, 389);
        RenderPortRow(writer, "Ldaps", "LDAPS", Configuration.LdapsPort, 636);

        writer.Write("</table>");

        if (!allDomains)
        {
            if (chooseServers)
            {
                writer.Write(
                    "<table style=\"float: left; margin-top: 10px; margin-right: 15px; border-collapse: collapse;\" id=\"chooseLdapScanningServers\">" +
                    "<tr>" +
                    "<td style=\"vertical-align: top;\"><label>Scan servers</label></td>" +
                    "<td style=\"vertical-align: top;\">" +
                    "<table>" +
                    "<tr>" +
                    "<td style=\"vertical-align: top;\"><input type=\"checkbox\" name=\"isGlobal\" id=\"isGlobal\" style=\"margin-top: 2px;\"></td>" +
                    "<td style=\"vertical-align: top;\"><label for=\"isGlobal\">All</label></td>" +
                    "</tr>" +
                    "</table>" +
                    "<div style=\"max-height: 220px; overflow-y: auto; overflow-x: hidden; width: 210px; border:1px solid #DFDFDF;\">" +
                    "<table style=\"margin-left: 10px; border-collapse: collapse;\">");

                // A server is checked and highlighted when it matches the requested Servername or
                // appears in Configuration.ServerNames, ignoring case. The field name is "server"
                // followed by the encoded name, so a server "SRV01" posts as "serverSRV01" with
                // the value "on" when checked.
                foreach (string serverName in AsServerNames)
                {
                    // When Request["Servername"] is null, string.Equals returns false, so only
                    // Configuration.ServerNames decides.
                    bool selected = serverName.Equals(Request["Servername"], StringComparison.InvariantCultureIgnoreCase)
                        || Configuration.ServerNames.Any(x => x.Equals(serverName, StringComparison.InvariantCultureIgnoreCase));
                    string encodedName = HttpUtility.HtmlEncode(serverName);

                    writer.Write("<tr ");
                    if (selected) writer.Write("style=\"background: var(--surface-highlight);\"");
                    writer.Write(">");
                    writer.Write("<td style=\"vertical-align: top;\"><input type=\"checkbox\" name=\"server" + encodedName + "\" id=\"server" + encodedName + "\" style=\"margin-top: 2px;\" ");
                    if (selected) writer.Write("checked=\"checked\"");
                    writer.Write("/></td>");
                    writer.Write("<td style=\"vertical-align: top;\"><label for=\"server" + encodedName + "\">" + encodedName + "</label></td>");
                    writer.Write("</tr>");
                }

                writer.Write("</table></div></td></tr></table>");
            }
            else
            {
                // The hidden value "on" matches what a checked checkbox without a value attribute
                // posts. The submitted data therefore has the same shape whether or not a server
                // list was shown.
                string encodedServer = HttpUtility.HtmlEncode(Request["Servername"]);
                writer.Write("<input type=\"hidden\" value=\"on\" name=\"server" + encodedServer + "\" id=\"server" + encodedServer + "\"/>");
            }
        }

        // Both hidden fields are written in every case, including all-domains, so each submit
        // carries the configuration id and the requested server name.
        writer.Write("<input type=\"hidden\" value=\"" + HttpUtility.HtmlEncode(Configuration.LdapId) + "\" name=\"editldapid\" id=\"editldapid\"/>");
        writer.Write("<input type=\"hidden\" value=\"" + HttpUtility.HtmlEncode(Request["Servername"]) + "\" name=\"addeditservername\" id=\"addeditservername\"/>");
    }

    /// <summary>
    /// A null port means the protocol is off: the checkbox is unchecked and the number input is
    /// disabled, prefilled with the default. Browsers do not submit disabled inputs, so no port
    /// value is posted. For example, a null LdapsPort gives an unchecked ldapConfigLdapsEnabled and
    /// a disabled ldapConfigLdapsPort showing 636.
    /// </summary>
    private static void RenderPortRow(HtmlTextWriter writer, string name, string label, object port, int defaultPort)
    {
        writer.Write("<tr><td><input type=\"checkbox\" id=\"ldapConfig" + name + "Enabled\" name=\"ldapConfig" + name + "Enabled\" ");
        if (port != null) writer.Write("checked=\"checked\"");
        writer.Write("/> <label for=\"ldapConfig" + name + "Enabled\">Use " + label + " over port:</label></td>");
        writer.Write("<td><input type=\"number\" id=\"ldapConfig" + name + "Port\" name=\"ldapConfig" + name + "Port\" class=\"stylish required\" maxlength=\"9\" ");
        if (port != null) writer.Write("value=\"" + HttpUtility.HtmlEncode(port) + "\"");
        else writer.Write("value=\"" + HttpUtility.HtmlEncode(defaultPort) + "\" disabled=\"disabled\"");
        writer.Write(" /></td></tr>");
    }

    /// <summary>
    /// The confirmation names the domain by its NetBIOS name. The hidden delldapid and
    /// delservername fields carry the configuration id and the server back with the submit.
    /// </summary>
    private void RenderDelLdapConfigFrm(HtmlTextWriter writer, Control container)
    {
        writer.Write("<p>Are you sure you want to delete the LDAP(S) configuration of domain " + HttpUtility.HtmlEncode(Configuration.Netbios) + "?</p>");
        writer.Write("<p>If you delete this configuration and the domain is still submitted for scanning, <br />the All Domains configuration will be used for the domain connections instead.</p>");
        writer.Write("<input type=\"hidden\" value=\"" + HttpUtility.HtmlEncode(Configuration.LdapId) + "\" name=\"delldapid\" id=\"delldapid\"/>");
        writer.Write("<input type=\"hidden\" value=\"" + HttpUtility.HtmlEncode(Request["Servername"]) + "\" name=\"delservername\" id=\"delservername\"/>");
    }
}
