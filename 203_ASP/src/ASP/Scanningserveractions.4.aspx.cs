/*
 * Renders the edit form for one scanning target straight to an HtmlTextWriter, as a private render
 * method of a partial page class that also implements IHttpHandler. The request's type parameter
 * decides which inputs get values and which extra rows appear. It is used both as its raw string
 * and cast to LS.Enums.ScanningTargetType. Stored values come from the CurrentInformation row, and
 * the lists come from assetGroups, AssetTypes, Reports, AwsCredentials, AwsRegions, OUFilters,
 * SiteFilters and ResourceGroupFilter. Markup is written in one fixed top-to-bottom order: target
 * fields, credential rows, IP options, filters, the weekly schedule, recurrence, the enable flag
 * and a feature notice.
 */
using System;

namespace ASP
{
    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// Writes the whole form in one pass: every fragment goes to __w in document order, so
        /// moving a Write call moves that markup in the page. parameterContainer must hold at least
        /// two child controls whenever the type is "12", because that branch renders Controls[0]
        /// and Controls[1] by index. Stored values pass through HttpUtility.HtmlEncode, which
        /// writes a DBNull column as empty text.
        /// </summary>
        private void __RenderacteditscantargetFrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n        ");
            // Casting the parsed integer to the enum never fails, even for a number with no named
            // member. Only a missing or non-numeric type parameter stops rendering, because
            // int.Parse throws on null or bad text. The raw string Request["type"] is still
            // compared directly further down, so both forms of the same value steer the output.
            LS.Enums.ScanningTargetType scanTargetType = ((LS.Enums.ScanningTargetType)int.Parse((string)(base.Request["type"])));

            // True only for Office365 and Intune. Later this keeps the enabled checkbox unchecked
            // and disabled, and adds a warning icon whose text repeats the type's description
            // three times.
            var isDeprecated = new System.Collections.Generic.List<LS.Enums.ScanningTargetType>
            {
                LS.Enums.ScanningTargetType.Office365,
                LS.Enums.ScanningTargetType.Intune
            }.Contains(scanTargetType);
            // The warning image carries the unlimitedassetswarning and hide classes, the same pair
            // used on the notice table written at the very end of the form.
            __w.Write("\r\n        <table style=\"width:500px\">\r\n            <tr>\r\n                <td style=\"width:175px;\">\r\n                    <span style=\"margin-bottom: 10px;\">Target type:\r\n                        <img class=\"unlimitedassetswarning hide\" alt=\"\" src=\"");
            // Each local image path is the encoded PathPrefix followed directly by images/ and the
            // file name, with no separator added here.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            __w.Write("images/Warning16.png\" width=\"16\" height=\"16\" align=\"right\"/>\r\n                    </span>\r\n                </td>\r\n                <td>\r\n                    <div id=\"EditType\" style=\"float:left;\">\r\n                        <img alt=\"\" width=\"16\" height=\"16\" src=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            __w.Write("images/");
            // The icon file name and, two writes later, the caption both derive from
            // scanTargetType, so an integer with no matching enum member reaches GetIcon and
            // GetDescription unchanged.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ScanningTargetTypeMethods.GetIcon(scanTargetType)));
            __w.Write("\" align=\"absbottom\"/>\r\n                        <span>");
            // The description is HTML-encoded like the stored values, so any markup characters in
            // it show as text.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.ScanningTargetType>(scanTargetType)));
            // The hidden ScanningTarget input always carries the value 1, whatever the type. The
            // Target row writes three label cells meant for different kinds of target, and the
            // single input cell that follows is chosen by the type string below.
            __w.Write("</span>\r\n                    </div>\r\n                    <input type=\"hidden\" id=\"hiddenTarget\" name=\"ScanningTarget\" value=\"1\" />\r\n                    &nbsp;<img align=\"absbottom\" class=\"ActiveScanning infoImageBalloon balloonoufilter\"  style=\"cursor: help; margin-bottom: 6px;float:left;margin-left:10px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"LMiletra will contact your domain controllers every X number of minutes for a list of newly logged on computers and scan those computers if they haven't been scanned in the last X number of hours/days. <br/>Previously scanned computers that do not report to a domain controller again will also be rescanned every X number of hours/days.<br/><br/>This scanning type will not scan Active Directory users or groups.\">\r\n                </td>\r\n            </tr>\r\n            <tr><td> &nbsp;</td><td></td></tr>\r\n            <tr class=\"ActiveScanning\">\r\n            <tr class=\"ActiveScanning\"><td> &nbsp;</td><td></td></tr>\r\n            <tr class=\"Target azureSubscription office365v2info intunev2info azureadinfo\">\r\n                <td class=\"Target\"><label>Target: </label></td>\r\n                <td class=\"office365v2info intunev2info azureadinfo\"><label>Target name: </label></td>\r\n                <td class=\"azureSubscription\"><label>Subscription ID: </label></td>\r\n               ");
            // Types "7" and "10" share a lower-case target input filled from the Scantarget
            // column. Only type "7" also adds its ScheduleID as UniqueInformation here, while type
            // "10" gets it later in the Netbios row.
            if ((((string)Request["type"]) == "7") || (((string)Request["type"]) == "10"))
            {
                // The required class is only markup; nothing in this method checks that the field
                // is filled before the form is posted.
                __w.Write("<td>\r\n                   <input type=\"text\" class=\"required\" name=\"target\" style=\"width: 250px;\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Scantarget"]));
                __w.Write("\"  />\r\n                    ");
                // Nested inside the outer test, so it only runs when the type is already known to
                // be "7" or "10".
                if (((string)Request["type"]) == "7")
                {
                    __w.Write("\r\n                        <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["ScheduleID"]));
                    __w.Write("\" />\r\n                    ");
                }
                __w.Write("\r\n                </td>\r\n                ");
            }
            // Types "14", "19", "20" and "21" get an input named Target with a capital T, filled
            // from the Name column rather than Scantarget. No type string matches both this test
            // and the one above, so the row holds at most one input cell.
            if ((((string)Request["type"]) == "19" || ((string)Request["type"]) == "20" || ((string)Request["type"]) == "14" || ((string)Request["type"]) == "21"))
            {
                __w.Write("<td>\r\n                    <input type=\"text\" class=\"required\" name=\"Target\" style=\"width: 250px;\" data-cy=\"txt-target-name\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Name"]));
                __w.Write("\"  />\r\n                </td>\r\n                ");
            }
            __w.Write("\r\n            </tr>\r\n            <tr class=\"intunev2info\">\r\n                ");
            // Only IntuneV2 gets the Save incomplete data checkbox; for every other type the
            // intunev2info row is written with no cells.
            if ((scanTargetType == LS.Enums.ScanningTargetType.IntuneV2))
            {
                __w.Write("\r\n\r\n                <td class=\"intunev2info\">\r\n                    <label>Save incomplete data:</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"checkbox\" class=\"intunev2info\" name=\"intunev2infoAlwaysIncludeAllIntuneRecords\"\r\n                         ");
                // The box is checked only when the column's text is exactly "True", which is what
                // a boolean true gives from ToString; false or DBNull leaves it unchecked. A
                // browser posts a checkbox only when it is checked, so an unchecked box is simply
                // absent from the submitted form.
                if ((CurrentInformation["AlwaysIncludeAllIntuneRecords"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
                __w.Write(" />\r\n                    &nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help; padding-bottom: 4px;\" src=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"<This setting makes sure all Intune data always gets saved to an asset. However, Intune records with no MAC/serial-information may cause duplicate assets.\"><br class=\"clear\" />\r\n                </td>\r\n                ");
            }
            __w.Write("\r\n            </tr>\r\n            <tr class=\"DomainAS\">\r\n                <td><label>Domain DNS name: </label></td>\r\n                ");
            // Type "1" fills the DNS name and builds UniqueInformation from the domain and the
            // upper-cased NetBIOS name. For example, Domainname corp.local and Netbiosname corp
            // give corp.local(CORP). The hidden input is written inside the row but outside any
            // td.
            if ((((string)Request["type"]) == "1"))
            {
                __w.Write("\r\n                <td><input type=\"text\" class=\"required dns\" name=\"DomDNS\" style=\"width: 250px;\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Domainname"]));
                __w.Write("\"/></td>\r\n                <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Domainname"]));
                __w.Write("(");
                // ToString before ToUpper turns a DBNull value into an empty string, which would
                // give corp.local() in the example above instead of throwing.
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Netbiosname"].ToString().ToUpper()));
                __w.Write(")\" />\r\n                ");
            }
            __w.Write("\r\n            </tr>\r\n            <tr class=\"AdsiPath\">\r\n                <td><label >Adsi Path: </label></td>\r\n                <td>\r\n                    <input type=\"text\" class=\"required adsi\" name=\"adsi\" style=\"width: 250px;\" value=\"");
            // The Adsi input is written for every type, but it is filled from Scantarget only for
            // types "8", "9" and "11"; any other type leaves it empty.
            if ((((string)Request["type"]) == "8" || ((string)Request["type"]) == "9" || ((string)Request["type"]) == "11"))
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Scantarget"]));
            }
            __w.Write("\" data-testid=\"text-adsi\"/>&nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help; padding-bottom: 4px;\" src=\"/images/unknown16.png\" width=\"16\" height=\"16\" rel=\"<<strong>Example:</strong> OU=my organisational unit,dc=domain,dc=local\"><br class=\"clear\" />\r\n                ");
            // Of the ADSI types, only "8" adds its ScheduleID as UniqueInformation here; "11",
            // like "10", adds its ScheduleID in the Netbios row below.
            if ((((string)Request["type"]) == "8"))
            {
                __w.Write("\r\n                        <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["ScheduleID"]));
                __w.Write("\" />\r\n                    ");
            }
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            \r\n            <tr class=\"DomainNetbios\">\r\n                <td><label>Domain");
            // The label reads Domain/Workgroup (Netbios) for types 7 and 10 and Domain (Netbios)
            // for all others. This test parses the type again instead of comparing strings, so it
            // throws on the same bad input as the first parse.
            if ((int.Parse((string)(Request["type"])) == 7 || int.Parse((string)(Request["type"])) == 10))
            {
                __w.Write("/Workgroup");
            }
            __w.Write(" (Netbios): </label></td>\r\n                <td>\r\n                    <input type=\"text\" class=\"required netbios\" name=\"Netbiosdomain\" style=\"width: 250px;\" value=\"");
            // The Netbios input value comes from the Netbiosdomain column for types "7", "8", "9",
            // "10" and "11". It comes from the Netbiosname column for type "1", and stays empty
            // for every other type.
            if ((((string)Request["type"]) == "8"
    ) 
           || (((string)Request["type"]) == "7") 
           || (((string)Request["type"]) == "9") 
           || (((string)Request["type"]) == "10") 
           || (((string)Request["type"]) == "11")
    )
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Netbiosdomain"]));
            }
            else if ((((string)Request["type"]) == "1"))
            {
                // Type "1" writes Netbiosname here as stored, while its UniqueInformation above
                // uses the upper-cased form of the same column.
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Netbiosname"]));
            }
            __w.Write("\" data-testid=\"text-domain-netbios\"/>\r\n                    ");
            // Types "10" and "11" carry their ScheduleID in this row. Among the type strings
            // tested in the target, ADSI and Netbios rows, each matches exactly one
            // UniqueInformation branch, so the form carries only one such hidden value for them.
            if ((((string)Request["type"]) == "10" || ((string)Request["type"]) == "11"))
            {
                __w.Write("\r\n                    <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["ScheduleID"]));
                __w.Write("\" />\r\n                    ");
            }
            __w.Write("\r\n                </td>\r\n\r\n            </tr>\r\n            <tr class=\"Workgroup\">\r\n                <td><label >Workgroup: </label></td>\r\n                ");
            // Type "2" writes the workgroup name twice, as the visible value and as
            // UniqueInformation. The hidden copy keeps the value loaded from the row even if the
            // visible box is edited.
            if ((Request["type"] == "2"))
            {
                __w.Write("\r\n                <td><input type=\"text\" name=\"workgroup\" class=\"required\" style=\"width: 230px;\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Workgroup"]));
                __w.Write("\" /> <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Workgroup"]));
                __w.Write("\" /></td>\r\n                ");
            }
            __w.Write("\r\n            </tr>\r\n            <tr class=\"assetGroup\">\r\n                <td><label>Asset Group:  <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that only assets that <br/>are already in the group will be scanned \"></label></td>\r\n                ");
            // Only type "4" lists asset groups. The option whose AssetGroupID text equals the
            // stored AssetGroupID is marked selected; if none match, the browser shows the first
            // option.
            if ((Request["type"] == "4"))
            {
                __w.Write("\r\n                <td>\r\n                    <select id=\"assetGroupSelect\" name=\"assetGroupSelect\" style=\"width: 250px;\">\r\n                        ");
                // assetGroups must be set when the type is "4", since foreach over a null table
                // throws; an empty table yields a select with no options.
                foreach (System.Data.DataRow dataRow in assetGroups.Rows)
                {
                    // Both branches write the same option apart from the bare selected attribute.
                    // Comparing through ToString means an integer ID 7 in one place and the text 7
                    // in the other still match.
                    if ((CurrentInformation["AssetGroupID"].ToString() == dataRow["AssetGroupID"].ToString()))
                    {
                        __w.Write("\r\n                            <option value=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["AssetGroupID"]));
                        __w.Write("\"  selected >");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["AssetGroup"]));
                        __w.Write("</option>\r\n                        ");
                    }
                    else
                    {
                        __w.Write("\r\n                               <option value=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["AssetGroupID"]));
                        __w.Write("\"   >");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["AssetGroup"]));
                        __w.Write("</option>\r\n                        ");
                    }
                }
                // Types "4", "5" and "6" all put AssetGroupScanID into UniqueInformation, each in
                // its own row, so only one of them is written for any request.
                __w.Write("   \r\n                    </select>\r\n                    <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["AssetGroupScanID"]));
                __w.Write("\" />\r\n                </td>\r\n                ");
            }
            __w.Write("\r\n            </tr>\r\n            <tr class=\"assetType\">\r\n                <td><label>Asset Type:  <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that assets will only be scanned if they have this type at the moment this scan is started\"></label></td>\r\n                ");
            // Only type "5" lists asset types, and AssetTypes is read only in that case.
            if ((Request["type"] == "5"))
            {
                __w.Write("\r\n                <td>\r\n                    \r\n                    <select id=\"assetType\" name=\"assetType\"  style=\"width: 250px;\">\r\n                    ");
                // Each option's background image is the row's Icon file under images/, and the
                // option's value and selected test both use the AssetType column, while
                // AssetTypename is only the caption.
                foreach (System.Data.DataRow dataRow in AssetTypes.Rows)
                {
                    __w.Write("\r\n                        <option value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["AssetType"]));
                    __w.Write("\" ");
                    // Matching is by text, so a stored AssetType with surrounding spaces or a
                    // different format selects nothing and the first option shows.
                    if ((CurrentInformation["AssetType"].ToString() == dataRow["AssetType"].ToString()))
                    {
                        __w.Write("selected=\"selected\"");
                    }
                    __w.Write(" style=\"background-image: url(");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["Icon"]));
                    __w.Write("); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["AssetTypename"]));
                    __w.Write("</option>\r\n                    ");
                }
                __w.Write("\r\n                    </select>\r\n                    <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["AssetGroupScanID"]));
                __w.Write("\" />\r\n                </td>\r\n                ");
            }
            __w.Write("\r\n            </tr>\r\n            <tr class=\"assetReport\">\r\n                <td><label>Report: <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"PPlease keep in mind that assets will only be <br/>scanned if they are already in this report\"></label></td>\r\n                ");
            // Only type "6" lists reports, and Reports is read only in that case.
            if ((Request["type"] == "6"))
            {
                __w.Write("\r\n                <td>\r\n                    <select id=\"report\" name=\"report\"  style=\"width: 250px;\">\r\n                        ");
                foreach (System.Data.DataRow dataRow in Reports.Rows)
                {
                    // Reports are keyed by Reportquery: the stored Report value must equal a row's
                    // Reportquery text for that option to be preselected, and ReportName is only
                    // the caption.
                    if ((CurrentInformation["Report"].ToString() == dataRow["Reportquery"].ToString()))
                    {
                        __w.Write("\r\n                               <option value=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["Reportquery"]));
                        __w.Write("\" selected>");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["ReportName"]));
                        __w.Write("</option>\r\n                        ");
                    }
                    else
                    {
                        __w.Write("\r\n                               <option value=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["Reportquery"]));
                        __w.Write("\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["ReportName"]));
                        __w.Write("</option>\r\n                        ");
                    }
                }
                __w.Write("\r\n                    </select>\r\n                    <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["AssetGroupScanID"]));
                __w.Write("\" />\r\n                </td>\r\n                ");
            }
            __w.Write("\r\n            </tr>\r\n            ");
            // Type "12" writes the AWS section: a choice of existing credentials, two child
            // controls rendered in place from parameterContainer, disabled fields for a new
            // credential, and a region list.
            if ((Request["type"] == "12"))
            {
                __w.Write("\r\n                <tr class=\"awsinfo\">\r\n                     <td style=\"vertical-align:top;\">\r\n                         <label>Credential:</label>\r\n                     </td>\r\n                </tr> \r\n                <tr class=\"awsinfo awscredentials\">\r\n                    <td style=\"vertical-align:top;\">\r\n                        ");
                // Controls[0] renders its own markup into __w right here, so it appears at the
                // start of the cell, before the Choose existing text.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("Choose existing: \r\n                    </td>\r\n                    <td>\r\n                        <select id=\"awsCredential\" name=\"awsCredential\" style=\"width: 250px;\">\r\n                                ");
                // Each credential becomes one option whose value and data-cy attribute are built
                // from CredId; for example, CredId 5 gives value 5 and data-cy select-5.
                foreach (LS.Models.Credential data in AwsCredentials)
                {
                    __w.Write("\r\n                                       <option value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(((object)(data.CredId))));
                    __w.Write("\" data-cy=\"select-");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(((object)(data.CredId))));
                    __w.Write("\" ");
                    // The stored CredId and each entry's CredId are compared as text, so at most
                    // the entries with an equal id carry selected.
                    if ((CurrentInformation["CredId"].ToString() == data.CredId.ToString()))
                    {
                        __w.Write("selected=\"selected\"");
                    }
                    __w.Write(" >");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(data.CredName));
                    __w.Write("</option>\r\n                                ");
                }
                __w.Write("\r\n                            </select>\r\n\r\n                    </td>                    \r\n                </tr> \r\n                <tr class=\"awsinfo awscredentials\">\r\n                    <td style=\"vertical-align:top;\" colspan=\"2\"> \r\n                        ");
                // Controls[1] renders ahead of the Create a new AWS credential text. The name,
                // access key and secret key inputs after it are written disabled and without a
                // value, so they start empty and browsers do not submit them while they stay
                // disabled.
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("Create a new AWS credential\r\n                    </td>                    \r\n                </tr>\r\n                <tr class=\"awsinfo awscredentials\">                    \r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td> &nbsp;</td>\r\n\r\n                    <td></td>\r\n\r\n                </tr>                \r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"credname\" style=\"margin-left: 15px;\">Name:</label>\r\n                    </td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"editcredname\" name=\"editcredname\" style=\"width: 250px;\" maxlength=\"100\" disabled class=\"nospecialsigns\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"accesskey\" style=\"margin-left: 15px;\">Access Key:</label>                       \r\n                    </td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"editaccesskey\" name=\"editaccesskey\" autocomplete=\"off\" style=\"width: 250px\" disabled class=\"usernamecheck\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\">\r\n                    <td>\r\n                        <label for=\"secretkey\" style=\"margin-left: 15px;\">Secret Key:</label>                        \r\n                    </td>\r\n                    <td>\r\n                        <input type=\"password\" id=\"editsecretkey\" name=\"editsecretkey\" autocomplete=\"off\" style=\"width: 250px\" disabled/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"awsinfo\"><td> &nbsp;</td><td></td></tr>\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n                <tr class=\"awsregions\">\r\n                    <td>AWS Region:</td>\r\n                    <td>\r\n                        <select id=\"awsregions\" name=\"awsregions\" style=\"width: 250px;\">\r\n                            ");
                // Each region option shows its Icon as a background image, and AwsRegions is read
                // only for type "12".
                foreach (LS.Models.AWS.AwsRegion data in AwsRegions)
                {
                    __w.Write("\r\n                                <option value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(((object)(data.RegionId))));
                    __w.Write("\" style=\"background-image: url(");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(data.Icon));
                    __w.Write("); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" ");
                    // Regions are matched on RegionId text. When none matches, no option carries
                    // selected and the first region shows.
                    if ((CurrentInformation["RegionId"].ToString() == data.RegionId.ToString()))
                    {
                        __w.Write("selected=\"selected\"");
                    }
                    __w.Write(">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(data.Name));
                    __w.Write("</option>\r\n                            ");
                }
                __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n            ");
            }
            // Type "13" shows the stored credential name with the MicrosoftCloudConnection icon
            // and an edit link that opens the credentials page in a new window. The name is
            // display text here, not an input, so it is not posted back with the form.
            if ((Request["type"] == "13"))
            {
                __w.Write("\r\n                <tr>\r\n                    <td>Credential:</td>\r\n                    <td>\r\n                        <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("images/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetIcon(LS.Enums.CredentialType.MicrosoftCloudConnection)));
                __w.Write("\" align=\"absbottom\"/>\r\n                        ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                __w.Write("\r\n                        <a href=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("Scanning/Credentials/\" target=\"_blank\">edit</a>\r\n                    </td>\r\n                </tr>\r\n            ");
            }
            // Types "19", "20" and "21" show their credential row only when Credname holds
            // non-whitespace text, and add a spacer row first. A DBNull name becomes empty text
            // through ToString and hides the row. Types 13, 15, 16, 17 and 18 show it
            // unconditionally, even with an empty name.
            if (((Request["type"] == "19") && !string.IsNullOrWhiteSpace((CurrentInformation["Credname"].ToString()))))
            {
                __w.Write("\r\n                <tr>\r\n                    <td>&nbsp;</td>\r\n                    <td></td>\r\n                </tr>\r\n                <tr>\r\n                    <td>Credential:</td>\r\n                    <td>\r\n                        <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("images/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetIcon(LS.Enums.CredentialType.Office365V2)));
                __w.Write("\" align=\"absbottom\"/>\r\n                        ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                __w.Write("\r\n                        <a href=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("Scanning/Credentials/\" target=\"_blank\">edit</a>\r\n                    </td>\r\n                </tr>\r\n            ");
            }
            // Type "15" writes the same credential row with the ActiveDirectoryModule icon.
            if ((Request["type"] == "15"))
            {
                __w.Write("\r\n                <tr>\r\n                    <td>Credential:</td>\r\n                    <td>\r\n                        <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("images/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetIcon(LS.Enums.CredentialType.ActiveDirectoryModule)));
                __w.Write("\" align=\"absbottom\"/>\r\n                        ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                __w.Write("\r\n                        <a href=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("Scanning/Credentials/\" target=\"_blank\">edit</a>\r\n                    </td>\r\n                </tr>\r\n            ");
            }
            // Type "20" uses the same Office365V2 icon and the same non-whitespace test as type
            // "19".
            if (((Request["type"] == "20") && !string.IsNullOrWhiteSpace((CurrentInformation["Credname"].ToString()))))
            {
                __w.Write("\r\n                <tr>\r\n                    <td>&nbsp;</td>\r\n                    <td></td>\r\n                </tr>\r\n                <tr>\r\n                    <td>Credential:</td>\r\n                    <td>\r\n                        <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("images/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetIcon(LS.Enums.CredentialType.Office365V2)));
                __w.Write("\" align=\"absbottom\"/>\r\n                        ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                __w.Write("\r\n                        <a href=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("Scanning/Credentials/\" target=\"_blank\">edit</a>\r\n                    </td>\r\n                </tr>\r\n            ");
            }
            // Type "21" differs from "19" and "20" only in using the Office365 credential icon.
            if (((Request["type"] == "21") && !string.IsNullOrWhiteSpace((CurrentInformation["Credname"].ToString()))))
            {
                __w.Write("\r\n                <tr>\r\n                    <td>&nbsp;</td>\r\n                    <td></td>\r\n                </tr>\r\n                <tr>\r\n                    <td>Credential:</td>\r\n                    <td>\r\n                        <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("images/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetIcon(LS.Enums.CredentialType.Office365)));
                __w.Write("\" align=\"absbottom\"/>\r\n                        ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                __w.Write("\r\n                        <a href=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("Scanning/Credentials/\" target=\"_blank\">edit</a>\r\n                    </td>\r\n                </tr>\r\n            ");
            }
            // Type "16" writes the credential row with the GoogleWorkspace icon.
            if (((Request["type"] == "16")))
            {
                __w.Write("\r\n                <tr>\r\n                    <td>Credential:</td>\r\n                    <td>\r\n                        <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("images/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetIcon(LS.Enums.CredentialType.GoogleWorkspace)));
                __w.Write("\" align=\"absbottom\"/>\r\n                        ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                __w.Write("\r\n                        <a href=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("Scanning/Credentials/\" target=\"_blank\">edit</a>\r\n                    </td>\r\n                </tr>\r\n            ");
            }
            // Type "17" writes the credential row with the AirWatch icon.
            if (((Request["type"] == "17")))
            {
                __w.Write("\r\n                <tr>\r\n                    <td>Credential:</td>\r\n                    <td>\r\n                        <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("images/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetIcon(LS.Enums.CredentialType.AirWatch)));
                __w.Write("\" align=\"absbottom\"/>\r\n                        ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                __w.Write("\r\n                        <a href=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("Scanning/Credentials/\" target=\"_blank\">edit</a>\r\n                    </td>\r\n                </tr>\r\n            ");
            }
            // Type "18" writes the credential row with the Sccm icon plus the SCCM server input,
            // in one branch.
            if (((Request["type"] == "18")))
            {
                __w.Write("\r\n            <tr>\r\n                <td>Credential:</td>\r\n                <td>\r\n                    <img alt=\"\" width=\"16\" height=\"16\" src=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("images/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.CredentialTypeMethods.GetIcon(LS.Enums.CredentialType.Sccm)));
                __w.Write("\" align=\"absbottom\"/>\r\n                    ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Credname"]));
                __w.Write("\r\n                    <a href=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                __w.Write("Scanning/Credentials/\" target=\"_blank\">edit</a>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"sccm\">\r\n                <td><label >SCCM Server: </label></td>\r\n                <td>\r\n                    <input type=\"text\" class=\"required sccm\" name=\"sccmserver\" style=\"width: 250px;\" value=\"");
                // The server input is filled from the Name column, the same column that types 14,
                // 19, 20 and 21 use for their target name.
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Name"]));
                __w.Write("\" data-cy=\"input-sccm-server\" />&nbsp;&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help; padding-bottom: 4px;\" src=\"/images/unknown16.png\" width=\"16\" height=\"16\" rel=\"<FQDN, Computer Name or IP address\"><br class=\"clear\" />\r\n                </td>\r\n            </tr>\r\n        ");
            }
            // The scanTimeEdit div is written empty for every type.
            __w.Write("\r\n            <tr style=\"position:relative;\"><td>&nbsp;</td><td><div style=\"\" id=\"scanTimeEdit\"></div></td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP Start: </label></td>\r\n                ");
            // The IP Start input cell and its hidden range value exist only for IpRange; for other
            // types that row has a label and no input cell. The IP End, ping time-out and port
            // inputs further down are written for every type and only left empty.
            if ((scanTargetType == LS.Enums.ScanningTargetType.IpRange))
            {
                __w.Write("\r\n                <td><input type=\"text\" name=\"IpStart\" id=\"IpstartEdit\"  style=\"width: 250px;\" class=\"required ipv4 startip\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["IpStart"].ToString().Trim()));
                __w.Write("\"  /></td>\r\n                <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["IpStart"]));
                __w.Write("-");
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["IpEnd"]));
                __w.Write("\" style=\"width: 230px;\"/>\r\n                ");
            }
            __w.Write("\r\n            </tr>    \r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP End: </label></td>\r\n                <td><input type=\"text\" id=\"IpendEdit\" name=\"Ipend\" style=\"width: 250px;\" class=\"required ipv4 endip\" value=\"");
            // IP End, and on the next row the ping time-out, are filled only when the type string
            // is "3", so their columns are read only then.
            if ((((string)Request["type"]) == "3"))
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["IpEnd"]));
            }
            __w.Write("\"/></td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>Ping Time-out: </label></td>\r\n                <td><input type=\"text\" class=\"required digits\" name=\"PingTimeout\" id=\"PingTimeoutEdit\" value=\"");
            if ((((string)Request["type"]) == "3"))
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["PingTimeout"]));
            }
            // The description is filled from the Description column for every type, so that column
            // must exist in the row whatever the type.
            __w.Write("\" style=\"width:55px;\" MaxLength=\"5\" /><label style=\"padding: 3px;\">seconds</label></td>\r\n            </tr>\r\n            <tr class=\"Description\">\r\n                <td style=\"vertical-align: top\">Target description: </td>\r\n                <td><textarea id=\"description\" name=\"Description\" style=\"width: 250px;height: 100px;\" class=\"nospecialsigns\" maxlength=\"1000\" data-testid=\"text-target-description\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["Description"]));
            __w.Write("</textarea></td>\r\n            </tr>\r\n\r\n            ");
            // ActiveScanning adds the check interval and the minimum and maximum rescan spinners,
            // all derived from second counts stored in CurrentInformation.
            if (scanTargetType == LS.Enums.ScanningTargetType.ActiveScanning)
            {
                __w.Write("\r\n                <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td style=\"vertical-align: top\"><label style=\"width: 225px;\">Check Interval:</label></td>\r\n                                <td>\r\n                                    <input id=\"intervalRescanSpn\" name=\"intervalRescanSpn\" class=\"spinner\" min=\"15\" max=\"240\" style=\"height: 15px;\" value=\"");
                // The interval is stored in seconds and shown in whole minutes by integer
                // division: 900 shows 15, and 930 also shows 15. The spinner's own bounds are 15
                // and 240.
                __w.Write(System.Web.HttpUtility.HtmlEncode(((object)(LS.Utils.FixDbNull<int>(CurrentInformation["IntervalInSeconds"])/60))));
                __w.Write("\"/><label style=\"margin-top: 3px;\">&nbsp;Min(s)</label><strong id=\"domainAsIntervalError\" class=\"rred\" style=\"margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    <label style=\"width: 225px;\"><strong>Min.</strong> Time Between Scan (per Asset)</label>\r\n                                </td>\r\n                                <td>\r\n                                    ");
                // TimeSpan splits the seconds into components, and only Days and Hours are shown.
                // For example, 90000 seconds is 1 day 1 hour, and 5400 seconds shows 0 days 1
                // hour, dropping the 30 minutes. Hours is always 0 to 23, within the spinner's max
                // of 24.
                global::System.TimeSpan ts = new System.TimeSpan(0, 0, LS.Utils.FixDbNull<int>(CurrentInformation["MinRescanTimeInSeconds"]));
                __w.Write("\r\n                                    <input id=\"minHourRescanSpn\" name=\"minHourRescanSpn\" class=\"spinner\" min=\"0\" max=\"24\" style=\"height: 15px;\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(((object)(ts.Hours))));
                __w.Write("\"/><label style=\"margin-right: 10px; margin-top: 3px;\">&nbsp;Hour(s)</label><input id=\"minDayRescanSpn\" name=\"minDayRescanSpn\" class=\"spinner\" min=\"0\" style=\"height: 15px;\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(((object)(ts.Days))));
                __w.Write("\"/><label style=\"margin-top: 3px;\">&nbsp;Day(s)</label><strong id=\"minRescanError\" class=\"rred\" style=\"margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"DomainAS\">\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    <label style=\"width: 225px;\"><strong>Max.</strong> Time Between Scan (per Asset)</label>\r\n                                </td>\r\n                                <td>\r\n                                    ");
                // The maximum uses the same split as the minimum, so any minutes or seconds in
                // MaxRescanTimeInSeconds are not shown either.
                global::System.TimeSpan ts2 = new System.TimeSpan(0, 0, LS.Utils.FixDbNull<int>(CurrentInformation["MaxRescanTimeInSeconds"]));
                __w.Write("\r\n                                    <input id=\"maxHourRescanSpn\" name=\"maxHourRescanSpn\" class=\"spinner\" min=\"0\" max=\"24\" style=\"height: 15px;\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(((object)(ts2.Hours))));
                __w.Write("\"/><label style=\"margin-right: 10px; margin-top: 3px;\">&nbsp;Hour(s)</label><input id=\"maxDayRescanSpn\" name=\"maxDayRescanSpn\" class=\"spinner\" min=\"0\" style=\"height: 15px;\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(((object)(ts2.Days))));
                __w.Write("\"/><label style=\"margin-top: 3px;\">&nbsp;Day(s)</label><strong id=\"maxRescanError\" class=\"rred\" style=\"margin-left: 10px\"></strong>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            ");
            }
            __w.Write("\r\n\r\n            <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td>&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"chPing\" id=\"chPingId\" ");
            // The five IP option checkboxes are checked only for type "3", and only when their
            // column's text is exactly "True". For other types each box is written unchecked
            // without reading its column.
            if ((Request["type"] == "3"))
            {
                if ((CurrentInformation["DontPing"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write(" />\r\n                    <label for=\"dntpingchk\">Don't ping</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"savePingedId\" id=\"chSavePingedId\" \r\n                    ");
            if ((Request["type"] == "3"))
            {
                if ((CurrentInformation["SavePingedIP"].ToString() == "True"))
                {
                    __w.Write(" \r\n                                checked=\"checked\"\r\n                          ");
                }
            }
            __w.Write("/>\r\n                    <label for=\"SavePing\">Save pinged IP</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"chWindows\" id=\"chWindowsId\" ");
            if ((Request["type"] == "3"))
            {
                if ((CurrentInformation["IPIgnoreWindows"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write("/>\r\n                    <label for=\"IgnWindows\">Ignore Windows</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"chNewWindowsOnly\" id=\"chNewWindowsOnlyId\" ");
            if ((Request["type"] == "3"))
            {
                if ((CurrentInformation["IPIgnoreKnownWindows"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write("/>\r\n                    <label for=\"NewWindows\">Scan New Windows Only</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"chNoSSH\"  ");
            if ((Request["type"] == "3"))
            {
                if ((CurrentInformation["NoSSH"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write(" />\r\n                    <label for=\"noSSH\"> No SSH</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label style=\"width:90px;\">SSH port: </label></td>\r\n                <td><input type=\"text\"  class=\"required digits\" name=\"SSHport\" value=\"");
            // The SSH and SIP ports are filled from their columns only for type "3"; the inputs
            // are written for every type and stay empty otherwise.
            if ((Request["type"] == "3"))
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["SSHport"]));
            }
            __w.Write("\"  style=\"width:30px;\" /></td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label style=\"width:90px;\">SIP port: </label></td>\r\n                <td><input type=\"text\"  class=\"required digits\" name=\"SIPport\" value=\"");
            if ((Request["type"] == "3"))
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["SIPport"]));
            }
            __w.Write("\"  style=\"width:60px;\" /></td>\r\n            </tr>\r\n            ");
            // ActiveScanning also gets one text input per stored OU filter and site filter, each
            // with a delete link. These are followed by two rows of class dummy whose inputs are
            // named ous and sites.
            if (scanTargetType == LS.Enums.ScanningTargetType.ActiveScanning)
            {
                __w.Write("\r\n                <tr><td><a title=\"OU filter\" class=\"btn AddForm AddOUFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add OU Filter</a>&nbsp;<img align=\"absbottom\" class=\"infoImageBalloon balloonoufilter\"  style=\"cursor: help; margin-bottom: 8px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"IIf you add OU filters, Miletra will only scan the specified OUs and any sub-OUs contained.<br/> Format example: OU=vista,OU=windows,DC=miletra,DC=local\"></td></tr>\r\n            \r\n                ");
                // OUFilters and SiteFilters are read only for ActiveScanning. For that type an
                // empty table writes just its Add button row and no filter inputs.
                foreach (System.Data.DataRow dataRow in OUFilters.Rows)
                {
                    __w.Write("\r\n                    <tr ><td>OU Filter</td><td><input type=\"text\" name=\"OUFilter\" style=\"width: 230px;\" class=\"OUFilter nospecialsigns\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["OU"]));
                    __w.Write("\"/>&nbsp;<a href=\"#\" class=\"deleteinputfieldrow\"><img src=\"../../images/delete16.png\"/></a></td></tr>\r\n                ");
                }
                __w.Write("\r\n\r\n                <tr><td><a title=\"Site filter\" class=\"btn AddForm AddSiteFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add Site Filter</a></td></tr>\r\n            \r\n                ");
                foreach (System.Data.DataRow dataRow in SiteFilters.Rows)
                {
                    __w.Write("\r\n                    <tr><td>Site Filter</td><td><input type=\"text\" name=\"SiteFilter\" style=\"width: 230px;\" class=\"SiteFilter nospecialsigns\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dataRow["Sitename"]));
                    __w.Write("\"/> <a href=\"#\" class=\"deleteinputfieldrow\">&nbsp;<img src=\"../../images/delete16.png\"/></a></td></tr>\r\n                ");
                }
                __w.Write("\r\n\r\n                <tr class=\"dummy\" axis=\"ouvalues\"><td><input type=\"text\" name=\"ous\" /></td></tr>\r\n                <tr class=\"dummy\" axis=\"sitevalues\"><td><input type=\"text\" name=\"sites\" /></td></tr>\r\n            ");
            }
            // ResourceExplorer gets its own filter list, read from ResourceGroupFilter only for
            // that type.
            if ((scanTargetType == LS.Enums.ScanningTargetType.ResourceExplorer))
            {
                __w.Write("\r\n                <tr class=\"azureResourceGroup\">\r\n                    <td style=\"white-space: nowrap\">\r\n                        <a title=\"Resource group filter\" class=\"btn AddForm AddResourceGroupFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add Resource Group Filter</a>&nbsp;<img align=\"absbottom\" class=\"infoImageBalloon balloonsubscriptionfilter\"  style=\"cursor: help; margin-bottom: 8px;\" src=\"/images/unknown16.png\" width=\"12\" height=\"12\" rel=\"IIf you add resource group name filters, Miletra will only scan the specified resource groups and its resources.\">\r\n                    </td>\r\n                </tr>\r\n                \r\n                ");
                // Each string in Filters becomes its own input named ResourceGroupFilter, so the
                // posted form repeats that name once per filter, in list order.
                foreach (string resourceGroupFilter in ResourceGroupFilter.Filters)
                {
                    __w.Write("\r\n                    <tr>\r\n                        <td>Resource Group Filter</td>\r\n                        <td><input type=\"text\" name=\"ResourceGroupFilter\" style=\"width: 230px;\" class=\"ResourceGroupFilter nospecialsigns\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(resourceGroupFilter));
                    __w.Write("\"/>&nbsp;<a href=\"#\" class=\"deleteinputfieldrow\"><img src=\"../../images/delete16.png\"/></a></td>\r\n                    </tr>\r\n                ");
                }
                __w.Write("\r\n            \r\n                <tr class=\"dummy\" axis=\"resourcegroupvalues\"><td><input type=\"text\" name=\"resourcegroups\"/></td></tr>\r\n                <tr><td><div style=\"margin-bottom: 5px\"></div></td></tr>\r\n            ");
            }
            // The schedule table repeats the same three tests for each of the seven days, Day1 for
            // Monday through Day7 for Sunday, with the times in Day1Time to Day7Time.
            __w.Write("\r\n        </table>\r\n    \r\n        <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"Schedule\">\r\n        <tr><td>Target schedule:</td></tr>\r\n            <tr><td>&nbsp;</td></tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\" width=\"100\"><input id=\"chMon\" type=\"checkbox\" ");
            // The day checkbox is disabled when the row has a Recurring column whose text is
            // "True". The Columns.Contains test keeps the lookup from throwing when that column is
            // absent, as a DataRow indexer does for an unknown name. The other column reads in
            // this method have no such guard, so their columns must exist whenever their branch
            // runs.
            if (((CurrentInformation.Table.Columns.Contains("Recurring")) && (CurrentInformation["Recurring"].ToString() == "True")))
            {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write(" name=\"chMon\" ");
            // Days are checked and times filled only when IsShowScheduleAll is true; otherwise
            // both stay blank and the DayN columns are not read at all.
            if (IsShowScheduleAll)
            {
                if ((CurrentInformation["Day1"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write("/>\r\n                    <label for=\"chMon\">Monday</label>\r\n                </td>\r\n                <td> <input type=\"text\" style=\"width: 60px;\" id=\"txtMon\" name=\"txtMon\" class=\"time\" value=\"");
            if (IsShowScheduleAll)
            {
                // The stored time is parsed from its text and rewritten as 24-hour HH:mm, so
                // 14:05:00 on any date shows 14:05. DateTime.Parse uses the current culture and
                // throws on empty text, which is what a DBNull column gives. Every DayNTime must
                // therefore hold a parsable time whenever IsShowScheduleAll is true.
                __w.Write(System.Web.HttpUtility.HtmlEncode(DateTime.Parse((CurrentInformation["Day1Time"].ToString())).ToString("HH:mm")));
            }
            __w.Write("\"  />\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\" width=\"100\"><input id=\"chTue\" type=\"checkbox\" ");
            if (((CurrentInformation.Table.Columns.Contains("Recurring")) && (CurrentInformation["Recurring"].ToString() == "True")))
            {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write(" name=\"chTue\" ");
            if (IsShowScheduleAll)
            {
                if ((CurrentInformation["Day2"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write("/>\r\n                    <label for=\"chTue\">Tuesday</label>\r\n                </td>\r\n                <td> <input type=\"text\" style=\"width: 60px;\" id=\"txtTue\" name=\"txtTue\" class=\"time\" value=\"");
            if (IsShowScheduleAll)
            {
                // Tuesday reads Day2 and Day2Time; each later day moves one index on in the same
                // way.
                __w.Write(System.Web.HttpUtility.HtmlEncode(DateTime.Parse((CurrentInformation["Day2Time"].ToString())).ToString("HH:mm")));
            }
            __w.Write("\" />\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\" width=\"100\"><input id=\"chWed\" type=\"checkbox\" ");
            if (((CurrentInformation.Table.Columns.Contains("Recurring")) && (CurrentInformation["Recurring"].ToString() == "True")))
            {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write(" name=\"chWed\" ");
            if (IsShowScheduleAll)
            {
                if ((CurrentInformation["Day3"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write("/>\r\n                    <label for=\"chWed\">Wednesday</label>\r\n                </td>\r\n                <td><input type=\"text\" style=\"width: 60px;\" id=\"txtWed\" name=\"txtWed\" class=\"time\" value=\"");
            if (IsShowScheduleAll)
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(DateTime.Parse((CurrentInformation["Day3Time"].ToString())).ToString("HH:mm")));
            }
            __w.Write("\" /></td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\" width=\"100\"><input id=\"chThu\" type=\"checkbox\" ");
            if (((CurrentInformation.Table.Columns.Contains("Recurring")) && (CurrentInformation["Recurring"].ToString() == "True")))
            {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write(" name=\"chThu\" ");
            if (IsShowScheduleAll)
            {
                if ((CurrentInformation["Day4"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write("/>\r\n                    <label for=\"chThu\">Thursday</label>\r\n                </td>\r\n                <td><input type=\"text\" style=\"width: 60px;\" id=\"txtThu\" name=\"txtThu\" class=\"time\" value=\"");
            if (IsShowScheduleAll)
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(DateTime.Parse((CurrentInformation["Day4Time"].ToString())).ToString("HH:mm")));
            }
            __w.Write("\" /></td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\" width=\"100\"><input id=\"chFri\" type=\"checkbox\" ");
            if (((CurrentInformation.Table.Columns.Contains("Recurring")) && (CurrentInformation["Recurring"].ToString() == "True")))
            {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write(" name=\"chFri\" ");
            if (IsShowScheduleAll)
            {
                if ((CurrentInformation["Day5"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write("/>\r\n                    <label for=\"chFri\">Friday</label>\r\n                </td>\r\n                <td><input type=\"text\" style=\"width: 60px;\" id=\"txtFri\" name=\"txtFri\" class=\"time\" value=\"");
            if (IsShowScheduleAll)
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(DateTime.Parse((CurrentInformation["Day5Time"].ToString())).ToString("HH:mm")));
            }
            __w.Write("\" /></td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\" width=\"100\"><input id=\"chSat\" type=\"checkbox\" ");
            if (((CurrentInformation.Table.Columns.Contains("Recurring")) && (CurrentInformation["Recurring"].ToString() == "True")))
            {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write(" name=\"chSat\" ");
            if (IsShowScheduleAll)
            {
                if ((CurrentInformation["Day6"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write("/>\r\n                    <label for=\"chSat\">Saturday</label>\r\n                </td>\r\n                <td><input type=\"text\" style=\"width: 60px;\" id=\"txtSat\" name=\"txtSat\" class=\"time\" value=\"");
            if (IsShowScheduleAll)
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(DateTime.Parse((CurrentInformation["Day6Time"].ToString())).ToString("HH:mm")));
            }
            __w.Write("\" /></td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\" width=\"100\"><input id=\"chSun\" type=\"checkbox\" ");
            if (((CurrentInformation.Table.Columns.Contains("Recurring")) && (CurrentInformation["Recurring"].ToString() == "True")))
            {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write(" name=\"chSun\" ");
            if (IsShowScheduleAll)
            {
                if ((CurrentInformation["Day7"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write("/>\r\n                    <label for=\"chSun\">Sunday</label>\r\n                </td>\r\n                <td><input type=\"text\" style=\"width: 60px;\" id=\"txtSun\" name=\"txtSun\" class=\"time\" value=\"");
            if (IsShowScheduleAll)
            {
                // Sunday ends the sequence with Day7Time under the same IsShowScheduleAll
                // condition and parse rule as the other days.
                __w.Write(System.Web.HttpUtility.HtmlEncode(DateTime.Parse((CurrentInformation["Day7Time"].ToString())).ToString("HH:mm")));
            }
            __w.Write("\" /></td>\r\n            </tr>\r\n        </table>\r\n        \r\n        <table style=\" margin-top: 5px;\" class=\"Recurring\">\r\n            <tr>\r\n                <td style=\"width: 300px;\">\r\n                    ");
            // Types "10" and "11" get no recurring checkbox, though the Recurring every label is
            // still written. For them the interval and unit come from EveryXValue and EveryX
            // below.
            if ((((string)Request["type"]) != "10" && ((string)Request["type"]) != "11"))
            {
                __w.Write(" \r\n                        <input type=\"checkbox\" id=\"chRecurring\" name=\"chRecurring\" style=\"margin-left: 1px;\"  ");
                // Because && stops early, the unguarded Recurring lookup runs only when
                // IsShowScheduleRecurring is true.
                if ((IsShowScheduleRecurring && CurrentInformation["Recurring"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
                __w.Write("/>\r\n                    ");
            }
            __w.Write("\r\n                    <label for=\"chRecurring\">Recurring every</label>\r\n                    <input type=\"text\" name=\"txtRecurr\" class=\"number\" min=\"1\" value=\"");
            // The interval value is WaitTime when IsShowScheduleRecurring is set, otherwise
            // EveryXValue for types 10 and 11, otherwise empty. IsShowScheduleRecurring wins even
            // for those two types.
            if ((IsShowScheduleRecurring))
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["WaitTime"]));
            }
            else if ((((string)Request["type"]) == "10" || ((string)Request["type"]) == "11"))
            {
                __w.Write(System.Web.HttpUtility.HtmlEncode(CurrentInformation["EveryXValue"]));
            }
            __w.Write("\" style=\"float:left;margin-left: 10px; width: 35px;\" autocomplete=\"off\"/>\r\n                    <select style=\" width: 77px; margin-left: 10px;\" name=\"minhourip\">\r\n                        <option value=\"Minutes\" ");
            // Under IsShowScheduleRecurring the Minutes flag picks exactly one option: Minutes
            // when true, Hours when false. For types 10 and 11 the EveryX letter picks it, M for
            // Minutes and H for Hours. Any other letter, or any other type, selects none, and the
            // browser shows Minutes as the first option.
            if ((IsShowScheduleRecurring))
            {
                if ((LS.Utils.FixDbNull<bool>(CurrentInformation["Minutes"])))
                {
                    __w.Write(" selected=\"selected\" ");
                }
            }
            else if ((((string)Request["type"]) == "10" || ((string)Request["type"]) == "11"))
            {
                if ((CurrentInformation["EveryX"].ToString() == "M"))
                {
                    __w.Write(" selected=\"selected\" ");
                }
            }
            __w.Write(">Minutes</option>\r\n                        <option value=\"Hour\" ");
            // The Hours test is the negation of the Minutes test above, which is why the two
            // options can never both carry selected under IsShowScheduleRecurring.
            if ((IsShowScheduleRecurring))
            {
                if ((!LS.Utils.FixDbNull<bool>(CurrentInformation["Minutes"])))
                {
                    __w.Write(" selected=\"selected\" ");
                }
            }
            else if ((((string)Request["type"]) == "10" || ((string)Request["type"]) == "11"))
            {
                if ((CurrentInformation["EveryX"].ToString() == "H"))
                {
                    __w.Write(" selected=\"selected\" ");
                }
            }
            __w.Write(">Hours</option>\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n\r\n\r\n        <table style=\"margin-left: -3px; margin-top: 5px;\" class=\"checkboxedend\">\r\n            <tr class=\"assetCollection\">\r\n                <td><input type=\"checkbox\"  name=\"chDNSg\"  ");
            // Use DNS name is checked only for types "4", "5" and "6", and only when the DNS
            // column's text is "True".
            if ((((string)Request["type"]) == "4" || ((string)Request["type"]) == "5" || ((string)Request["type"]) == "6"))
            {
                if ((CurrentInformation["DNS"].ToString() == "True"))
                {
                    __w.Write(" checked=\"checked\" ");
                }
            }
            __w.Write("/>\r\n                    <label>Use DNS name</label>\r\n                </td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n            <tr class=\"enabled\">\r\n                <td>\r\n                    <input type=\"checkbox\" id=\"enabled\" name=\"enabled\" ");
            // Deprecated types never show the target as enabled, whatever Enabled holds, and their
            // box is disabled, so a browser does not post the enabled field for them. For other
            // types the box mirrors Enabled being "True".
            if (((!isDeprecated) && (CurrentInformation["Enabled"].ToString() == "True")))
            {
                __w.Write(" checked=\"checked\" ");
            }
            if ((isDeprecated))
            {
                __w.Write(" disabled=\"disabled\" ");
            }
            __w.Write(" />\r\n                    <label for=\"enabled\">Enable this scanning target</label>\r\n                    ");
            // The deprecation balloon inserts the type's description three times, the last
            // followed by V2, so the message follows whichever of the two deprecated types is
            // shown.
            if (isDeprecated)
            {
                __w.Write("\r\n                    <img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/warning-orange16.png\" width=\"14\" height=\"14\" class=\"verySmallLeftMargin infoImageBalloon\" rel=\"1The ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.ScanningTargetType>(scanTargetType)));
                __w.Write(" credential authentication method has changed.\r\n                    All ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.ScanningTargetType>(scanTargetType)));
                __w.Write(" scanning targets <strong>will no longer be available from July 2021</strong>. We highly recommend that you create new <strong>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription<LS.Enums.ScanningTargetType>(scanTargetType)));
                __w.Write(" V2</strong> scanning targets using the <strong>Microsoft Cloud Service</strong> credentials instead.\"/>\r\n                    ");
            }
            // The Workgroup notice row is written for every type; this method does not decide
            // whether it is shown.
            __w.Write("\r\n                </td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n            <tr class=\"Workgroup\">\r\n                <td><p class=\"rred\" style=\"margin-left: 3px; margin-top: 10px;\">This scanning target has been deprecated. <a href=\"https://www.vendor.example/knowledgebase/scanning-with-workgroup-scanning/\" target=\"_blank\">Read more</a></p></td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n        </table>\r\n\r\n        <table class=\"unlimitedassetswarning hide\">\r\n            <tr>\r\n                <td colspan=\"3\">\r\n                    ");
            // HttpServerUtility.Execute runs FeatureError.aspx inside the current request, with
            // the query string feature=13, and writes that page's output to the current response.
            // 13.ToString() simply yields the text 13.
            this.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 13.ToString());
            __w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
        }
    }
}
