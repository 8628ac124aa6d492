/*
 * Renders the general tab of a user's Microsoft 365 data as hand-built HTML, bypassing control
 * markup by overriding Render. Render writes the header, then checks the cached license: without
 * feature access it embeds a feature-error page, otherwise it writes sections in a fixed order
 * (user, organization and domain, mailboxes, groups, licenses, assigned plans). Each section reads
 * the shared Office365UserData, and most are skipped when their data is empty. Single objects are
 * shown through reflection as a label/value grid split into columns of ten rows, while collections
 * go into striped list tables built from shared row and cell helpers.
 */
using LS;
using LS.Controllers;
using LS.Enums;
using LS.Models.Office365;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;

public partial class User_Tabs_Office365_General
{
    /// <summary>
    /// Product label shown in the header and in the missing-data message; it is HTML-encoded at
    /// each use.
    /// </summary>
    private const string ProductName = "Microsoft 365";
    /// <summary>
    /// Feature number passed to FeatureError.aspx when the license lacks feature access.
    /// </summary>
    private const int Office365Feature = 18;
    /// <summary>
    /// Maximum label/value rows per column in WritePropertyGrid before a new column starts.
    /// </summary>
    private const int RowsPerColumn = 10;

    /// <summary>
    /// Opening tag for each column's inner table in WritePropertyGrid, written once at the start
    /// and again at every column break.
    /// </summary>
    private const string InnerTableOpen = "<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >";
    private const string NoWrap = "white-space: nowrap;";

    /// <summary>
    /// Property names of the user object that never appear in the grid, either because another
    /// section renders them (groups, licenses, plans, mailboxes, organization, domain) or because
    /// WriteUserRow reads them directly for the manager link.
    /// </summary>
    private static readonly HashSet<string> HiddenUserProperties = new HashSet<string>
    {
        "UserId", "Groups", "Licenses", "AssignedPlans", "Domain", "Mailboxes",
        "Organization", "ManagerUserdomain", "ManagerUsername", "OrganizationId"
    };

    private static readonly HashSet<string> HiddenDomainProperties = new HashSet<string>
    {
        "OrganizationId", "DomainId"
    };

    private static readonly HashSet<string> HiddenMailboxProperties = new HashSet<string>
    {
        "OrganizationId", "MailboxId", "UserPrincipalName"
    };

    protected override void OnInit(EventArgs e)
    {
        // The output is rebuilt from Office365UserData on every request, so no view state is kept
        // for this control.
        EnableViewState = false;
        base.OnInit(e);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // Read once here to decide between the header's last-scan text, the sections and the
        // missing-data message; the section writers read the property again themselves.
        var data = Office365UserData;

        writer.Write("<div data-parent-id=\"");
        writer.Write(HttpUtility.HtmlEncode(3));
        writer.Write("\" data-id=\"");
        writer.Write(HttpUtility.HtmlEncode(1));
        writer.Write("\" class=\"userdataTab\">");
        writer.Write("<div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px; margin-top: -1px;\"><img src=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write("images/");
        writer.Write(HttpUtility.HtmlEncode(Office365UserDataType.General.GetIcon()));
        writer.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;");
        writer.Write(HttpUtility.HtmlEncode(ProductName));
        writer.Write(" Information<span id=\"lastuserscan\" class=\"lastuserscan\">");
        // The last-scan text needs the organization, so a user without one gets an empty
        // lastuserscan span.
        if (data != null && data.Organization != null)
        {
            writer.Write("&nbsp;-&nbsp;Last scan attempt:&nbsp;");
            writer.Write(HttpUtility.HtmlEncode(FormatDate(data.Organization.LastScan)));
        }
        writer.Write("</span></div>");

        // The cached item is cast directly to License, so whatever is stored under
        // CacheItem.License has to be a License.
        var license = (License)CacheController.GetFromCache(CacheItem.License);
        if (!license.HasAccessToFeatures())
        {
            // Server.Execute writes the error page's output into the current response in place of
            // every section, inside the still-open outer div.
            Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + Office365Feature.ToString());
        }
        else if (data != null)
        {
            // Each section writer appends its own trailing br, so this call order is also the
            // visual order on the page.
            WriteUserSection(writer);
            WriteOrganizationAndDomain(writer);
            WriteMailboxes(writer);
            WriteGroups(writer);
            WriteLicenses(writer);
            WriteAssignedPlans(writer);
        }
        else
        {
            writer.Write(HttpUtility.HtmlEncode(ProductName));
            writer.Write(" user data missing.");
        }

        writer.Write("</div>");
    }

    private void WriteUserSection(HtmlTextWriter writer)
    {
        var data = Office365UserData;

        writer.Write("<div class=\"cbar\" style=\"margin: -1px 0px 0px 0px;\"><img src=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write("images/user.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;User Information</div>");

        // ManagerUpn is kept only when ManagerDisplayName is empty, and IsGlobalAdministrator only
        // when true. Because GetDisplayedProperties already drops empty values, at most one of the
        // two manager properties reaches WriteUserRow, so the shared "Manager" label appears at
        // most once.
        var rows = GetDisplayedProperties(data, HiddenUserProperties)
            .Where(row => (row.Key.Name != "ManagerUpn" || string.IsNullOrEmpty(data.ManagerDisplayName))
                          && (row.Key.Name != "IsGlobalAdministrator" || (bool)row.Value));

        WritePropertyGrid(writer, rows, (property, value) => WriteUserRow(writer, property, value));
        writer.Write("<br/>");
    }

    /// <summary>
    /// Writes one user grid row: the label, an optional status icon, then a value formatted by type
    /// or by property name. The icon checks come first and are independent of the value branches,
    /// so an icon is followed by the value text, e.g. an enabled account gets the check icon
    /// followed by "yes".
    /// </summary>
    private void WriteUserRow(HtmlTextWriter writer, PropertyInfo property, object value)
    {
        var data = Office365UserData;
        string name = property.Name;
        // Only the display name changes; the property value itself stays the same.
        if (name == "RefreshTokensValidFromDateTime")
        {
            name = "RefreshTokensValidFrom";
        }

        // Both manager properties get the label "Manager"; other names are split from camel case
        // by LS.Strings.CamelCaseSplit.
        string label = name == "ManagerUpn" || name == "ManagerDisplayName" ? "Manager" : LS.Strings.CamelCaseSplit(name);
        // DistinguishedName values can be long, so they wrap at 400px while every other value
        // stays on one line.
        string style = name == "DistinguishedName"
            ? "white-space: normal; max-width: 400px; word-wrap: break-word;"
            : NoWrap;
        WriteRowStart(writer, label, style);

        // The filter in WriteUserSection passes IsGlobalAdministrator only when true, so the icon
        // always goes with a "yes".
        if (name == "IsGlobalAdministrator")
        {
            WriteInlineIcon(writer, "administrator.png");
        }
        else if (name == "PasswordPolicies" && value.ToString() == "DisableStrongPassword")
        {
            WriteInlineIcon(writer, "sign_error.png");
        }
        else if (name == "AccountEnabled" && (bool)value)
        {
            WriteInlineIcon(writer, "check-circle.png");
        }

        // Type checks run before the name checks, so a boolean or date property is formatted here
        // even if its name matches a later branch.
        if (IsBoolean(property))
        {
            writer.Write(HttpUtility.HtmlEncode((bool)value ? "yes" : "no"));
        }
        else if (property.PropertyType == typeof(DateTime?) || property.PropertyType == typeof(DateTime))
        {
            // A non-null DateTime? is boxed as a plain DateTime, so the cast holds for both types,
            // and nulls never arrive because GetDisplayedProperties drops them.
            writer.Write(HttpUtility.HtmlEncode(FormatDate((DateTime)value)));
        }
        else if (name == "Mail")
        {
            writer.Write("<a href=\"mailto:");
            writer.Write(HttpUtility.HtmlEncode(value));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(value));
            writer.Write("</a>");
        }
        else if (name == "Department")
        {
            // Links to the department report for this tenant; the department is URL-encoded for
            // both the title parameter and the @department parameter, and HTML-encoded for the
            // tooltip and link text.
            writer.Write("<a href=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Report/report.aspx?det=web50Office365Department&title=Office365%20Department:%20");
            writer.Write(HttpUtility.UrlEncode(value.ToString()));
            writer.Write("&@tenantid=");
            // This branch reads the tenant id from data.Organization, so it depends on the
            // organization being loaded.
            writer.Write(HttpUtility.UrlEncode(data.Organization.TenantId.ToString()));
            writer.Write("&@department=");
            writer.Write(HttpUtility.UrlEncode(value.ToString()));
            writer.Write("\" title=\"");
            writer.Write(HttpUtility.HtmlEncode(value));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(value));
            writer.Write("</a>");
        }
        else if (name == "ManagerDisplayName")
        {
            // The manager gets a popup link to the user page only when both domain and username
            // are known; otherwise the display name is written as plain text.
            if (!string.IsNullOrEmpty(data.ManagerUserdomain) && !string.IsNullOrEmpty(data.ManagerUsername))
            {
                writer.Write("<a href=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("User.aspx?username=");
                writer.Write(HttpUtility.UrlEncode(data.ManagerUsername));
                writer.Write("&userdomain=");
                writer.Write(HttpUtility.UrlEncode(data.ManagerUserdomain));
                // The rel value joins a "u" marker, the domain and the username with "||",
                // presumably for the popup script that handles class "popup".
                writer.Write("\" class=\"popup\" rel=\"u||");
                writer.Write(HttpUtility.UrlEncode(data.ManagerUserdomain));
                writer.Write("||");
                writer.Write(HttpUtility.UrlEncode(data.ManagerUsername));
                writer.Write("\" style=\"color: var(--text-link);\">");
                writer.Write(HttpUtility.HtmlEncode(data.ManagerDisplayName));
                writer.Write("</a>");
            }
            else
            {
                writer.Write(HttpUtility.HtmlEncode(data.ManagerDisplayName));
            }
        }
        else if (name == "PasswordProfile")
        {
            // The profile's string form is split on commas and each part goes on its own line. For
            // "a,b,c" this writes "a, <br/>b, <br/>c <br/>". The last part is found by string
            // equality, so an earlier part equal to it also loses its comma, e.g. "x,y,x" gives "x
            // <br/>y, <br/>x <br/>".
            string[] parts = value.ToString().Split(',');
            string last = parts.Last();
            foreach (string part in parts)
            {
                writer.Write(HttpUtility.HtmlEncode(part));
                writer.Write(part.Equals(last) ? " <br/>" : ", <br/>");
            }
        }
        else
        {
            writer.Write(HttpUtility.HtmlEncode(value));
        }

        WriteRowEnd(writer);
    }

    /// <summary>
    /// Puts organization and domain in side-by-side top-aligned cells; when only one exists, the
    /// other cell stays empty so the layout keeps two columns.
    /// </summary>
    private void WriteOrganizationAndDomain(HtmlTextWriter writer)
    {
        var data = Office365UserData;
        if (data.Organization == null && data.Domain == null)
        {
            return;
        }

        writer.Write("<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tr><td valign=\"top\">");
        if (data.Organization != null)
        {
            WriteOrganization(writer, data.Organization);
        }
        writer.Write("</td><td valign=\"top\">");
        if (data.Domain != null)
        {
            WriteSectionBar(writer, "domain.gif", "Domain");
            // Domain rows use the generic formatter, and PrimaryEmail linking is off because that
            // property belongs to mailboxes.
            WritePropertyGrid(writer, GetDisplayedProperties(data.Domain, HiddenDomainProperties),
                (property, value) => WriteSimpleRow(writer, property, value, false));
            writer.Write("<br/>");
        }
        writer.Write("</td></tr></table>");
    }

    /// <summary>
    /// Unlike the reflection-driven grids, the organization table has an explicit field list: the
    /// display name links to the organization page by tenant id, the tenant id row is always
    /// present, and every other row appears only when its value is non-empty or has a value.
    /// </summary>
    private static void WriteOrganization(HtmlTextWriter writer, Organization organization)
    {
        WriteSectionBar(writer, "office365_16.png", "Organization");
        writer.Write("<table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">");
        writer.Write("<tr><td align=\"right\" valign=\"top\"><strong>Display Name:</strong>&nbsp;</td><td align=\"left\" class=\"stippel\"><a href=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write("Software/OrganizationOffice365.aspx?tenantid=");
        writer.Write(HttpUtility.UrlEncode(organization.TenantId.ToString()));
        writer.Write("\">");
        writer.Write(HttpUtility.HtmlEncode(organization.Displayname));
        writer.Write("</a></td></tr>");
        WriteOrganizationRow(writer, "Tenant Id", organization.TenantId);

        if (!string.IsNullOrEmpty(organization.Country))
        {
            WriteOrganizationRow(writer, "Country", organization.Country);
        }
        if (!string.IsNullOrEmpty(organization.CountryName))
        {
            WriteOrganizationRow(writer, "Country Name", organization.CountryName);
        }
        if (!string.IsNullOrEmpty(organization.City))
        {
            WriteOrganizationRow(writer, "City", organization.City);
        }
        if (organization.PostalCode.HasValue)
        {
            WriteOrganizationRow(writer, "Postal Code", organization.PostalCode);
        }
        if (!string.IsNullOrEmpty(organization.State))
        {
            WriteOrganizationRow(writer, "State", organization.State);
        }
        if (!string.IsNullOrEmpty(organization.Street))
        {
            WriteOrganizationRow(writer, "Street", organization.Street);
        }
        if (!string.IsNullOrEmpty(organization.TelephoneNumber))
        {
            WriteOrganizationRow(writer, "Telephone Number", organization.TelephoneNumber);
        }
        if (organization.DirSyncEnabled.HasValue)
        {
            // The nullable flag becomes the words Enabled or Disabled instead of the yes/no used
            // in the reflection grids.
            WriteOrganizationRow(writer, "Directory Sync", organization.DirSyncEnabled.Value ? "Enabled" : "Disabled");
        }
        if (organization.CompanyLastDirSyncTime.HasValue)
        {
            WriteOrganizationRow(writer, "Last Directory Sync", FormatDate(organization.CompanyLastDirSyncTime.Value));
        }

        writer.Write("</table><br/>");
    }

    /// <summary>
    /// Writes a label/value row for the organization table. The label goes out unencoded, which
    /// fits the string literals every caller passes; the value is HTML-encoded.
    /// </summary>
    private static void WriteOrganizationRow(HtmlTextWriter writer, string label, object value)
    {
        writer.Write("<tr><td align=\"right\" valign=\"top\"><strong>");
        writer.Write(label);
        writer.Write(":</strong>&nbsp;</td><td align=\"left\" class=\"stippel\">");
        writer.Write(HttpUtility.HtmlEncode(value));
        writer.Write("</td></tr>");
    }

    private void WriteMailboxes(HtmlTextWriter writer)
    {
        var mailboxes = Office365UserData.Mailboxes;
        // With no mailboxes nothing is written, not even the section bar or its br.
        if (mailboxes.Count <= 0)
        {
            return;
        }

        // The title becomes "Mailboxes" for two or more and stays "Mailbox" for exactly one.
        WriteSectionBar(writer, "mail.png", "Mailbox" + HttpUtility.HtmlEncode(mailboxes.Count > 1 ? "es" : ""));

        // A single mailbox is shown in property-grid form with PrimaryEmail as a mailto link; two
        // or more use the list table with fixed columns.
        if (mailboxes.Count == 1)
        {
            WritePropertyGrid(writer, GetDisplayedProperties(mailboxes[0], HiddenMailboxProperties),
                (property, value) => WriteSimpleRow(writer, property, value, true));
        }
        else
        {
            WriteListStart(writer, "Displayname", "Alias", "Primary Email", "Email Addresses", "Recipient Type", "Recipient Type Details");
            // Row numbers start at 1 through pre-increment, so in WriteListRowStart the first row
            // is odd and gets the striped class.
            int index = 0;
            foreach (Office365Mailbox mailbox in mailboxes)
            {
                WriteListRowStart(writer, ++index, "globe-green.png");
                WriteListCell(writer, HttpUtility.HtmlEncode(mailbox.DisplayName));
                WriteListCell(writer, HttpUtility.HtmlEncode(mailbox.Alias));
                WriteListCell(writer, MailLink(mailbox.PrimaryEmail));
                WriteListCell(writer, HttpUtility.HtmlEncode(mailbox.EmailAddresses));
                WriteListCell(writer, HttpUtility.HtmlEncode(mailbox.RecipientType));
                WriteListCell(writer, HttpUtility.HtmlEncode(mailbox.RecipientTypeDetails));
                WriteListRowEnd(writer);
            }
            WriteListEnd(writer);
        }

        writer.Write("<br/>");
    }

    private void WriteGroups(HtmlTextWriter writer)
    {
        var groups = Office365UserData.Groups;
        if (groups.Count <= 0)
        {
            return;
        }

        WriteSectionBar(writer, "group.png", "Groups");
        WriteListStart(writer, "Name", "Description", "Type", "Mail", "Nickname", "Proxy Addresses");
        int index = 0;
        foreach (Office365Group group in groups)
        {
            WriteListRowStart(writer, ++index, "adgroup.png");
            // The group name links to the group report, filtered by the group id; the name is
            // URL-encoded in the query and HTML-encoded in the tooltip and text.
            WriteListCell(writer,
                "<a href=\"" + LS.General.PathPrefix()
                + "Report/report.aspx?det=web50Office365Group&title=Office365%20Group:%20"
                + HttpUtility.UrlEncode(group.DisplayName)
                + "&@groupid=" + HttpUtility.UrlEncode(group.GroupId.ToString())
                + "\" title=\"" + HttpUtility.HtmlEncode(group.DisplayName) + "\">"
                + HttpUtility.HtmlEncode(group.DisplayName) + "</a>");
            WriteListCell(writer, HttpUtility.HtmlEncode(group.Description));
            WriteListCell(writer, HttpUtility.HtmlEncode(group.GroupType));
            WriteListCell(writer, MailLink(group.Mail));
            WriteListCell(writer, HttpUtility.HtmlEncode(group.MailNickname));
            WriteListCell(writer, HttpUtility.HtmlEncode(group.ProxyAddresses));
            WriteListRowEnd(writer);
        }
        WriteListEnd(writer);
        writer.Write("<br/>");
    }

    private void WriteLicenses(HtmlTextWriter writer)
    {
        var licenses = Office365UserData.Licenses;
        if (licenses.Count <= 0)
        {
            return;
        }

        WriteSectionBar(writer, "license.png", "Assigned Licenses");
        WriteListStart(writer, "Display Name", "Sku Part Number", "Capability Status", "Consumed Units",
            "Prepaid Units Enabled", "Prepaid Units Suspended", "Prepaid Units Warning", "Applies To");
        int index = 0;
        foreach (Office365License license in licenses)
        {
            WriteListRowStart(writer, ++index, "licensesm.gif");
            // The license name links to the report of users holding that license; the license id
            // is appended to the query after HTML encoding.
            WriteListCell(writer,
                "<a href=\"" + LS.General.PathPrefix()
                + "Report/report.aspx?det=web50Office365LicenseUsers&title=Office365%20Users%20With%20License:%20"
                + HttpUtility.UrlEncode(license.DisplayName)
                + "&@id=" + HttpUtility.HtmlEncode(license.LicenseId)
                + "\" title=\"" + HttpUtility.HtmlEncode(license.DisplayName) + "\">"
                + HttpUtility.HtmlEncode(license.DisplayName) + "</a>");
            WriteListCell(writer, HttpUtility.HtmlEncode(license.SkuPartNumber));
            WriteListCell(writer, HttpUtility.HtmlEncode(license.CapabilityStatus));
            // The unit counts go through WriteNumberCell so they line up on the right.
            WriteNumberCell(writer, license.ConsumedUnits);
            WriteNumberCell(writer, license.PrepaidUnitsEnabled);
            WriteNumberCell(writer, license.PrepaidUnitsSuspended);
            WriteNumberCell(writer, license.PrepaidUnitsWarning);
            WriteListCell(writer, HttpUtility.HtmlEncode(license.AppliesTo));
            WriteListRowEnd(writer);
        }
        WriteListEnd(writer);
        writer.Write("<br/>");
    }

    private void WriteAssignedPlans(HtmlTextWriter writer)
    {
        var plans = Office365UserData.AssignedPlans;
        if (plans.Count <= 0)
        {
            return;
        }

        WriteSectionBar(writer, "license.png", "Assigned Plans");
        WriteListStart(writer, "Service", "Capability Status", "Assigned Time Stamp");
        int index = 0;
        foreach (Office365AssignedPlan plan in plans)
        {
            WriteListRowStart(writer, ++index, "licensesm.gif");
            WriteListCell(writer, HttpUtility.HtmlEncode(plan.Service));
            WriteListCell(writer, HttpUtility.HtmlEncode(plan.CapabilityStatus));
            WriteListCell(writer, HttpUtility.HtmlEncode(FormatDate(plan.AssignedTimeStamp)));
            WriteListRowEnd(writer);
        }
        WriteListEnd(writer);
        writer.Write("<br/>");
    }

    /// <summary>
    /// Generic row writer for the domain and single-mailbox grids: booleans become yes/no,
    /// PrimaryEmail becomes a mailto link only when linkPrimaryEmail is set, and any other value is
    /// HTML-encoded from its string form.
    /// </summary>
    private static void WriteSimpleRow(HtmlTextWriter writer, PropertyInfo property, object value, bool linkPrimaryEmail)
    {
        WriteRowStart(writer, LS.Strings.CamelCaseSplit(property.Name), NoWrap);
        if (IsBoolean(property))
        {
            writer.Write(HttpUtility.HtmlEncode((bool)value ? "yes" : "no"));
        }
        else if (linkPrimaryEmail && property.Name == "PrimaryEmail")
        {
            writer.Write(MailLink(value.ToString()));
        }
        else
        {
            writer.Write(HttpUtility.HtmlEncode(value));
        }
        WriteRowEnd(writer);
    }

    /// <summary>
    /// Reads every public property of the source's runtime type in name order and keeps those whose
    /// value is non-null, whose string form is non-empty and whose name is not in the hidden set.
    /// Because a false bool still prints "False", it survives this filter, which is why
    /// WriteUserSection filters IsGlobalAdministrator again.
    /// </summary>
    private static List<KeyValuePair<PropertyInfo, object>> GetDisplayedProperties(object source, ICollection<string> hidden)
    {
        var result = new List<KeyValuePair<PropertyInfo, object>>();
        foreach (PropertyInfo property in source.GetType().GetProperties().OrderBy(p => p.Name))
        {
            object value = property.GetValue(source, null);
            if (value != null && !string.IsNullOrEmpty(value.ToString()) && !hidden.Contains(property.Name))
            {
                result.Add(new KeyValuePair<PropertyInfo, object>(property, value));
            }
        }
        return result;
    }

    /// <summary>
    /// Lays the rows out as columns of RowsPerColumn rows. The first row also triggers the break,
    /// because count is 0, so the opening inner table stays empty and each filled column opens with
    /// class stipleft. For 23 rows the output is an empty leading cell and then columns of 10, 10
    /// and 3; for no rows it is only the empty cell.
    /// </summary>
    private static void WritePropertyGrid(HtmlTextWriter writer, IEnumerable<KeyValuePair<PropertyInfo, object>> rows, Action<PropertyInfo, object> writeRow)
    {
        writer.Write("<table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\"><tr><td valign=\"top\">");
        writer.Write(InnerTableOpen);
        int count = 0;
        foreach (var row in rows)
        {
            if (count++ % RowsPerColumn == 0)
            {
                writer.Write("</table></td><td valign=\"top\" class=\"stipleft\">");
                writer.Write(InnerTableOpen);
            }
            writeRow(row.Key, row.Value);
        }
        writer.Write("</table></td></tr></table>");
    }

    /// <summary>
    /// Opens a label/value row. The label is HTML-encoded, but valueStyle goes into the style
    /// attribute as given, so callers pass only the fixed style strings in this class. The caller
    /// writes the value and then WriteRowEnd closes the row.
    /// </summary>
    private static void WriteRowStart(HtmlTextWriter writer, string label, string valueStyle)
    {
        writer.Write("<tr><td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>");
        writer.Write(HttpUtility.HtmlEncode(label));
        writer.Write(":</strong>&nbsp;</td><td align=\"left\" class=\"stippel\" style=\"");
        writer.Write(valueStyle);
        writer.Write("\">");
    }

    private static void WriteRowEnd(HtmlTextWriter writer)
    {
        writer.Write("</td></tr>");
    }

    /// <summary>
    /// Writes a 16px icon followed by a non-breaking space so that the value text sits just after
    /// it.
    /// </summary>
    private static void WriteInlineIcon(HtmlTextWriter writer, string image)
    {
        writer.Write("<img alt=\"\" src=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write("images/");
        writer.Write(image);
        writer.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;");
    }

    /// <summary>
    /// Title is written unencoded, so callers pass literals or already-encoded text, as
    /// WriteMailboxes does with its suffix.
    /// </summary>
    private static void WriteSectionBar(HtmlTextWriter writer, string image, string title)
    {
        writer.Write("<div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img src=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write("images/");
        writer.Write(image);
        writer.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;");
        writer.Write(title);
        writer.Write("</div>");
    }

    /// <summary>
    /// Each list gets a narrow blank leading header above the per-row icon cell and a trailing 100%
    /// filler header above the filler cell from WriteListRowEnd, so the header and data cells line
    /// up. Column names are written unencoded.
    /// </summary>
    private static void WriteListStart(HtmlTextWriter writer, params string[] columns)
    {
        writer.Write("<div><table width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\"><thead>");
        writer.Write("<th class=\"tblcell\" valign=\"middle\" align=\"left\" style=\"width: 10px;\">&nbsp;</th>");
        foreach (string column in columns)
        {
            writer.Write("<th class=\"tblcell\" valign=\"middle\" align=\"left\">");
            writer.Write(column);
            writer.Write("</th>");
        }
        writer.Write("<th width=\"100%\" class=\"tblcell\">&nbsp;</th></thead><tbody>");
    }

    private static void WriteListEnd(HtmlTextWriter writer)
    {
        writer.Write("</tbody></table></div>");
    }

    private static void WriteListRowStart(HtmlTextWriter writer, int index, string image)
    {
        writer.Write("<tr ");
        // Odd row numbers get class "ne", so with 1-based numbering the stripes fall on rows 1, 3,
        // 5 and so on.
        if (index % 2 != 0)
        {
            writer.Write("class=\"ne\"");
        }
        writer.Write("><td class=\"lef\" style=\"white-space: nowrap;\"><img alt=\"\" src=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write("images/");
        writer.Write(image);
        writer.Write("\" width=\"10\" height=\"10\"/></td>");
    }

    private static void WriteListRowEnd(HtmlTextWriter writer)
    {
        writer.Write("<td width=\"100%\" class=\"lef\">&nbsp;</td></tr>");
    }

    /// <summary>
    /// Writes its argument as raw markup, so every caller encodes text or builds links before
    /// passing it.
    /// </summary>
    private static void WriteListCell(HtmlTextWriter writer, string html)
    {
        writer.Write("<td class=\"lef\" style=\"white-space: nowrap;\">");
        writer.Write(html);
        writer.Write("</td>");
    }

    private static void WriteNumberCell(HtmlTextWriter writer, object value)
    {
        writer.Write("<td class=\"lef\" style=\"white-space: nowrap; text-align: right;\">");
        writer.Write(HttpUtility.HtmlEncode(value));
        writer.Write("</td>");
    }

    /// <summary>
    /// The address is HTML-encoded, not URL-encoded, in both the href and the link text.
    /// </summary>
    private static string MailLink(string address)
    {
        return "<a href=\"mailto:" + HttpUtility.HtmlEncode(address) + "\">" + HttpUtility.HtmlEncode(address) + "</a>";
    }

    private static bool IsBoolean(PropertyInfo property)
    {
        return property.PropertyType == typeof(bool?) || property.PropertyType == typeof(bool);
    }

    private static string FormatDate(DateTime value)
    {
        // Dates use the current user's DateTime format, so two viewers can see the same timestamp
        // written differently.
        return value.ToString(LS.User.Current().DateTimeFormat);
    }
}
