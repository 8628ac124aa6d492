/*
 * Renders the HTML body of a role form on a page class whose own logic lives in its base type. One
 * render method writes a required role-name text box and then a grid of permission checkboxes. A
 * General column sits on the left, and a Helpdesk permissions column plus a Helpdesk Agent Access
 * block sit on the right. Every checkbox takes its id and name from the integer value of a
 * Permission enum member, and its label text and icon come from that enum value. Two feature
 * toggles decide whether two extra rows appear in the General column.
 */
using System.Web.UI;
using Miletra.FeatureToggles;
using Enums = LS.Enums;
using Extensions = LS.Extensions;
using General = LS.General;

namespace ASP
{
    public partial class configuration_helpdeskusers_helpdeskusersactions_aspx : global::configuration_HelpdeskUsers_HelpdeskUsersActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// Render callback that writes the whole form to the supplied writer in three Write calls,
        /// with two toggle-guarded calls in between. Each checkbox's id and name are the literal
        /// prefix permission_ joined to the member's integer value. If a member had the value 5,
        /// the field would post as permission_5, and its label's for attribute would point at the
        /// same id. Renumbering an enum member therefore changes the posted field name, and any
        /// reader of the submitted form must use the same scheme.
        /// </summary>
        private void __Renderfrmaddpermission(HtmlTextWriter writer, Control parameterContainer)
        {
            // Opens the outer tables and writes the role-name input, which is marked only by a
            // required class. It then writes the VIEWPAGE checkbox, the only enabled box in the
            // General column, with every dependent permission nested under it as a disabled box.
            // Browsers leave disabled inputs out of a form post, so these boxes submit nothing
            // unless client code clears their disabled attribute. The bare disabled form and
            // disabled="disabled" behave the same in HTML. Icon file names and descriptions are
            // HTML-encoded, while the PathPrefix result is inserted as is.
            writer.Write(@"
        <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px"">
            <tr>
                <td><label for=""name"">Role name:</label></td>
                <td><input type=""text"" id=""name"" name=""name"" class=""required"" style=""width: 200px;""/></td>
            </tr>
        </table>
        <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px"">
            <tr>
                <td style=""vertical-align: top;"">
                    <table>
                       <tr><td colspan=""2""><strong>General</strong></td></tr>
                       <tr><td colspan=""2""><div style=""height: 3px;"">&nbsp;</div></td></tr>
                       <tr>
                            <td valign=""top""><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.VIEWPAGE + @""" name=""permission_"+(int)Enums.Permission.VIEWPAGE+@"""/></td>
                            <td>
                                <label for=""permission_" + (int)Enums.Permission.VIEWPAGE + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.VIEWPAGE)) + @""" alt=""""/><strong>&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.VIEWPAGE)) + @"</strong></label>
                                <br class=""clear""/>
                                <table>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.HELPDESKPAGE + @""" name=""permission_" + (int)Enums.Permission.HELPDESKPAGE + @""" disabled/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.HELPDESKPAGE + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.HELPDESKPAGE)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.HELPDESKPAGE)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.QUEUEREPORTPAGE + @""" name=""permission_" + (int)Enums.Permission.QUEUEREPORTPAGE + @""" disabled/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.QUEUEREPORTPAGE + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.QUEUEREPORTPAGE)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.QUEUEREPORTPAGE)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.ASSETSPAGE + @""" name=""permission_" + (int)Enums.Permission.ASSETSPAGE + @""" disabled/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.ASSETSPAGE + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.ASSETSPAGE)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.ASSETSPAGE)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.USERSPAGE + @""" name=""permission_" + (int)Enums.Permission.USERSPAGE + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.USERSPAGE + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.USERSPAGE)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.USERSPAGE)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.GRAPHSPAGE + @""" name=""permission_" + (int)Enums.Permission.GRAPHSPAGE + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.GRAPHSPAGE + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.GRAPHSPAGE)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.GRAPHSPAGE)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.VIEWCUSTOMVIEWSPAGE + @""" name=""permission_" + (int)Enums.Permission.VIEWCUSTOMVIEWSPAGE + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.VIEWCUSTOMVIEWSPAGE + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.VIEWCUSTOMVIEWSPAGE)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.VIEWCUSTOMVIEWSPAGE)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.ADMINISTRATORPAGE + @""" name=""permission_" + (int)Enums.Permission.ADMINISTRATORPAGE + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.ADMINISTRATORPAGE + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.ADMINISTRATORPAGE)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.ADMINISTRATORPAGE)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.TOOLSPAGE + @""" name=""permission_" + (int)Enums.Permission.TOOLSPAGE + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.TOOLSPAGE + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.TOOLSPAGE)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.TOOLSPAGE)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.VIEWCOLLECTOR + @""" name=""permission_" + (int)Enums.Permission.VIEWCOLLECTOR + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.VIEWCOLLECTOR + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.VIEWCOLLECTOR)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.VIEWCOLLECTOR)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.INVENTORY + @""" name=""permission_" + (int)Enums.Permission.INVENTORY + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.INVENTORY + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.INVENTORY)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.INVENTORY)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td valign=""top""><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.REPORTSPAGE + @""" name=""permission_" + (int)Enums.Permission.REPORTSPAGE + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.REPORTSPAGE + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.REPORTSPAGE)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.REPORTSPAGE)) + @"</label>
                                        <br class=""clear""/>
                                            <table>
                                                <tr>
                                                    <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.ADVREPORT + @""" name=""permission_" + (int)Enums.Permission.ADVREPORT + @""" disabled=""disabled""/></td>
                                                    <td><label for=""permission_" + (int)Enums.Permission.ADVREPORT + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.ADVREPORT)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.ADVREPORT)) + @"</label></td>
                                                </tr>
                                            </table>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td valign=""top""><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.HARDWAREDEPLOY + @""" name=""permission_" + (int)Enums.Permission.HARDWAREDEPLOY + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.HARDWAREDEPLOY + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.HARDWAREDEPLOY)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.HARDWAREDEPLOY)) + @"</label>
                                        <br class=""clear""/>
                                            <table>
                                                <tr>
                                                    <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.HARDWAREWIZARD + @""" name=""permission_" + (int)Enums.Permission.HARDWAREWIZARD + @""" disabled=""disabled""/></td>
                                                    <td><label for=""permission_" + (int)Enums.Permission.HARDWAREWIZARD + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.HARDWAREWIZARD)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.HARDWAREWIZARD)) + @"</label></td>
                                                </tr>
                                            </table>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td valign=""top""><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.USERDEPLOYPACKAGES + @""" name=""permission_" + (int)Enums.Permission.USERDEPLOYPACKAGES + @""" disabled/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.USERDEPLOYPACKAGES + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.USERDEPLOYPACKAGES)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.USERDEPLOYPACKAGES)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.SMARTPLUGINSPLUGINS + @""" name=""permission_" + (int)Enums.Permission.SMARTPLUGINSPLUGINS + @""" disabled/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.SMARTPLUGINSPLUGINS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.SMARTPLUGINSPLUGINS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.SMARTPLUGINSPLUGINS)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.ADVUSERPERMISSIONS + @""" name=""permission_" + (int)Enums.Permission.ADVUSERPERMISSIONS + @""" disabled/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.ADVUSERPERMISSIONS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.ADVUSERPERMISSIONS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.ADVUSERPERMISSIONS)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.VIEWASSETS + @""" name=""permission_" + (int)Enums.Permission.VIEWASSETS + @""" disabled/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.VIEWASSETS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.VIEWASSETS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.VIEWASSETS)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td valign=""top""><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.VIEWDISCOVERY + @""" name=""permission_" + (int)Enums.Permission.VIEWDISCOVERY + @""" disabled/></td>
                                        <td>
                                            <label for=""permission_" + (int)Enums.Permission.VIEWDISCOVERY + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.VIEWDISCOVERY)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.VIEWDISCOVERY)) + @"</label>
                                            <br class=""clear""/>
                                            <table>
                                                <tr>
                                                    <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.RUNDISCOVERYJOBS + @""" name=""permission_" + (int)Enums.Permission.RUNDISCOVERYJOBS + @""" disabled/></td>
                                                    <td><label for=""permission_" + (int)Enums.Permission.RUNDISCOVERYJOBS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.RUNDISCOVERYJOBS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.RUNDISCOVERYJOBS)) + @"</label></td>
                                                </tr>
                                            </table>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.VIEWCHANGES + @""" name=""permission_" + (int)Enums.Permission.VIEWCHANGES + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.VIEWCHANGES + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.VIEWCHANGES)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.VIEWCHANGES)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.UPLOADFILES + @""" name=""permission_" + (int)Enums.Permission.UPLOADFILES + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.UPLOADFILES + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.UPLOADFILES)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.UPLOADFILES)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.SENDREPORTSSEQUELLA + @""" name=""permission_" + (int)Enums.Permission.SENDREPORTSSEQUELLA + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.SENDREPORTSSEQUELLA + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.SENDREPORTSSEQUELLA)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.SENDREPORTSSEQUELLA)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.ON_DEMAND + @""" name=""permission_" + (int)Enums.Permission.ON_DEMAND + @""" disabled=""disabled""/></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.ON_DEMAND + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.ON_DEMAND)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.ON_DEMAND)) + @"</label></td>
                                    </tr>
                                    ");
            // The LAPS row is added only when both toggles are true. If either toggle is false, no
            // checkbox with this permission's name is rendered, so the form never posts that
            // field. This Write must come after the first Write and before the closing Write,
            // because the first string ends with the nested table of General sub-permissions still
            // open. Rows written outside that window would land outside the table.
            if (FeatureTogglesProvider.IsLapsEnabled && FeatureTogglesProvider.IsViewLapsEnabled)
            {
                // Writes one more disabled sub-permission row in the same shape as the others. It
                // takes the same id, name, icon and description built from the enum value, and its
                // label also carries a fixed title tooltip. The row goes into the still-open
                // nested table, so it appears after the ON_DEMAND row and before the risk insights
                // row when that row is also enabled.
                writer.Write(@"
                                        <tr>
                                            <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.VIEWLAPSPASSWORDS + @""" name=""permission_" + (int)Enums.Permission.VIEWLAPSPASSWORDS + @""" disabled=""disabled""/></td>
                                            <td><label for=""permission_" + (int)Enums.Permission.VIEWLAPSPASSWORDS + @""" title=""Local Administrator Password Solution""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.VIEWLAPSPASSWORDS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.VIEWLAPSPASSWORDS)) + @"</label></td>
                                        </tr>
                                    ");
            }
            // A single toggle controls the risk insights row, checked separately from the LAPS
            // pair, so either row can appear without the other. When both are on, the order is the
            // LAPS row first and then this row. When this toggle is off, the permission has no
            // checkbox and the form never posts that field.
            if (FeatureTogglesProvider.IsRiskInsightsDashboardEnabled)
            {
                // Writes the risk insights row as another disabled checkbox inside the open nested
                // General table. It uses the same permission_ plus integer id and name scheme, and
                // the same encoded icon and description, as the fixed rows.
                writer.Write(@"
                                        <tr>
                                            <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.VIEWRISKINSIGHTS + @""" name=""permission_" + (int)Enums.Permission.VIEWRISKINSIGHTS + @""" disabled=""disabled""/></td>
                                            <td><label for=""permission_" + (int)Enums.Permission.VIEWRISKINSIGHTS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.VIEWRISKINSIGHTS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.VIEWRISKINSIGHTS)) + @"</label></td>
                                        </tr>
                                    ");
            }
            // Closes the nested General table and its cells left open by the first Write, then
            // builds the right-hand column. The enabled helpdesk boxes run from VIEWHELPDESK
            // through GLOBALSETTINGS. The settings-related boxes nested under GLOBALSETTINGS are
            // all rendered disabled, so like the General sub-items they post nothing while
            // disabled. HELPDESKACCESS sits alone in its own enabled block below. The nesting only
            // groups boxes on screen, and nothing in this method links a nested box's state to its
            // parent's. The string ends by closing every table opened in the first Write.
            writer.Write(@"
                                </table>
                            </td>
                        </tr>

                       <tr><td colspan=""2""></td></tr>
                    </table>
                </td>
                <td style=""vertical-align: top; border-left: solid 1px #ddd;"">
                    <table>
                        <tr><td colspan=""2""><strong>Helpdesk permissions <span style=""color: tomato"">(Agents Only)</span></strong></td></tr>
                        <tr><td colspan=""2""></td></tr>
                       <tr>
                            <td colspan=""2"">
                                <table>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.VIEWHELPDESK + @""" name=""permission_" + (int)Enums.Permission.VIEWHELPDESK + @""" /></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.VIEWHELPDESK + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.VIEWHELPDESK)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.VIEWHELPDESK)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.CREATETICKETS + @""" name=""permission_" + (int)Enums.Permission.CREATETICKETS + @""" /></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.CREATETICKETS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.CREATETICKETS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.CREATETICKETS)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.VIEWOTHERTICKETS + @""" name=""permission_" + (int)Enums.Permission.VIEWOTHERTICKETS + @""" /></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.VIEWOTHERTICKETS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.VIEWOTHERTICKETS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.VIEWOTHERTICKETS)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EDITOTHERTICKETS + @""" name=""permission_" + (int)Enums.Permission.EDITOTHERTICKETS + @""" /></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.EDITOTHERTICKETS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EDITOTHERTICKETS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EDITOTHERTICKETS)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.VIEWTICKETDETAIL + @""" name=""permission_" + (int)Enums.Permission.VIEWTICKETDETAIL + @""" /></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.VIEWTICKETDETAIL + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.VIEWTICKETDETAIL)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.VIEWTICKETDETAIL)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.CLOSETICKETS + @""" name=""permission_" + (int)Enums.Permission.CLOSETICKETS + @""" /></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.CLOSETICKETS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.CLOSETICKETS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.CLOSETICKETS)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EMAILUSERS + @""" name=""permission_" + (int)Enums.Permission.EMAILUSERS + @""" /></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.EMAILUSERS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EMAILUSERS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EMAILUSERS)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.DELETETICKETS + @""" name=""permission_" + (int)Enums.Permission.DELETETICKETS + @""" /></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.DELETETICKETS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.DELETETICKETS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.DELETETICKETS)) + @"</label></td>
                                    </tr>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.MERGETICKETS + @""" name=""permission_" + (int)Enums.Permission.MERGETICKETS + @""" /></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.MERGETICKETS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.MERGETICKETS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.MERGETICKETS)) + @"</label></td>
                                    </tr>
                                    <tr valign=""top"">
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.GLOBALSETTINGS + @""" name=""permission_" + (int)Enums.Permission.GLOBALSETTINGS + @""" /></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.GLOBALSETTINGS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.GLOBALSETTINGS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.GLOBALSETTINGS)) + @"</label>
                                                <br class=""clear""/>
                                                <table>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.ASSIGNCANNED + @""" name=""permission_" + (int)Enums.Permission.ASSIGNCANNED + @""" disabled/></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.ASSIGNCANNED + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.ASSIGNCANNED)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.ASSIGNCANNED)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EDITCANNED + @""" name=""permission_" + (int)Enums.Permission.EDITCANNED + @""" disabled=""disabled"" /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.EDITCANNED + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EDITCANNED)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EDITCANNED)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EDITCATEGORIES + @""" name=""permission_" + (int)Enums.Permission.EDITCATEGORIES + @""" disabled=""disabled"" /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.EDITCATEGORIES + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EDITCATEGORIES)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EDITCATEGORIES)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EDITMAILTEMPLATES + @""" name=""permission_" + (int)Enums.Permission.EDITMAILTEMPLATES + @""" disabled=""disabled"" /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.EDITMAILTEMPLATES + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EDITMAILTEMPLATES)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EDITMAILTEMPLATES)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EDITQUEUES + @""" name=""permission_" + (int)Enums.Permission.EDITQUEUES + @""" disabled=""disabled"" /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.EDITQUEUES + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EDITQUEUES)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EDITQUEUES)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EDITSLA + @""" name=""permission_" + (int)Enums.Permission.EDITSLA + @""" disabled=""disabled"" /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.EDITSLA + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EDITSLA)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EDITSLA)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EDITSETTINGS + @""" name=""permission_" + (int)Enums.Permission.EDITSETTINGS + @""" disabled=""disabled"" /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.EDITSETTINGS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EDITSETTINGS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EDITSETTINGS)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.HIDEAGENTS + @""" name=""permission_" + (int)Enums.Permission.HIDEAGENTS + @""" disabled=""disabled"" /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.HIDEAGENTS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.HIDEAGENTS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.HIDEAGENTS)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.SETASUPPORTAGENT + @""" name=""permission_" + (int)Enums.Permission.SETASUPPORTAGENT + @""" disabled=""disabled"" /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.SETASUPPORTAGENT + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.SETASUPPORTAGENT)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.SETASUPPORTAGENT)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EDITTICKETTYPES + @""" name=""permission_" + (int)Enums.Permission.EDITTICKETTYPES + @""" disabled=""disabled"" /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.EDITTICKETTYPES + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EDITTICKETTYPES)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EDITTICKETTYPES)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EDITTEAMS + @""" name=""permission_" + (int)Enums.Permission.EDITTEAMS + @""" disabled=""disabled"" /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.EDITTEAMS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EDITTEAMS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EDITTEAMS)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EMAILPARSING + @""" name=""permission_" + (int)Enums.Permission.EMAILPARSING + @""" disabled /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.EMAILPARSING + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EMAILPARSING)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EMAILPARSING)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.MANAGEINSTANCESFAVOURITESVIEW + @""" name=""permission_" + (int)Enums.Permission.MANAGEINSTANCESFAVOURITESVIEW + @""" disabled /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.MANAGEINSTANCESFAVOURITESVIEW + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.MANAGEINSTANCESFAVOURITESVIEW)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.MANAGEINSTANCESFAVOURITESVIEW)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.HIDESHARINGPANEL + @""" name=""permission_" + (int)Enums.Permission.HIDESHARINGPANEL + @""" disabled /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.HIDESHARINGPANEL + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.HIDESHARINGPANEL)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.HIDESHARINGPANEL)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.HIDEUSERDETAILS + @""" name=""permission_" + (int)Enums.Permission.HIDEUSERDETAILS + @""" disabled /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.HIDEUSERDETAILS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.HIDEUSERDETAILS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.HIDEUSERDETAILS)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EDITCUSTOMFIELDS + @""" name=""permission_" + (int)Enums.Permission.EDITCUSTOMFIELDS + @""" disabled /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.EDITCUSTOMFIELDS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EDITCUSTOMFIELDS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EDITCUSTOMFIELDS)) + @"</label></td>
                                                    </tr>
                                                    <tr>
                                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.EDITAUTOMATIONS + @""" name=""permission_" + (int)Enums.Permission.EDITAUTOMATIONS + @""" disabled /></td>
                                                        <td><label for=""permission_" + (int)Enums.Permission.EDITAUTOMATIONS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.EDITAUTOMATIONS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.EDITAUTOMATIONS)) + @"</label></td>
                                                    </tr>
                                                </table>
                                            </td>
                                        </tr>
                                </table>
                            </td>
                        </tr>

                        <tr><td colspan=""2""></td></tr>
                        <tr><td colspan=""2""><strong>Helpdesk Agent Access</strong></td></tr>
                        <tr><td colspan=""2""></td></tr>
                        <tr>
                            <td colspan=""2"">
                                <table>
                                    <tr>
                                        <td><input type=""checkbox"" id=""permission_" + (int)Enums.Permission.HELPDESKACCESS + @""" name=""permission_" + (int)Enums.Permission.HELPDESKACCESS + @""" /></td>
                                        <td><label for=""permission_" + (int)Enums.Permission.HELPDESKACCESS + @"""><img width=""16"" height=""16"" align=""absbottom"" src=""" + General.PathPrefix() + @"images/" + Server.HtmlEncode(Enums.PermissionMethods.GetIcon(Enums.Permission.HELPDESKACCESS)) + @""" alt="""">&nbsp;" + Server.HtmlEncode(Extensions.EnumExtension.GetDescription(Enums.Permission.HELPDESKACCESS)) + @"</label></td>
                                    </tr>
                                </table>
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
        </table>
    ");
        }
    }
}
