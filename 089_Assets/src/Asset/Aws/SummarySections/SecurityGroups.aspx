<%@ Page language="c#" CodeFile="AwsSecurityGroups.aspx.cs" Inherits="Asset_Aws_SecurityGroups" EnableViewState="false" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<div style="margin-top: 10px;"></div>


<table cellpadding="0" cellspacing="0" class="stl" style="width:100%">
    <tr>
        <td width="20" height="42">&nbsp;<b>#</b>
        </td>
        <td width="20"  height="42">
            &nbsp;
        </td>
        <td>
            &nbsp;Type
        </td>
    </tr>
    
    <%
        int cnt;
        int dsgpCnt = 0;
        int inboundRuleCnt = 0;
        int outboundRuleCnt = 0;

        cnt = 1;
        
        foreach (System.Collections.Generic.List<LS.Models.AWS.AwsSecurityGroupPermission> awsSecurityGroupPermissions in InstanceSecurityGroups.Select(x => x.AwsSecurityGroups).Where(x => x.Count > 0).Select(x => x[0].AwsSecurityGroupPermissions))
        {
    %>

            <tr>
                <td align="right">
                    <%= cnt %>
                </td>
                <td align="center">
                    <img src="<%= General.GetImagePath("Security.png") %>" width="16" height="16" align="absbottom"/>
                </td>
                <td nowrap="nowrap">
                    &nbsp;<%= LS.Resources.Assets.Asset_Aws_SecurityGroups_DefaultSecurityGroup %>
                </td>
            </tr>
            
            <tr>
                <td>
                </td>    
                <td>
                </td>
                <td class="mh" height="26" colspan="1">
                    <%= LS.Resources.Assets.Asset_Aws_SecurityGroups_InboundRules %>
                </td>
                <td class="mh" colspan="7">
                    <%= LS.Resources.Assets.Asset_Aws_SecurityGroups_GroupIdslropenids00Client %>
                </td>
            </tr>
            
            <tr>
                <td>
                </td>
                <td>
                </td>
                <td nowrap="nowrap">
                    <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_SourceId %></b>
                </td>
                <td nowrap="nowrap">
                    <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_Port %></b>
                </td>
                <td nowrap="nowrap">
                    <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_FromPort %></b>
                </td>
                <td nowrap="nowrap">
                    <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_ToPort %></b>
                </td>
                <td nowrap="nowrap">
                    <b>#</b>
                </td>
            </tr>
            
    <%
            inboundRuleCnt = 0;
            
            if (hasAwsSecurityGroupPermissions)
            {
                foreach (LS.Models.AWS.AwsSecurityGroupPermission awsSecurityGroupPermission in awsSecurityGroupPermissions.Where(x => x.IsEgress == false))
                {
    %>
            
        
                <tr>
                
                    <td>
                    </td>
                    <td>
                    </td>
                    <td>
                        <%= General.TextToHTML(awsSecurityGroupPermission.SourceId) %>
                    </td>
                    <td>
                        <%= awsSecurityGroupPermission.Port %>
                    </td>
                    <td>
                        <%= General.TextToHTML(awsSecurityGroupPermission.FromPort) %>
                    </td>
                    <td>
                        <%= General.TextToHTML(awsSecurityGroupPermission.ToPort) %>
                    </td>
                    <td>
                        <%= (++inboundRuleCnt) %>
                    </td>
                </tr>
                
    <%
                }
            }
            else
            {
    %>
            <tr>
                <td>
                </td>
                <td>
                </td>
                <td colspan="5">
                    <div id="starter-license-banner" class="enterprise-banner starter-indicator-newline">
                        <div class="banner-information">
                            <h1>
                                <%= LS.Resources.Assets.Asset_Aws_SecurityGroups_UpgradeToSeeAwsSecurityGroups %>
                            </h1>
                            <p>
                                <%= LS.Resources.Assets.Asset_Aws_SecurityGroups_DefaultSecurityGroupForAwsSecurityGroupHui %>
                            </p>
                        </div>
                        <div class="banner-action">
                            <a class="btn btn-success" href="https://www.miletra.com/pricing/">
                                <%= LS.Resources.Assets.Asset_Aws_SecurityGroups_UpgradeToStarterOrEnterprise %>
                            </a>
                        </div>
                    </div>
                </td>
            </tr>
    <%
            }

            if (Licence.NoEnterprise)
            {
    %>
        <tr>
            <td>
            </td>
            <td>
            </td>
            <td class="mh" height="26" colspan="1">
                <%= LS.Resources.Assets.Asset_Aws_SecurityGroups_OutboundRules %>
            </td>
            <td class="mh" colspan="7">
                <%= LS.Resources.Assets.Asset_Aws_SecurityGroups_GroupIdslropenids00Client %>
            </td>
        </tr>

        <tr>
            <td>
            </td>
            <td>
            </td>
            <td colspan="6">
                <div id="starter-license-banner3" class="enterprise-banner starter-indicator-newline">
                    <div class="banner-information">
                        <h1><%=LS.Resources.Assets.Asset_Aws_SecurityGroups_Outbou%></h1>
                        <p><%=LS.Resources.Assets.Asset_Aws_SecurityGroups_Outbou %></p>
                    </div>
                    <div class="banner-action">
                        <a class="btn btn-success" href="https://www.miletra.com/pricing/"><%=LS.Resources.Assets.Asset_Aws_SecurityGroups_UpgradeToSta%></a>
                    </div>
                </div>
            </td>
        </tr>
    <% 
            }
        }
        outboundRuleCnt = 0;
        
    
        
            if(hasAwsSecurityGroupPermissions)
            {
            
                foreach ( System.Collections.Generic.List<LS.Models.AWS.AwsSecurityGroupPermission> awsSecurityGroupPermissions in InstanceSecurityGroups.Select(x => x.AwsSecurityGroups).Where(x => x.Count > 0).Select(x => x[0].AwsSecurityGroupPermissions) )
                {
                    if (awsSecurityGroupPermissions.Any(x => x.IsEgress))
                    {
    %>
                    <tr>
                            <td>
                            </td>
                            <td>
                            </td>
                            <td class="mh" height="26" colspan="1">
                                <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_OutboundRules %></b>
                            </td>
                            <td class="mh" colspan="7">
                                <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_GroupIdslropenids00Client %></b>
                            </td>
                        </tr>


                         <tr>
                            <td>
                            </td>
                            <td>
                            </td>
                            <td nowrap="nowrap">
                                <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_DestinationId %></b>
                            </td>
                            <td nowrap="nowrap">
                                <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_Port %></b>
                            </td>
                            <td nowrap="nowrap">
                                <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_FromPort %></b>
                            </td>
                            <td nowrap="nowrap">
                                <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_ToPort %></b>
                            </td>
                            <td nowrap="nowrap">
                                <b>#</b>
                            </td>
                        </tr>
    <%
                        
                        outboundRuleCnt = 0;  
                        foreach(var awsSecurityGroupPermission in awsSecurityGroupPermissions.Where( x => x.IsEgress))
                        {
    %>
                            <tr>
                                <td>
                                </td>
                                <td>
                                </td>
                                <td>
                                    <%= General.TextToHTML(awsSecurityGroupPermission.SourceId) %>
                                </td>
                                <td>
                                    <%= awsSecurityGroupPermission.Port %>
                                </td>
                                <td>
                                    <%= General.TextToHTML(awsSecurityGroupPermission.FromPort) %>
                                </td>
                                <td>
                                    <%= General.TextToHTML(awsSecurityGroupPermission.ToPort) %>
                                </td>
                                <td>
                                    <%= (++outboundRuleCnt) %>
                                </td>    
                            </tr>
    <%
                            
                        }
                                
                    }
            
                }
            }
            else
            {
                if (Licence.NoEnterprise)
                {
    %>
                    <tr>
                        <td>
                        </td>
                        <td>
                        </td>
                        <td class="mh" height="26" colspan="1">
                            <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_OutboundRules %></b>
                        </td>
                        <td class="mh" colspan="7">
                            <b><%= LS.Resources.Assets.Asset_Aws_SecurityGroups_GroupIdslropenids00Client %></b>
                        </td>
                    </tr>
    <%
                    }
            }

        
    %>
</table>
