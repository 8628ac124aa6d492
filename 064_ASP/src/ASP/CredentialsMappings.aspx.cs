/*
 * Renders the credential mappings page as raw HTML through a render delegate registered in OnInit,
 * so the page output comes from RenderMappings. RenderMappings writes the table header, with sort
 * classes and filter controls driven by request values, then one row per entry of
 * CredentialMappings.Item2 through RenderMappingRow, which calls RenderCredentials for each row's
 * credential list. Five static type arrays decide, per row, whether the list is drag-sortable,
 * whether per-credential remove links and the Global Credentials item appear, and whether add and
 * delete controls are shown. Free-text request values echoed into the page are HTML-encoded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using LS.Controllers.Aws;
using LS.Enums;
using LS.Extensions;
using LS.Models;
using Miletra.FeatureToggles;

namespace ASP
{
    /// <summary>
    /// Supplies the HTML output for its base page class, reading the base members
    /// CredentialMappings and MigrateToNetworkDiscovery.
    /// </summary>
    public class scanning_credentials_credentialsmappings_aspx : global::Scanning_Credentials_CredentialsMappings
    {
        /// <summary>
        /// Mapping types whose credential list is written without the SortCredentialList class.
        /// This is every type in FixedCredentialTypes plus FirewallDiscovery.
        /// </summary>
        private static readonly CredentialMappingType[] NotSortableTypes =
        {
            CredentialMappingType.Scan, CredentialMappingType.AzureClientCert, CredentialMappingType.AzureUserCreds,
            CredentialMappingType.RemoteStorageUnitSNMP, CredentialMappingType.WIAutoIfProxy, CredentialMappingType.WIUserDetails,
            CredentialMappingType.FirewallDiscovery
        };

        /// <summary>
        /// Mapping types whose credential items get neither the drag tooltip nor a per-credential
        /// remove link.
        /// </summary>
        private static readonly CredentialMappingType[] FixedCredentialTypes =
        {
            CredentialMappingType.Scan, CredentialMappingType.AzureClientCert, CredentialMappingType.AzureUserCreds,
            CredentialMappingType.RemoteStorageUnitSNMP, CredentialMappingType.WIAutoIfProxy, CredentialMappingType.WIUserDetails
        };

        /// <summary>
        /// Mapping types that get no trailing Global Credentials item in their credential list.
        /// </summary>
        private static readonly CredentialMappingType[] NoGlobalCredentialTypes =
        {
            CredentialMappingType.Scan, CredentialMappingType.WIUserDetails, CredentialMappingType.RemoteWMI,
            CredentialMappingType.RemoteMemory, CredentialMappingType.FirewallDiscovery
        };

        /// <summary>
        /// Mapping types whose row has no add or change credential button.
        /// </summary>
        private static readonly CredentialMappingType[] NoAddCredentialTypes =
        {
            CredentialMappingType.AzureClientCert, CredentialMappingType.AzureUserCreds, CredentialMappingType.RemoteStorageUnitSNMP,
            CredentialMappingType.WIAutoIfProxy, CredentialMappingType.WIUserDetails, CredentialMappingType.FirewallDiscovery
        };

        /// <summary>
        /// Mapping types whose row gets an empty lock cell in place of the delete link. The empty
        /// cell keeps every row at the same column count as the header.
        /// </summary>
        private static readonly CredentialMappingType[] NotDeletableMappingTypes =
        {
            CredentialMappingType.AwsService, CredentialMappingType.AwsAccountRegion, CredentialMappingType.AzureClientCert,
            CredentialMappingType.AwsInventory, CredentialMappingType.AzureUserCreds, CredentialMappingType.RemoteStorageUnitSNMP,
            CredentialMappingType.WIAutoIfProxy, CredentialMappingType.WIUserDetails
        };

        /// <summary>
        /// Turns off view state, enables request validation and swaps in RenderMappings as the
        /// render method. These steps run before base.OnInit so that they are in place for the rest
        /// of the page lifecycle.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            EnableViewState = false;
            Request.ValidateInput();
            SetRenderMethodDelegate(RenderMappings);
            base.OnInit(e);
        }

        private void RenderMappings(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n\r\n<style>\r\n    .gray {\r\n        color: #a4a4a4;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $('#mappingtypefilter').LSSlimSelect(true, 'width: 300px;');\r\n    });\r\n</script>\r\n<table class=\"configtable\" id=\"mapcredentials\" data-cy=\"credential-mapping\">\r\n    <thead>\r\n        <tr>\r\n            <th class=\"lock\"></th>\r\n            <th class=\"dummy\"></th>\r\n            <th style=\"cursor: pointer\" class=\"mappingssort ");
            // Columns "2" and "3" are the sortable headers. When the request's mappingssort names
            // one of them, its class gains a sorting suffix.
            WriteSortingClass(writer, "2");
            writer.Write("\">Mapping type</th>\r\n            <th style=\"cursor: pointer\" class=\"mappingssort ");
            WriteSortingClass(writer, "3");
            writer.Write("\">Mapped to</th>\r\n            <th>Credentials</th>\r\n            <th width=\"16\"></th>\r\n            <th width=\"16\"></th>\r\n        </tr>\r\n        <tr>\r\n            <th class=\"dummy\"></th>\r\n            <th colspan=\"2\">\r\n                <select id=\"mappingtypefilter\" class=\"selectfilter stylish\" style=\"width: 100%\">\r\n                    <option value=\"0\" style=\"background-image: url(");
            writer.Write(General.PathPrefix());
            writer.Write("images/blank.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"option-none-selected\">None Selected...</option>\r\n                    ");

            // Lists every enum value and orders it by its description text, so the filter options
            // appear alphabetically rather than in numeric order.
            var mappingTypes = Enum.GetValues(typeof(CredentialMappingType)).Cast<CredentialMappingType>().OrderBy(x => x.GetDescription()).ToList();
            foreach (var mappingType in mappingTypes)
            {
                RenderMappingTypeOption(writer, mappingType);
            }

            writer.Write("\r\n                </select>\r\n            </th>\r\n            <th><input type=\"text\" class=\"filtercol\" id=\"mappingtargetfilter\" value=\"");
            // Repeats the target filter text from the request so the filter box keeps its value
            // after reload. It is encoded because it is user input placed inside an attribute.
            writer.Write(HttpUtility.HtmlEncode(Request["mappingtargetfilter"]));
            writer.Write("\"></th>\r\n            <th></th>\r\n            <th width=\"16\"></th>\r\n            <th width=\"16\"></th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n        ");

            // Rows of these two types get gray text and an orange warning icon with a balloon
            // message.
            var grayIfDeprecated = new List<CredentialMappingType> { CredentialMappingType.AzureClientCert, CredentialMappingType.AzureUserCreds };
            // Only Value of each pair is rendered; the keys are not used here.
            foreach (var mapping in CredentialMappings.Item2)
            {
                bool isGrayIfDeprecated = grayIfDeprecated.Contains(mapping.Value.Type);
                RenderMappingRow(writer, mapping.Value, isGrayIfDeprecated);
            }

            writer.Write("\r\n    </tbody>\r\n</table>\r\n<p style=\"display: none;\" id=\"countmappings\">");
            // Item1 is written into a hidden paragraph, where client script can read it. It is
            // written unencoded.
            writer.Write(CredentialMappings.Item1);
            writer.Write("</p>\r\n");
        }

        /// <summary>
        /// Example: with mappingssort=2 and mappingsorder=asc, the Mapping type header ends up with
        /// class "mappingssort sorting_asc". If column does not match, nothing is written and the
        /// class stays just "mappingssort".
        /// </summary>
        private void WriteSortingClass(HtmlTextWriter writer, string column)
        {
            if (Request["mappingssort"] == column)
            {
                writer.Write("sorting_");
                writer.Write(HttpUtility.HtmlEncode(Request["mappingsorder"]));
            }
        }

        /// <summary>
        /// Writes the disabled attribute on the add and delete links while
        /// MigrateToNetworkDiscovery is true.
        /// </summary>
        private void WriteDisabledIfMigrating(HtmlTextWriter writer)
        {
            if (MigrateToNetworkDiscovery)
            {
                writer.Write("disabled=\"disabled\"");
            }
        }

        private void RenderMappingTypeOption(HtmlTextWriter writer, CredentialMappingType mappingType)
        {
            // The option value is the enum's integer value as a string. The option is marked
            // selected by comparing this string with the request's mappingtypefilter. For example,
            // an enum value of 5 is selected only when the filter is exactly "5".
            string value = ((int)mappingType).ToString();

            writer.Write("\r\n                        <option value=\"");
            writer.Write((int)mappingType);
            writer.Write("\" data-cy=\"option-");
            writer.Write((int)mappingType);
            writer.Write("\" ");
            if (Request["mappingtypefilter"] == value)
            {
                writer.Write("selected");
            }
            writer.Write(" style=\"background-image: url(");
            writer.Write(General.PathPrefix());
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(CredentialMappingTypeMethods.GetIcon(mappingType)));
            writer.Write("); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
            writer.Write(HttpUtility.HtmlEncode(mappingType.GetDescription()));
            writer.Write("</option>\r\n                    ");
        }

        /// <summary>
        /// Writes one table row of seven cells, matching the header: icon, hidden ItemID, type,
        /// mapped-to, credentials, add button, delete.
        /// </summary>
        private void RenderMappingRow(HtmlTextWriter writer, CredentialMapping mapping, bool isGrayIfDeprecated)
        {
            // The data-cy value joins the integer type and ItemID, e.g. type 3 with ItemID "12"
            // gives credential-mapping-3-12.
            writer.Write("\r\n            <tr data-cy=\"credential-mapping-");
            writer.Write(HttpUtility.HtmlEncode((object)(int)mapping.Type));
            writer.Write("-");
            writer.Write(HttpUtility.HtmlEncode(mapping.ItemID));
            writer.Write("\">\r\n                <td valign=\"top\">\r\n                    ");

            // For AwsAccountRegion rows, ItemID is read as a scanning region id, and int.Parse
            // throws if it is not an integer string. All other types use the fixed icon for their
            // type.
            var imageIcon = mapping.Type == CredentialMappingType.AwsAccountRegion
                ? AwsConfigController.GetIconForScanningRegionId(int.Parse(mapping.ItemID))
                : CredentialMappingTypeMethods.GetIcon(mapping.Type);

            writer.Write("\r\n                    <img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(imageIcon));
            writer.Write("\" width=\"16\" height=\"16\" />\r\n                </td>\r\n                <td axis=\"id\" class=\"lock nodisplay\">");
            writer.Write(HttpUtility.HtmlEncode(mapping.ItemID));
            writer.Write("</td>\r\n                <td valign=\"top\" class=\"lock\" axis=\"type\" data-value=\"");
            // data-value and data-cy take the enum's name, whereas the row's data-cy above uses
            // its integer value.
            writer.Write(HttpUtility.HtmlEncode((object)mapping.Type));
            writer.Write("\" data-cy=\"mapping-type");
            writer.Write(HttpUtility.HtmlEncode((object)mapping.Type));
            writer.Write("\">\r\n                    <div class=\"display-flex\">\r\n                    <span>");
            writer.Write(HttpUtility.HtmlEncode(mapping.Type.GetDescription()));
            writer.Write("</span>\r\n                    ");
            if (isGrayIfDeprecated)
            {
                writer.Write("\r\n                        <img alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/warning-orange16.png\" width=\"14\" height=\"14\" class=\"infoImageBalloon align-right\" rel=\"1All ");
                writer.Write(HttpUtility.HtmlEncode(mapping.Type.GetDescription()));
                writer.Write(" credentials <strong>will no longer be available from July 2021</strong>. We highly recommend that you create new <strong>Microsoft Cloud Service</strong> credentials instead.\"/>\r\n                    ");
            }
            writer.Write("\r\n                    </div>\r\n                    \r\n                </td>\r\n                <td valign=\"top\" class=\"lock ");
            // Adds the gray class only for the two types flagged in RenderMappings; otherwise an
            // empty string is written and the class stays "lock".
            writer.Write(HttpUtility.HtmlEncode(isGrayIfDeprecated ? "gray" : string.Empty));
            writer.Write("\" axis=\"DomainName\" data-cy=\"mapped-to-");
            writer.Write(HttpUtility.HtmlEncode(mapping.Mapping));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(mapping.Mapping));
            writer.Write("</td>\r\n                <td valign=\"top\" class=\"lock ");
            writer.Write(HttpUtility.HtmlEncode(isGrayIfDeprecated ? "gray" : string.Empty));
            writer.Write("\" width=\"240\" valign=\"top\" data-cy=\"mapped-credentials\">\r\n                        <div class=\"CredentialBlock\">\r\n                            <div class=\"SortWrap\">\r\n                              <ul ");
            // Only lists written with the SortCredentialList class are meant for drag reordering.
            if (!NotSortableTypes.Contains(mapping.Type))
            {
                writer.Write("class=\"SortCredentialList\"");
            }
            writer.Write(">\r\n                                ");

            RenderCredentials(writer, mapping);

            writer.Write("               \r\n                            </ul>\r\n                        </div>\r\n                    </div>\r\n                </td>\r\n                <td class=\"secondlast\" valign=\"top\" width=\"80\">\r\n                    ");
            if (!NoAddCredentialTypes.Contains(mapping.Type))
            {
                // Scan mappings show a "Change credential" button with the fullscan icon; the
                // other types shown here get "Add credential" with a plus icon. Both point to the
                // same select page.
                bool isScan = mapping.Type == CredentialMappingType.Scan;
                writer.Write("\r\n                        <a rel=\"WidgetId\" class=\"addCredential btn\" title=\"");
                writer.Write(isScan ? "Change" : "Add");
                writer.Write(" credential\"  href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping\" ");
                WriteDisabledIfMigrating(writer);
                writer.Write("><img src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/");
                writer.Write(isScan ? "fullscan" : "plusbl");
                writer.Write(".png\" width=\"12\" height=\"12\"/>&nbsp;Credential</a>\r\n                    ");
            }
            writer.Write("\r\n                </td>\r\n                ");
            if (!NotDeletableMappingTypes.Contains(mapping.Type))
            {
                writer.Write("\r\n                    <td valign=\"top\" style=\"text-align: center;\">\r\n                        <a href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("Scanning/Credentials/credentialsactions.aspx?action=delMapping\" class=\"delMapping\" ");
                WriteDisabledIfMigrating(writer);
                writer.Write("><img src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                    </td>\r\n                ");
            }
            else
            {
                writer.Write("\r\n                    <td class=\"lock\"></td>\r\n                ");
            }
            writer.Write("\r\n            </tr> \r\n        ");
        }

        /// <summary>
        /// Writes one list item per credential that is shown, then may append a Global Credentials
        /// item. The appended item has no CredID and its remove link is hidden.
        /// </summary>
        private void RenderCredentials(HtmlTextWriter writer, CredentialMapping mapping)
        {
            // Fixed lists get no drag tooltip and no remove link on their items.
            bool isFixedList = FixedCredentialTypes.Contains(mapping.Type);
            // index counts only the credentials actually written, so item ids stay consecutive.
            // Example: credentials 7, 9 and 4, where 9 is a ManagedUserAccount and LAPS is off,
            // give ids 1_7 and 2_4.
            var index = 0;
            foreach (var credential in mapping.Credentials.Values)
            {
                // ManagedUserAccount credentials are left out unless the LAPS feature toggle is
                // on. Other credential types are always written.
                if (FeatureTogglesProvider.IsLapsEnabled || credential.Type != CredentialType.ManagedUserAccount)
                {
                    index++;
                    writer.Write("\r\n\r\n                                        <li id=\"");
                    writer.Write(index);
                    writer.Write("_");
                    // The id combines the list position with CredID, e.g. "2_4".
                    writer.Write(credential.CredID);
                    writer.Write("\" ");
                    if (!isFixedList)
                    {
                        writer.Write("title=\"Drag to change scan priority\"");
                    }
                    writer.Write(">\r\n                                            <img width=\"10\" height=\"10\" class=\"litypeimg\" src=\"");
                    writer.Write(General.PathPrefix());
                    writer.Write("images/");
                    // credential.Icon and CredID are written unencoded, while the credential name
                    // below is encoded.
                    writer.Write(credential.Icon);
                    writer.Write("\" align=\"absbottom\" style=\"padding-top: 1px;\"/>\r\n                                            <div style=\"display: inline; \" class=\"liText credname");
                    writer.Write(credential.CredID);
                    writer.Write("\" data-cy=\"mapping-credential-");
                    writer.Write(HttpUtility.HtmlEncode(credential.Name));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(credential.Name));
                    writer.Write("</div>\r\n                                            ");
                    if (!isFixedList)
                    {
                        writer.Write("\r\n                                                <a href=\"#\" class=\"liDelete\" rel=\"");
                        // The remove link carries the CredID in rel.
                        writer.Write(credential.CredID);
                        writer.Write("\" title=\"Remove credential\"><img width=\"10\" height=\"10\" src=\"");
                        writer.Write(General.PathPrefix());
                        writer.Write("images/delete16.png\"/></a>\r\n                                            ");
                    }
                    writer.Write(" \r\n                                        </li>\r\n                                    ");
                }
            }

            if (!NoGlobalCredentialTypes.Contains(mapping.Type))
            {
                // Uses the ui-state-disabled class and evsuccess icon, and its remove link has an
                // empty rel and is hidden.
                writer.Write("\r\n                                        <li class=\"ui-state-disabled\"  title=\"drag to change scan priority\" ");
                if (mapping.Type == CredentialMappingType.AzureClientCert ||
                    mapping.Type == CredentialMappingType.AzureUserCreds ||
                    mapping.Type == CredentialMappingType.RemoteStorageUnitSNMP ||
                    mapping.Type == CredentialMappingType.WIAutoIfProxy &&
                    mapping.Type != CredentialMappingType.WIUserDetails)
                {
                    writer.Write("style=\"display: none;\"");
                }
                writer.Write(">\r\n                                            <img width=\"10\" height=\"10\" class=\"litypeimg\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/evsuccess.png\" align=\"absbottom\" style=\"padding-top: 1px;\"/>\r\n                                            <div class=\"liText\">Global Credentials</div>\r\n                                            <a href=\"#\" class=\"liDelete\" rel=\"\" title=\"Remove credential\" style=\"display: none;\"><img width=\"10\" height=\"10\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/delete16.png\"/></a>\r\n                                        </li>\r\n                                    ");
            }
        }
    }
}
