/*
 * Writes the HTML form used to add a scanning target to an HtmlTextWriter. The form has a
 * target-type select, and each target type has its own set of rows, marked by CSS class names such
 * as IPAddress, DomainAS, awsinfo or office365v2info. The lists in the form are filled from page
 * members: assetGroups, AssetTypes, Reports, AwsCredentials, AwsRegions and
 * MicrosoftCloudServiceCredentials. The AuthenticationType values come from the enum itself.
 * Server controls are rendered in place from parameterContainer.Controls by index, so the order of
 * the container's children must match slots 0 to 28 as they are used here. After the schedule and
 * option tables, a feature error page is executed inside the unlimited-assets warning table.
 */
using LS;
using LS.CF;
using LS.Enums;
using LS.Extensions;
using LS.Models;
using LS.Models.AWS;
using LS.Models.ScanningTarget;
using System;
using System.Linq;
using System.Web.UI;

namespace ASP
{
    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// Renders the whole add-target form in one pass, writing literal markup and page data to
        /// __w in document order. parameterContainer must supply at least 29 child controls in the
        /// order the slots below expect. A ControlCollection index past its count throws
        /// ArgumentOutOfRangeException, and a swapped child would appear under the wrong label.
        /// Every list is read once during the call. An empty list yields an empty select or, for
        /// AWS regions, a message row.
        /// </summary>
        private void __Renderaddscanningtargetfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // The warning image in the Target Type cell has the same "unlimitedassetswarning hide"
            // classes as the table at the end of the method, so both start with the hide class and
            // share one class name.
            __w.Write("\r\n        <span style=\"display: none;\"><input type=\"text\"autofocus/></span>\r\n        <table id=\"scanningTargetsTable\" style=\"width:470px; table-layout: fixed\">\r\n            <tr>\r\n                <td style=\"width:175px;\">\r\n                    <span style=\"margin-bottom: 10px;\">Target Type:\r\n                        <img class=\"unlimitedassetswarning hide\" alt=\"\" src=\"");
            // PathPrefix is HTML-encoded here because it goes inside a src attribute. The literal
            // that follows adds the image path after it.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            __w.Write("images/Warning16.png\" width=\"16\" height=\"16\" align=\"right\"/>\r\n                    </span>\r\n                </td>\r\n                <td>\r\n                    <select name=\"ScanningTarget\" id=\"ScanningTarget\" style=\"width: 300px;\">\r\n                        <option value=\"");
            // Each option's value is the integer value of the enum member, not its name, so the
            // form posts a number. Changing the numeric values of ScanningTargetType changes what
            // is posted for each target type.
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.ActiveDirectoryComputerPath));
            __w.Write("\" style=\"background-image: url(");
            // The icon URL is PathPrefix followed by images/ and a file name, written into the
            // option's inline background-image style. The same pattern repeats for every
            // target-type option below.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/ou.gif); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-adcomputerpath\">Active Directory Computer Path</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.ActiveDirectoryDomain));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/scanning-ad-domain-16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-addomain\">Active Directory Domain</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.ActiveDirectoryPathEventLog));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/event.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-adpatheventlog\">Active Directory Path (Eventlog only)</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.ActiveDirectoryUserPath));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/user.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-aduserorgrouppath\">Active Directory User/Group Path</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.AssetGroup));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/tag_green.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-assetgroup\">Asset Group</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.AssetType));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/mapping.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-assettype\">Asset Type</option>\r\n                        <option value=\"");
            // The AWS Region option is the target type whose rows carry the awsinfo,
            // awscredentials and awsregions classes further down.
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.AwsRegion));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/aws16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-awsregion\">AWS Region</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.AzureSubscription));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/azure16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-azure\">Azure</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.ChromeOs));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/ChromeOs16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-chromeos\">Chrome OS</option>\r\n                        <option value=\"");
            // IntuneV2 and Office365V2 share the office365v2info, intunev2info and azureadinfo
            // rows that hold the Microsoft Cloud Service credential fields further down.
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.IntuneV2));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/intune16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-intunev2\">Intune</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.IpRange));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/scanning-ip-range-16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-iprange\">IP Range</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.Office365V2));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            // The display text of this option is written through HtmlEncode, unlike the
            // neighbouring labels, which are part of the literal markup.
            __w.Write("images/office365_16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-office365v2\">");
            // Encoding this literal gives back the same text, because it contains no characters
            // that HTML encoding changes.
            __w.Write(System.Web.HttpUtility.HtmlEncode("Microsoft 365"));
            __w.Write("</option>\r\n                        ");
            // The Azure Active Directory option is written only while this feature toggle is on.
            // When it is off, the select has no option with that enum value, although the
            // azureadinfo rows are still written.
            if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
            {
                __w.Write("\r\n                            <option value=\"");
                // The option sits between Office365V2 and Report, so the alphabetical order of the
                // visible labels holds whichever way the toggle is set.
                __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.AzureActiveDirectory));
                __w.Write("\" style=\"background-image: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/azureAd16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-azuread\">Microsoft Entra ID (Azure Active Directory)</option>\r\n                        ");
            }
            // From here to the end of the select, every option is written unconditionally.
            __w.Write("\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.Report));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/report.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-report\">Report</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.Sccm));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/sccm16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-sccm\">SCCM</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.WorkspaceOneUem));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/VMwareWorkspaceOneUEM16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-airwatch\">VMware Workspace One UEM (AirWatch)</option>\r\n                        <option value=\"");
            // WindowsComputer and WindowsComputerEventLog use different icons. The eventlog-only
            // option uses the same event.png image as the Active Directory Path eventlog option.
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.WindowsComputer));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/cok.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-windowscomputer\">Windows Computer</option>\r\n                        <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.WindowsComputerEventLog));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/event.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-windowscomputereventlog\">Windows Computer (Eventlog only)</option>\r\n                        <option value=\"");
            // Workgroup is the last option. A row with the Workgroup class near the end of the
            // form adds a deprecation notice for it.
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)ScanningTargetType.Workgroup));
            __w.Write("\" style=\"background-image: url(");
            __w.Write(LS.General.PathPrefix());
            // This literal closes the target select and writes the info balloon, whose help text
            // is held in its rel attribute. It then writes the office365error row and begins the
            // per-type rows, starting with DomainAS.
            __w.Write("images/workgroup.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" data-cy=\"select-scanning-target-workgroup\">Workgroup (Deprecated)</option>\r\n                    </select>\r\n                    &nbsp;<img align=\"absbottom\" class=\"ActiveScanning infoImageBalloon balloonoufilter\" style=\"cursor: help; margin-bottom: 6px;margin-top:5px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"LMiletra will contact your domain controllers every X number of minutes for a list of newly logged on computers and scan those computers if they haven't been scanned in the last X number of hours/days. <br/>Previously scanned computers that do not report to a domain controller again will also be rescanned every X number of hours/days.<br/><br/>This scanning type will not scan Active Directory users or groups.\">\r\n                </td>\r\n            </tr>\r\n            <tr><td> &nbsp;</td><td></td></tr>\r\n            \r\n                <!-- LAN-1897 -->\r\n                <tr class=\"office365error\">\r\n                    <td colspan=\"2\">\r\n                        <img src=\"");
            // The error icon in the office365error row uses the encoded PathPrefix, like the other
            // image src attributes built from it.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            __w.Write("images/Error32.png\" alt=\"error\"/>\r\n                        <span>Office 365 scanning only works when your scanning server is installed on a 64-bit operating system.</span>\r\n                    </td>\r\n                </tr>\r\n\r\n                <tr class=\"ActiveScanning\"><td> &nbsp;</td><td></td></tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td><label>Domain DNS name: </label></td>\r\n                    <td>");
            // Slot 0 is rendered in the DomainAS row labelled Domain DNS name. The row's class,
            // not the control, decides which target type it belongs to.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"AdsiPath\">\r\n                    <td><label >Adsi Path: </label></td>\r\n                    <td>");
            // Slot 1 is rendered in the AdsiPath row. The help balloon after it gives the expected
            // distinguished-name format.
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("&nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"<<strong>Example:</strong> OU=my organisational unit,dc=domain,dc=local\"><br class=\"clear\" /></td>\r\n                </tr>\r\n                <tr class=\"DomainNetbios\">\r\n                    <td><label>Domain (Netbios): </label></td>\r\n                    <td>");
            // Slot 2 is rendered in the DomainNetbios row.
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"Workgroup\">\r\n                    <td><label >Workgroup: </label></td>\r\n                    <td>");
            // Slot 3 is rendered in the Workgroup row. The same class name is reused on the
            // deprecation notice row in the last options table.
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("</td>\r\n                </tr>\r\n               <tr class=\"assetGroup\">\r\n                    <td><label>Asset Group: &nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that only assets that <br/>are already in the group will be scanned \"></label></td>\r\n                    <td>\r\n                        <select id=\"assetGroupSelect\" name=\"assetGroupSelect\" style=\"width: 250px;\">\r\n                            ");
            // One option is written for each row of assetGroups. Zero rows leave assetGroupSelect
            // empty. Reading a column that the table lacks throws from the DataRow indexer.
            foreach (System.Data.DataRow assetGroupRow in assetGroups.Rows)
            {
                __w.Write("\r\n                                   <option value=\"");
                // The posted value is the AssetGroupID column, and the visible text is the
                // AssetGroup column. Both are encoded because they come from data.
                __w.Write(System.Web.HttpUtility.HtmlEncode(assetGroupRow["AssetGroupID"]));
                __w.Write("\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(assetGroupRow["AssetGroup"]));
                __w.Write("</option>\r\n                               ");
            }
            __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"assetType\">\r\n                    <td><label>Asset Type: &nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that assets will only be scanned if they have this type at the moment this scan is started\"></label></td>\r\n                    <td><select id=\"assetType\" name=\"assetType\" style=\"width: 250px;\">\r\n                        ");
            // One option is written for each AssetTypes row. Each option shows the type's own icon
            // taken from the row.
            foreach (System.Data.DataRow assetTypeRow in AssetTypes.Rows)
            {
                __w.Write("\r\n                               <option value=\"");
                // The option value is the AssetType column, while the visible label comes from
                // AssetTypename, so the form posts the AssetType value rather than the name shown.
                __w.Write(System.Web.HttpUtility.HtmlEncode(assetTypeRow["AssetType"]));
                __w.Write("\" style=\"background-image: url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/");
                // The Icon column is encoded and placed directly after images/, so its value must
                // be a file name relative to that folder.
                __w.Write(System.Web.HttpUtility.HtmlEncode(assetTypeRow["Icon"]));
                __w.Write("); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(assetTypeRow["AssetTypename"]));
                __w.Write("</option>\r\n                        ");
            }
            __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"assetReport\">\r\n                    <td><label>Report: &nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that assets will only be <br/>scanned if they are already in this report\"></label></td>\r\n                    <td>\r\n                        <select id=\"report\" name=\"report\" style=\"width: 250px;\">\r\n                            ");
            // One option is written for each Reports row. Zero rows leave the report select empty.
            foreach (System.Data.DataRow reportRow in Reports.Rows)
            {
                __w.Write("\r\n                                   <option value=\"");
                // The option value is the Reportquery column, so the form posts that column's
                // content rather than the ReportName shown to the user.
                __w.Write(System.Web.HttpUtility.HtmlEncode(reportRow["Reportquery"]));
                __w.Write("\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(reportRow["ReportName"]));
                __w.Write("</option>\r\n                            ");
            }
            // This starts the AWS credential block. The "Choose existing" radio is checked by
            // default, and it shares the awsCredentials group name with the "Create a new" radio
            // written after the select.
            __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                 <tr class=\"awsinfo\">\r\n                     <td style=\"vertical-align:top;\">\r\n                         <label>Credential:</label>\r\n                     </td>\r\n                </tr> \r\n                <tr class=\"awsinfo awscredentials\">\r\n                    <td style=\"vertical-align:top;\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"radio\" id=\"existingAwsCredential\" name=\"awsCredentials\" value=\"existingAwsCredential\" style=\"margin-left: 15px;\" checked=\"checked\"/></td>\r\n                                <td><label for=\"existingAwsCredential\" style=\"margin-top: 3px;\">Choose existing:</label></td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                    <td>\r\n                        <select id=\"awsCredential\" name=\"awsCredential\" style=\"width: 250px;\">\r\n                                ");
            // One option is written for each credential in AwsCredentials. If the list is empty,
            // the select is still written with no options, and the existing-credential radio stays
            // checked.
            foreach (Credential credential in AwsCredentials)
            {
                __w.Write("\r\n                                       <option value=\"");
                // The option value is CredId, so the posted awsCredential field identifies the
                // credential by its id.
                __w.Write(System.Web.HttpUtility.HtmlEncode(credential.CredId));
                __w.Write("\"  data-cy=\"select-");
                // The data-cy attribute is "select-" followed by the CredId. For example, a CredId
                // of 7 gives select-7.
                __w.Write(System.Web.HttpUtility.HtmlEncode(credential.CredId));
                __w.Write("\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(credential.CredName));
                __w.Write("</option>\r\n                                ");
            }
            // This writes the new-credential inputs for name, access key and secret key. They
            // start with the disabled attribute, which matches the existing-credential radio being
            // checked initially. The literal then opens the region table.
            __w.Write("\r\n                            </select>\r\n\r\n                    </td>                    \r\n                </tr> \r\n                <tr class=\"awsinfo awscredentials\">\r\n                    <td style=\"vertical-align:top;\" colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"radio\" id=\"newAwsCredential\" name=\"awsCredentials\" value=\"newAwsCredential\" style=\"margin-left: 15px;\"/></td>\r\n                                <td><label for=\"newAwsCredential\" style=\"margin-top: 3px;\">Create a new AWS credential</label></td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>                    \r\n                </tr>\r\n                <tr class=\"awsinfo awscredentials\">                    \r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td> &nbsp;</td>\r\n\r\n                    <td></td>\r\n\r\n                </tr>                \r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"awscredname\" style=\"margin-left: 15px;\">Name:</label>\r\n                    </td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"awscredname\" name=\"awscredname\" style=\"width: 250px;\" maxlength=\"100\" disabled class=\"nospecialsigns\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"accesskey\" style=\"margin-left: 15px;\">Access Key:</label>                       \r\n                    </td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"accesskey\" name=\"accesskey\" autocomplete=\"off\" style=\"width: 250px\" disabled class=\"usernamecheck\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"secretkey\" style=\"margin-left: 15px;\">Secret Key:</label>                        \r\n                    </td>\r\n                    <td>\r\n                        <input type=\"password\" id=\"secretkey\" name=\"secretkey\" autocomplete=\"off\" style=\"width: 250px\" disabled/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\"><td> &nbsp;</td><td></td></tr>\r\n                <tr class=\"awsregions\">\r\n                    <td valign=\"top\">AWS Region:</td>\r\n                    <td valign=\"top\">\r\n                        <table>\r\n                            ");
            // When no regions are left to offer, a single message row is written. The loop below
            // then writes nothing, so the table holds only that row.
            if (AwsRegions.Count == 0)
            {
                __w.Write("\r\n                                <tr><td>All AWS regions have been added.</td></tr>\r\n                            ");
            }
            // Each region gets a checkbox with class awsregionchk and the id awsregionchk plus
            // RegionId. Its label's for attribute uses the same id, so clicking the label toggles
            // the box.
            foreach (AwsRegion awsregion in AwsRegions)
            {
                __w.Write("\r\n                            <tr>\r\n                                <td>\r\n                                    <input type=\"checkbox\" value=\"");
                // The checkbox value is the RegionId. The hidden awsregions input written after
                // the table starts with an empty value.
                __w.Write(System.Web.HttpUtility.HtmlEncode(awsregion.RegionId));
                __w.Write("\" class=\"awsregionchk\" id=\"awsregionchk");
                __w.Write(System.Web.HttpUtility.HtmlEncode(awsregion.RegionId));
                __w.Write("\"/>\r\n                                </td>\r\n                                <td>\r\n                                    <label for=\"awsregionchk");
                __w.Write(System.Web.HttpUtility.HtmlEncode(awsregion.RegionId));
                __w.Write("\">\r\n                                        <img width=\"16\" height=16 align=absbottom src=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("images/");
                // The region icon is encoded and appended to images/. It follows the same pattern
                // as the asset type icons.
                __w.Write(System.Web.HttpUtility.HtmlEncode(awsregion.Icon));
                __w.Write("\">&nbsp;\r\n                                        ");
                // The region name is encoded and written as the visible label text beside the
                // icon.
                __w.Write(System.Web.HttpUtility.HtmlEncode(awsregion.Name));
                __w.Write("\r\n                                    </label>\r\n                                </td>\r\n                            </tr>\r\n                        ");
            }
            // This writes the shared credential rows for the office365info, intuneinfo,
            // chromeosinfo, vmwareworkspaceoneueminfo and sccminfo types. The password and
            // show-password rows leave out chromeosinfo. It then writes the Target row, which
            // holds three alternative labels in separate cells marked by class.
            __w.Write("\r\n                    </table>\r\n                    <input type=\"hidden\" value=\"\" id=\"awsregions\" name=\"awsregions\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365info intuneinfo chromeosinfo vmwareworkspaceoneueminfo sccminfo\">\r\n                <td><label>Credential:</label></td>\r\n            </tr>\r\n            <tr class=\"office365info intuneinfo chromeosinfo vmwareworkspaceoneueminfo sccminfo\">\r\n                <td>\r\n                    <label for=\"credname\" style=\"margin-left: 15px;\">Name:</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"text\" id=\"credname\" name=\"credname\" style=\"width: 250px;\" class=\"required\" maxlength=\"100\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365info intuneinfo chromeosinfo vmwareworkspaceoneueminfo sccminfo\">\r\n                <td>\r\n                    <label for=\"username\" style=\"margin-left: 15px;\">Username:</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"text\" id=\"username\" name=\"username\" style=\"width: 250px;\" class=\"required\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365info intuneinfo vmwareworkspaceoneueminfo sccminfo\">\r\n                <td>\r\n                    <label for=\"password\" style=\"margin-left: 15px;\">Password:</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"password\" id=\"password\" name=\"password\" style=\"width: 250px;\" class=\"required\" autocomplete=\"off\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365info intuneinfo vmwareworkspaceoneueminfo sccminfo\">\r\n                <td></td>\r\n                <td>\r\n                    <input type=\"checkbox\" class=\"togglepassword\" id=\"togglepassword\"/>\r\n                    <label for=\"togglepassword\">Show password</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"Target azureSubscription office365v2info intunev2info azureadinfo\">\r\n                <td class=\"Target\"><label>Target: </label></td>\r\n                <td class=\"office365v2info intunev2info azureadinfo\" ><label>Target name: </label></td>\r\n                <td class=\"azureSubscription\"><label>Subscription ID: </label></td>\r\n                <td>");
            // Slot 4 is shared by the generic Target, the Microsoft target name and the Azure
            // subscription id. Which label applies depends on the class of each label cell, not on
            // the control.
            parameterContainer.Controls[4].RenderControl(__w);
            // The intunev2info row adds the "Save incomplete data" checkbox. The literal then goes
            // on to the Microsoft Cloud Service credential heading.
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"intunev2info\">\r\n                <td class=\"intunev2info\">\r\n                    <label>Save incomplete data: </label>\r\n                </td>\r\n                \r\n                <td>\r\n                    <input type=\"checkbox\" class=\"intunev2info\" id=\"intunev2infoAlwaysIncludeAllIntuneRecords\" name=\"intunev2infoAlwaysIncludeAllIntuneRecords\" />\r\n                    &nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help; padding-bottom: 4px;\" src=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"<This setting makes sure all Intune data always gets saved to an asset. However, Intune records with no MAC/serial-information may cause duplicate assets.\"><br class=\"clear\" />\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>&nbsp;</td>\r\n                <td></td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>\r\n                    <label>Credential: </label>\r\n                </td>\r\n            </tr>\r\n                \r\n            ");
            // The existing-credential radio and its select are written only when at least one
            // Microsoft Cloud Service credential exists. With an empty list, this whole row is
            // left out.
            if (MicrosoftCloudServiceCredentials.Count > 0)
            {
                __w.Write("\r\n                <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                    <td style=\"vertical-align:top;\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"radio\" id=\"existingMicrosoftCloudServiceCredential\" name=\"microsoftCloudServiceCredentials\"style=\"margin-left: 15px;\" checked=\"checked\"/></td>\r\n                                <td><label for=\"existingMicrosoftCloudServiceCredential\" style=\"margin-top: 3px;\">Choose existing:</label></td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                    <td>\r\n                        <select id=\"microsoftcloudservicecredentialselect\" data-cy=\"select-existing-mcs-credential\" name=\"microsoftcloudservicecredentialselect\" style=\"width: 250px;\">\r\n                            ");
                // One option is written for each credential, in the order of
                // MicrosoftCloudServiceCredentials.
                foreach (Credential credential in MicrosoftCloudServiceCredentials)
                {
                    __w.Write("\r\n                                <option value=\"");
                    // The option value is CredId, so the posted field identifies the chosen
                    // credential by its id.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(credential.CredId));
                    __w.Write("\" data-cy=\"select-credential-");
                    // Here data-cy is built from CredName rather than CredId, unlike the AWS
                    // options. For example, a credential named Tenant gives
                    // select-credential-Tenant.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(credential.CredName));
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(credential.CredName));
                    __w.Write("</option>\r\n                            ");
                }
                __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n            ");
            }
            __w.Write(" \r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td style=\"vertical-align:top;\" colspan=\"2\">\r\n                    ");
            // The same count test decides how the "create new" choice appears. With credentials
            // present it is a radio in the microsoftCloudServiceCredentials group. With none it is
            // a plain label, because there is nothing to choose between.
            if (MicrosoftCloudServiceCredentials.Count > 0)
            {
                __w.Write("\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"radio\" id=\"newMicrosoftCloudServiceCredential\" name=\"microsoftCloudServiceCredentials\"style=\"margin-left: 15px;\" data-cy=\"chk-newMicrosoftCloudServiceCredential\"/></td>\r\n                                <td><label for=\"newMicrosoftCloudServiceCredential\" style=\"margin-top: 3px;\">Create a new Microsoft Cloud Service credential</label></td>\r\n                            </tr>\r\n                        </table>\r\n                    ");
            }
            else
            {
                // The label keeps the id newMicrosoftCloudServiceCredential, so an element with
                // that id exists in both branches, though it is a radio input in one and a label
                // in the other.
                __w.Write("\r\n                        <label style=\"margin-left: 25px\" id=\"newMicrosoftCloudServiceCredential\">\r\n                            Create a new Microsoft Cloud Service credential\r\n                        </label>\r\n                    ");
            }
            __w.Write("\r\n                </td>  \r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>\r\n                    <label style=\"margin-left: 25px\">\r\n                        Credential name:\r\n                    </label>\r\n                </td>\r\n                <td>");
            // Slot 5 is rendered in the Credential name row of the Microsoft Cloud Service block.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>\r\n                    <label style=\"margin-left: 25px\">\r\n                        Application (client) ID:\r\n                    </label>\r\n                </td>\r\n                <td>");
            // Slot 6 is rendered in the Application (client) ID row.
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("</td>\r\n                <td></td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>\r\n                    <label style=\"margin-left: 25px\">\r\n                        Directory (tenant) ID:\r\n                    </label>\r\n                </td>\r\n                <td>");
            // Slot 7 is rendered in the Directory (tenant) ID row.
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\">\r\n                <td>\r\n                    <label style=\"margin-left: 25px\">Authentication type: </label>\r\n                </td>\r\n                <td>\r\n                    <select id=\"microsoftcloudserviceauthenticationselect\" data-cy=\"dropdown-authentication-type\" name=\"microsoftcloudserviceauthenticationselect\" style=\"width: 250px;\" >\r\n                        ");
            // One option is written for each AuthenticationType value returned by Enum.GetValues,
            // which orders them by their underlying values. Adding a member to the enum adds an
            // option here without any other change.
            foreach (AuthenticationType authenticationtype in ((AuthenticationType[])Enum.GetValues(typeof(AuthenticationType))).ToList())
            {
                __w.Write("                                \r\n                                <option value=\"");
                // The posted value is the member's integer value, like the target-type options.
                __w.Write(System.Web.HttpUtility.HtmlEncode((object)(int)authenticationtype));
                __w.Write("\" data-cy=\"");
                // The data-cy attribute comes from ScanningServerActions.GetDataCyValue for each
                // member, and the result is encoded before it is written.
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.CF.ScanningServerActions.GetDataCyValue(authenticationtype)));
                __w.Write("\">");
                // The visible text is the member's description from EnumExtension.GetDescription,
                // encoded.
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<AuthenticationType>(authenticationtype)));
                __w.Write("</option>\r\n                            ");
            }
            // This writes the client secret row, which is visible initially. The certificate
            // thumbprint row starts with the display-none class. Both inputs are password fields
            // with the microsoftCloudServiceCredRequiredField class. The Intune application id,
            // ChromeOS JSON key and Workspace ONE URL and API key rows follow.
            __w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo\" id=\"microsoftcloudserviceclientsecretrow\">\r\n                <td style=\"position: absolute\">\r\n                    <label for=\"microsoftcloudserviceclientsecret\" style=\"margin-left: 25px;\">Client secret:\r\n                    </label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"password\" id=\"microsoftcloudserviceclientsecret\" data-cy=\"input-cred-password\" name=\"microsoftcloudserviceclientsecret\" class=\"microsoftCloudServiceCredRequiredField\" style=\"width: 250px; float: none\" autocomplete=\"off\"/>\r\n                    <div style=\"float: inherit\">\r\n                        <input type=\"checkbox\" class=\"showsecret\" id=\"showsecret\"/>\r\n                        <label for=\"showsecret\" style=\"display: block\">Show secret</label>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"office365v2info intunev2info azureadinfo display-none\" id=\"microsoftcloudservicecertificatethumbprintrow\">\r\n                <td style=\"position: absolute\">\r\n                    <label for=\"microsoftcloudservicecertificatethumbprint\" style=\"margin-left: 22px;\">Certificate thumbprint:</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"password\" id=\"microsoftcloudservicecertificatethumbprint\" data-cy=\"input-cred-certificate-thumbprint\" name=\"microsoftcloudservicecertificatethumbprint\" class=\"microsoftCloudServiceCredRequiredField\" style=\"width: 250px; float: none\" autocomplete=\"off\"/>\r\n                    <div style=\"float: inherit\">\r\n                        <input type=\"checkbox\" class=\"showcertificatethumbprint\" id=\"showcertificatethumbprint\"/>\r\n                        <label for=\"showcertificatethumbprint\" style=\"display: block\">Show thumbprint</label>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"intuneinfo\">\r\n                <td>\r\n                    <label for=\"applicationId\">Application ID:</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"text\" id=\"applicationId\" name=\"applicationId\" style=\"width: 250px;\" class=\"microsoftCloudServiceCredRequiredField\"/>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"chromeosinfo\">\r\n                <td style=\"vertical-align: top\">\r\n                     <label for=\"jsonkey\" style=\"margin-left: 15px;\">JSON Key:</label>\r\n                </td>\r\n                <td>\r\n                    <textarea name=\"jsonKey\" id=\"jsonKey\" class=\"required json\" rows=\"13\" style=\"width: 250px\"> </textarea>\r\n                    <img class=\"jsonKeyInfoIcon\" width=\"16\" height=\"16\" title=\"\" src=\"");
            // The JSON key info icon uses the encoded PathPrefix for its src attribute.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            __w.Write("images/unknown16.png\" style=\"cursor: help; vertical-align: top;\" alt=\"\">\r\n                </td>\r\n            </tr>\r\n            <tr class=\"vmwareworkspaceoneueminfo\">\r\n                <td><label for=\"apiurlvalue\" style=\"margin-left: 15px;\">Server URL:</label></td>\r\n                <td><input type=\"text\" name=\"apiurl\" id=\"apiurl\" class=\"url required\" autocomplete=\"off\" placeholder=\"https://\" style=\"width: 250px;\"/></td>\r\n            </tr>\r\n            <tr class=\"vmwareworkspaceoneueminfo\">\r\n                <td style=\"vertical-align: top;\"><label for=\"apiurlvalue\" style=\"margin-left: 15px;\">API Key:</label></td>\r\n                <td><textarea name=\"apikey\" id=\"apikey\" class=\"required\" rows=\"13\" style=\"width: 250px\"> </textarea></td>\r\n            </tr>\r\n            <tr class=\"sccm sccminfo\">\r\n                <td><label style=\"margin-left: 15px;\" >SCCM Server: </label></td>\r\n                <td>");
            // Slot 8 is rendered in the SCCM Server row. Its balloon says the value may be an
            // FQDN, a computer name or an IP address.
            parameterContainer.Controls[8].RenderControl(__w);
            // The empty scanTime div sits between the SCCM row and the IP range rows. The IP Start
            // row follows.
            __w.Write("&nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"<FQDN, Computer Name or IP address\"><br class=\"clear\" /></td>\r\n            </tr>\r\n            <tr style=\"position:relative;\"><td>&nbsp;</td><td><div style=\"position: absolute; left:23px;margin-bottom:10px; margin-top: -15px;\" id=\"scanTime\"></div></td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP Start: </label></td>\r\n                <td>");
            // Slot 9 is the IP range start.
            parameterContainer.Controls[9].RenderControl(__w);
            __w.Write("</td>\r\n            </tr>    \r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP End: </label></td>\r\n                <td>");
            // Slot 10 is the IP range end.
            parameterContainer.Controls[10].RenderControl(__w);
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>Ping Time-out: </label></td>\r\n                <td>");
            // Slot 11 is the ping time-out. A literal "seconds" label is written right after it.
            parameterContainer.Controls[11].RenderControl(__w);
            __w.Write("<label style=\"padding: 3px;\"> seconds</label></td>\r\n            </tr>\r\n            <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td>&nbsp;</td>\r\n                <td>");
            // Slots 12 to 16 fill five unlabelled IPAddress rows, one control per row, so each of
            // them shows only with the IP range type.
            parameterContainer.Controls[12].RenderControl(__w);
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td>");
            // Slot 13 is the second of the five unlabelled IPAddress rows.
            parameterContainer.Controls[13].RenderControl(__w);
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td>");
            // Slot 14 is the third unlabelled IPAddress row.
            parameterContainer.Controls[14].RenderControl(__w);
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td>");
            // Slot 15 is the fourth unlabelled IPAddress row.
            parameterContainer.Controls[15].RenderControl(__w);
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td>");
            // Slot 16 is the last unlabelled IPAddress row.
            parameterContainer.Controls[16].RenderControl(__w);
            // This writes the description textarea, limited to 1000 characters, then the DomainAS
            // spinners. The check interval is 15 to 240 minutes and defaults to 15. The minimum
            // rescan time defaults to 20 hours and 0 days, and the maximum to 0 hours and 2 days,
            // which is 48 hours. It ends with the SSH port row.
            __w.Write("</td>\r\n            </tr>\r\n            <tr class=\"Description\">\r\n                <td style=\"vertical-align: top\">Target description:</td>\r\n                <td><textarea id=\"description\" name=\"Description\" style=\"width: 250px;height: 100px;\" class=\"nospecialsigns\" maxlength=\"1000\" data-testid=\"text-target-description\"></textarea></td>\r\n            </tr>\r\n\r\n            <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td style=\"vertical-align: top\"><label style=\"width: 225px;\">Check Interval:</label></td>\r\n                                <td>\r\n                                    <input id=\"intervalRescanSpn\" name=\"intervalRescanSpn\" class=\"spinner\" min=\"15\" max=\"240\" value=\"15\" style=\"height: 15px;\" /><label style=\"margin-top: 3px;\">&nbsp;Min(s)</label><strong id=\"domainAsIntervalError\" class=\"rred\" style=\"margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    <label style=\"width: 225px;\"><strong>Min.</strong> Time Between Scan (per Asset)</label>\r\n                                </td>\r\n                                <td>\r\n                                    <input id=\"minHourRescanSpn\" name=\"minHourRescanSpn\" class=\"spinner\" min=\"0\" max=\"24\" value=\"20\" style=\"height: 15px;\" /><label style=\"margin-right: 10px; margin-top: 3px;\">&nbsp;Hour(s)</label><input id=\"minDayRescanSpn\" name=\"minDayRescanSpn\" class=\"spinner\" min=\"0\" value=\"0\" style=\"height: 15px;\" /><label style=\"margin-top: 3px;\">&nbsp;Day(s)</label><strong id=\"minRescanError\" class=\"rred\" style=\"margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    <label style=\"width: 225px;\"><strong>Max.</strong> Time Between Scan (per Asset)</label>\r\n                                </td>\r\n                                <td>\r\n                                    <input id=\"maxHourRescanSpn\" name=\"maxHourRescanSpn\" class=\"spinner\" min=\"0\" max=\"24\" value=\"0\" style=\"height: 15px;\" /><label style=\"margin-right: 10px; margin-top: 3px;\">&nbsp;Hour(s)</label><input id=\"maxDayRescanSpn\" name=\"maxDayRescanSpn\" class=\"spinner\" min=\"0\" value=\"2\" style=\"height: 15px;\" /><label style=\"margin-top: 3px;\">&nbsp;Day(s)</label><strong id=\"maxRescanError\" class=\"rred\" style=\"margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n\r\n                <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n                <tr class=\"IPAddress\">\r\n                    <td><label style=\"width:90px;\">SSH port: </label></td>\r\n                    <td>");
            // Slot 17 is the SSH port on the IP range type.
            parameterContainer.Controls[17].RenderControl(__w);
            __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"IPAddress\">\r\n                    <td><label style=\"width:90px;\">SIP port: </label></td>\r\n                    <td>");
            // Slot 18 is the SIP port.
            parameterContainer.Controls[18].RenderControl(__w);
            // This writes the OU, site and resource group filter buttons. The hidden dummy rows
            // hold the ous, sites and resourcegroups inputs, each tagged by its axis attribute.
            // The main table then closes, and the Schedule table opens with the Monday row.
            __w.Write("</td>\r\n                </tr>\r\n                <tr class=\"addbuttons\"><td><a title=\"OU filter\" class=\"btn AddForm AddOUFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add OU Filter</a>&nbsp;<img align=\"absbottom\" class=\"infoImageBalloon balloonoufilter\"  style=\"cursor: help; margin-bottom: 5px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"IIf you add OU filters, Miletra will only scan the specified OUs and any sub-OUs contained within. <br/> Format example: OU=windows,OU=vista,DC=miletra,DC=local\"></td></tr>\r\n                <tr><td><a title=\"Site filter\" class=\"btn AddForm AddSiteFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add Site Filter</a></td></tr>\r\n            \r\n                <tr class=\"azureResourceGroup\">\r\n                    <td style=\"white-space: nowrap\">\r\n                        <a title=\"Resource group filter\" class=\"btn AddForm AddResourceGroupFilter\">\r\n                            <img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add Resource Group Filter\r\n                        </a>&nbsp;<img align=\"absbottom\" class=\"infoImageBalloon balloonsubscriptionfilter\"  style=\"cursor: help; margin-bottom: 5px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"IIf you add resource group name filters, Miletra will only scan the specified resource groups and its resources.\">\r\n                    </td>\r\n                </tr>\r\n            \r\n                <tr class=\"azureResourceGroup\"><td><div style=\"margin-bottom: 5px\"></div></td></tr>\r\n                <tr class=\"dummy\" axis=\"resourcegroupvalues\"><td><input type=\"text\" name=\"resourcegroups\"/></td></tr>\r\n                <tr class=\"dummy\" axis=\"ouvalues\"><td><input type=\"text\" name=\"ous\" /></td></tr>\r\n                <tr class=\"dummy\" axis=\"sitevalues\"><td><input type=\"text\" name=\"sites\" /></td></tr>\r\n            </table>\r\n\r\n            <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"Schedule\">\r\n            <tr><td>Target schedule:</td></tr>\r\n                <tr><td>&nbsp;</td></tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\" width=\"100\">");
            // Slots 19 to 25 are the day controls from Monday to Sunday, one per row. Each sits
            // beside a time box named txtMon through txtSun.
            parameterContainer.Controls[19].RenderControl(__w);
            __w.Write("</td>\r\n                    <td> <input type=\"text\" id=\"txtMon\" name=\"txtMon\" class=\"time\" value=\"");
            // Every day's time box starts with DefaultScanDateTime in 24-hour HH:mm form. For
            // example, 2:05 pm is written as 14:05. All seven boxes get the same value.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DefaultScanDateTime.ToString("HH:mm")));
            __w.Write("\" style=\"width: 60px;\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            // Slot 20 is the Tuesday control, paired with txtTue.
            parameterContainer.Controls[20].RenderControl(__w);
            __w.Write("</td>\r\n                    <td> <input type=\"text\" id=\"txtTue\" name=\"txtTue\" class=\"time\" value=\"");
            // txtTue gets the same HH:mm default as Monday.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DefaultScanDateTime.ToString("HH:mm")));
            __w.Write("\" style=\"width: 60px;\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            // Slot 21 is the Wednesday control, paired with txtWed.
            parameterContainer.Controls[21].RenderControl(__w);
            __w.Write("</td>\r\n                    <td><input type=\"text\" id=\"txtWed\" name=\"txtWed\" class=\"time\" value=\"");
            // txtWed gets the same HH:mm default.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DefaultScanDateTime.ToString("HH:mm")));
            __w.Write("\" style=\"width: 60px;\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            // Slot 22 is the Thursday control, paired with txtThu.
            parameterContainer.Controls[22].RenderControl(__w);
            __w.Write("</td>\r\n                    <td><input type=\"text\" id=\"txtThu\" name=\"txtThu\" class=\"time\" value=\"");
            // txtThu gets the same HH:mm default.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DefaultScanDateTime.ToString("HH:mm")));
            __w.Write("\" style=\"width: 60px;\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            // Slot 23 is the Friday control, paired with txtFri.
            parameterContainer.Controls[23].RenderControl(__w);
            __w.Write("</td>\r\n                    <td><input type=\"text\" id=\"txtFri\" name=\"txtFri\" class=\"time\" value=\"");
            // txtFri gets the same HH:mm default.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DefaultScanDateTime.ToString("HH:mm")));
            __w.Write("\" style=\"width: 60px;\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            // Slot 24 is the Saturday control, paired with txtSat.
            parameterContainer.Controls[24].RenderControl(__w);
            __w.Write("</td>\r\n                    <td><input type=\"text\" id=\"txtSat\" name=\"txtSat\" class=\"time\" value=\"");
            // txtSat gets the same HH:mm default.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DefaultScanDateTime.ToString("HH:mm")));
            __w.Write("\" style=\"width: 60px;\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td class=\"scheduleDay\">");
            // Slot 25 is the Sunday control, paired with txtSun. It is the last day row before the
            // schedule table closes.
            parameterContainer.Controls[25].RenderControl(__w);
            __w.Write("</td>\r\n                    <td><input type=\"text\" id=\"txtSun\" name=\"txtSun\" class=\"time\" value=\"");
            // txtSun gets the same HH:mm default.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DefaultScanDateTime.ToString("HH:mm")));
            __w.Write("\" style=\"width: 60px;\"/></td>\r\n                </tr>\r\n            </table>\r\n\r\n            <table style=\" margin-top: 5px;\" class=\"Recurring\">\r\n                <tr>\r\n                    <td style=\"width: 300px;\">\r\n                        <input type=\"checkbox\" id=\"chRecurring\" name=\"chRecurring\"/>\r\n                        <label for=\"chRecurring\">Recurring every </label>\r\n                        ");
            // Slot 26 goes between the chRecurring checkbox label and the minhourip select. The
            // posted interval is therefore this control's value with a unit of either Minutes or
            // Hour.
            parameterContainer.Controls[26].RenderControl(__w);
            // This writes the unit select with its two fixed options. The literal then closes the
            // Recurring table and opens the checkboxedend table.
            __w.Write("\r\n                        <select style=\"float: left; width: 77px; margin-left: 10px;\" id=\"minhourip\" name=\"minhourip\">\r\n                            <option value=\"Minutes\">Minutes</option>\r\n                            <option value=\"Hour\">Hour</option>\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n\r\n            <table style=\"margin-left: -6px; margin-top: 5px;\" class=\"checkboxedend\">\r\n            \r\n                <tr class=\"assetCollection\">\r\n                    <td>");
            // Slot 27 is rendered in the assetCollection row of the last options table.
            parameterContainer.Controls[27].RenderControl(__w);
            __w.Write("</td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\r\n                <tr class=\"enabled\">\r\n                    <td>");
            // Slot 28 is rendered in the enabled row. It is the highest index used, so the
            // container needs at least 29 children.
            parameterContainer.Controls[28].RenderControl(__w);
            // This closes the options table with the Workgroup deprecation notice row. It then
            // opens the unlimitedassetswarning table, which starts with the hide class like the
            // warning icon beside Target Type.
            __w.Write("</td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\r\n                <tr class=\"Workgroup\">\r\n                <td><p class=\"rred\" style=\"margin-left: 3px; margin-top: 10px;\">This scanning target has been deprecated. <a href=\"https://kb.example/knowledgebase/scanning-with-workgroup-scanning/\" target=\"_blank\">Read more</a></p></td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n            </table>\r\n\r\n            <table class=\"unlimitedassetswarning hide\" style=\"width: 100%; margin-bottom: 5px;\">\r\n                <tr>\r\n                    <td>\r\n                        ");
            // This executes the feature error page for the unlimited-assets feature, passing the
            // toggle's integer value as the feature query parameter. Server.Execute writes that
            // page's output to the current response.
            Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)FeatureToggle.ScanningUnlimitedAssets).ToString());
            // This literal closes the warning table, which ends the form markup that the method
            // writes.
            __w.Write("\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n    ");
        }
    }
}
