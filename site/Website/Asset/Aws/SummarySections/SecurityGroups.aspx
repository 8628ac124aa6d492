<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Aws_SecurityGroups" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS.Models.AWS" %>

<% if (InstanceSecurityGroups.Count > 0) { %>
<tr>
    <td valign="top">
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <thead>
                <tr class="sml">
                    <% if (hasAwsSecurityGroupPermissions) { %>
                    <td valign="middle" class="tblcell"></td>
                    <td valign="middle" class="tblcell"></td>
                    <% } %>
                    <td valign="middle" class="tblcell">ID</td>
                    <td valign="middle" class="tblcell">Name</td>
                    <td valign="middle" class="tblcell">Last Changed</td>
                    <td valign="middle" class="tblcell" width="100%">&nbsp;</td>

                </tr>
            </thead>
            <% if (!(Licence.HasAccessToFeatures())) { %>
        </table>
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <tr>
                <td>
                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Licensing.Feature.MANAGE_AWS); %>
                </td>
            </tr>
        </table>
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <% } else { %>
            <% int count = 0;
            foreach (AwsInstanceSecurityGroup instanceSecurityGroup in InstanceSecurityGroups)
            {
               foreach (AwsSecurityGroup securityGroup in instanceSecurityGroup.AwsSecurityGroups)
               {%>
            <tr class="<% if (securityGroup.AwsSecurityGroupPermissions.Count > 0) { %>collapsableRow <% } %><% if (count % 2 == 0) { %>ne<% } %>">
                <% if (hasAwsSecurityGroupPermissions) { %>
                <td class="lef">
                    <% if (securityGroup.AwsSecurityGroupPermissions.Count > 0) { %>
                    <img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" class="toggleBtn" data-expanded="0" />
                    <% } %>
                </td>
                <% } %>
                <td width="20" align="center" class="stippel">
                    <img src="<%= LS.General.PathPrefix() %>images/Security.png" alt="" width="16" height="16" />
                </td>
                <td class="lef" style="white-space: nowrap">
                    <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50getassetsbyawssecuritygroupid&title=All%20assets%20with%20security%20group <%= System.Web.HttpUtility.HtmlEncode(securityGroup.GroupId) %>&@AWSSecurityGroupId=<%= System.Web.HttpUtility.HtmlEncode(securityGroup.AwsSecurityGroupId) %>"><%= System.Web.HttpUtility.HtmlEncode(securityGroup.GroupId) %></a>
                </td>
                <td class="lef" style="white-space: nowrap"><%= System.Web.HttpUtility.HtmlEncode(securityGroup.Name) %></td>
                <td class="lef" style="white-space: nowrap"><%= System.Web.HttpUtility.HtmlEncode(securityGroup.LastChanged.ToString(LS.User.Current().DateFormat + " HH:mm:ss")) %></td>
                <td class="lef" style="white-space: nowrap">&nbsp;</td>
            </tr>
            <% if (securityGroup.AwsSecurityGroupPermissions.Count > 0) { %>
            <tr style="display: none;">
                <% if (hasAwsSecurityGroupPermissions) { %>
                <td></td>
                <td></td>
                <% } %>
                <td colspan="100" style="padding: 0">
                    <table width="100%" border="0" cellpadding="0" cellspacing="0">
                        <tr>
                            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap" colspan="100">
                                <img src="<%= LS.General.PathPrefix() %>images/awsSecurityGroupPermissions.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon" /><strong>Permissions</strong>
                                <% bool hasIpRanges = securityGroup.AwsSecurityGroupPermissions.Select(x => x.AwsSecurityGroupPermissionIpRanges.Count()).Sum() > 0;
                                   if (Licence.HasAccessToFeatures() && hasIpRanges)
                                   {%>
                                <a data-expanded="0" class="toggleAllBtn showdetails" style="margin-left: 3px;">
                                    <img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" />&nbsp;
									<span>Show all</span>
                                </a>
                                <% } %>
                            </td>
                        </tr>
                        <tr>
                            <td valign="top">
                                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                                    <thead>
                                        <tr class="sml">
                                            <% if (hasIpRanges) { %>
                                            <td valign="middle" class="tblcell"></td>
                                            <% } %>
                                            <td valign="middle" class="tblcell"></td>
                                            <td valign="middle" class="tblcell">FromPort</td>
                                            <td valign="middle" class="tblcell">ToPort</td>
                                            <td valign="middle" class="tblcell">IP Protocol</td>
                                            <td valign="middle" class="tblcell">Last Changed</td>
                                            <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                                        </tr>
                                    </thead>
                                    <% if (!(Licence.HasAccessToFeatures())) { %>
                                </table>
                                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                                    <tr>
                                        <td>
                                            <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Licensing.Feature.MANAGE_AWS); %>
                                        </td>
                                    </tr>
                                </table>
                                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                                    <% } else { %>
                                    <% int innerCount = 0;
                                       foreach (AwsSecurityGroupPermission securityGroupPermission in securityGroup.AwsSecurityGroupPermissions)
                                       { %>
                                    <tr class="<% if (securityGroupPermission.AwsSecurityGroupPermissionIpRanges.Count > 0) { %>collapsableRow <% } %><% if (innerCount % 2 == 0) { %>ne<% } %>">
                                        <% if (hasIpRanges) { %>
                                        <td class="lef">
                                            <% if (securityGroupPermission.AwsSecurityGroupPermissionIpRanges.Count > 0) { %>
                                            <img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" class="toggleBtn" data-expanded="0" />
                                            <% } %>
                                        </td>
                                        <% } %>
                                        <td class="lef">
                                            <img src="<%= LS.General.PathPrefix() %>images/shield.png" alt="" width="16" height="16" /></td>
                                        <td class="lef" style="white-space: nowrap"><%= System.Web.HttpUtility.HtmlEncode(securityGroupPermission.FromPort) %></td>
                                        <td class="lef" style="white-space: nowrap"><%= System.Web.HttpUtility.HtmlEncode(securityGroupPermission.ToPort) %></td>
                                        <td class="lef" style="white-space: nowrap"><%= System.Web.HttpUtility.HtmlEncode(securityGroupPermission.IpProtocol) %></td>
                                        <td class="lef" style="white-space: nowrap"><%= System.Web.HttpUtility.HtmlEncode(securityGroupPermission.LastChanged.ToString(LS.User.Current().DateFormat + " HH:mm:ss")) %></td>
                                        <td valign="middle" class="lef" width="100%">&nbsp;</td>
                                    </tr>
                                    <% if (securityGroupPermission.AwsSecurityGroupPermissionIpRanges.Count > 0) { %>
                                    <tr style="display: none;">
                                        <td></td>
                                        <td></td>
                                        <td colspan="100" style="padding: 0">
                                            <table width="100%" style="border-spacing: 0">
                                                <tr>
                                                    <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap" colspan="100">
                                                        <img src="<%= LS.General.PathPrefix() %>images/ips.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon" />
                                                        <strong>Ip Ranges</strong>
                                                    </td>
                                                </tr>
                                                <tr class="sml">
                                                    <td valign="middle" class="tblcell">&nbsp;</td>
                                                    <td valign="middle" class="tblcell" style="white-space: nowrap">CIDR IP</td>
                                                    <td valign="middle" class="tblcell" style="white-space: nowrap">Description</td>
                                                    <td valign="middle" class="tblcell" style="white-space: nowrap">Last Changed</td>
                                                    <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                                                </tr>
                                                <% int iploopCount = 0;
                                                   foreach (AwsSecurityGroupPermissionIpRange securityGroupPermissionIpRange in securityGroupPermission.AwsSecurityGroupPermissionIpRanges)
                                                   {%>
                                                <tr class="<% if (iploopCount % 2 == 0) { %>ne<% } %>">
                                                    <td class="lef">
                                                        <img src="<%= LS.General.PathPrefix() %>images/ip.png" alt="" width="16" height="16" />
                                                    </td>
                                                    <td class="lef" style="white-space: nowrap"><%= System.Web.HttpUtility.HtmlEncode(securityGroupPermissionIpRange.CidrIp) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= System.Web.HttpUtility.HtmlEncode(securityGroupPermissionIpRange.Decription) %></td>
                                                    <td class="lef" style="white-space: nowrap"><%= System.Web.HttpUtility.HtmlEncode(securityGroupPermissionIpRange.LastChanged.ToString(LS.User.Current().DateFormat + " HH:mm:ss")) %></td>
                                                    <td valign="middle" class="lef" width="100%">&nbsp;</td>
                                                </tr>
                                                <% iploopCount++;
                                                   } %>
                                            </table>
                                        </td>
                                    </tr>
                                    <% } %>
                                    <% innerCount++;
                                   } %>
                                </table>
                            </td>
                        </tr>
                        <% } %>
                    </table>
                </td>
            </tr>
            <% } count++; } }%>
            <% } %>
        </table>
    </td>
</tr>
<% }
   else
   {%>
          <tr>
                <td>
                    <br />
                    &nbsp;No information found<br />
                    <br />
                </td>
            </tr>
<%}%>
