<%@ Page language="c#" CodeFile="Subnets.aspx.cs" Inherits="Asset_Aws_Subnets" EnableViewState="false" %>
<%@ Import Namespace="LS" %>
<div style="margin-top: 10px;"></div>


<table cellpadding="0" cellspacing="0" class="stl" style="width:100%">
    <tr>
        <td width="20" height="42">&nbsp;<b>#</b>
        </td>
        <td width="20"  height="42">
            &nbsp;
        </td>
        <td nowrap="nowrap">
            &nbsp;<%= LS.Resources.Main._Name %>
        </td>
        <td nowrap="nowrap">
            &nbsp;<%= LS.Resources.ComputerSummary.Attributes %>
        </td>
        <td nowrap="nowrap">
            &nbsp;<%= LS.Resources.Main._Value %>
        </td>
        <td nowrap="nowrap">
            &nbsp;<%= LS.Resources.Assets.AssetSections_AwsSubnets_AvailabilityZone %>
        </td>
    </tr>
    <%

        int subnetCnt = 0;
        int cidrBlockCnt = 0;
        int stateCnt = 0;
        int ipv6CidrblockCnt = 0;

        foreach(LS.Models.AWS.AwsSubnet awsSubnets in AwsContainer.AwsSubnets)
        {
            var blockCnt = 0;

            foreach(LS.Models.AWS.AwsSubnetCidrBlock awsSubnetCidrBlock in awsSubnets.AwsSubnetCidrBlocks)
            {
                
                if(cidrBlockCnt < awsSubnetCidrBlock.CidrBlockCount)
                {
                    

    %>
            <tr>
    
                <td align="right">
                    <%= (++subnetCnt) %>
                </td>
                <td align="center">
                    <img src="<%= General.GetImagePath("awssubnets.gif") %>" width="16" height="16" align="absbottom"/>
                </td>
                <td nowrap="nowrap" height="49">
                    &nbsp;<b><%= LS.Resources.Assets.AssetSections_AwsSubnets_SubnetId %>:&nbsp;</b><%= awsSubnets.SubnetIdentifier %>
                </td>            
                <td>
                </td>
                <td>
                </td>
                <td nowrap="nowrap">
                    &nbsp;<%= awsSubnets.AvailabilityZone %> 
                </td>
            </tr>
            
            <tr>
                <td colspan="2">
                </td>
                <td nowrap="nowrap">
                    <b>&nbsp;<%= LS.Resources.Assets.AssetsSections_AwsSubnets_CidrBlocks %></b>
                </td>
            </tr>
                
    <%
                    
                    cidrBlockCnt = awsSubnetCidrBlock.CidrBlockCount;
                    blockCnt = cidrBlockCnt;
                    
                }
                
    %>
                <tr>
                    <td colspan="4">
                    </td>
                    <td nowrap="nowrap">
                        <%= "&nbsp;" + awsSubnetCidrBlock.Value %>
                    </td>
                    <td>
                        
                    </td>
                    <td>
                        <%= "" %>
                    </td>
                </tr>
    <%
                --blockCnt;
                if(blockCnt == 0)
                {
    %>
                    <tr>
                        <td>
                        </td>
                        <td>
                        </td>
                        <td nowrap="nowrap">
                            <b>&nbsp;<%= LS.Resources.ComputerSummary.State %></b>
                        </td>
        <% 
                    foreach(LS.Models.AWS.AwsSubnetCidrState awsSubnetCidrState in awsSubnets.AwsSubnetCidrStates)
                    {
                        if(stateCnt <= awsSubnetCidrState.CidrStateCount)
                        {
                            stateCnt = awsSubnetCidrState.CidrStateCount;
                        }
                    }
        %>
                        <td colspan="3">
                            <%= "&nbsp;" + awsSubnets.AwsSubnetCidrStates[(awsSubnets.AwsSubnetCidrStates.Count - stateCnt)].Value %>
                        </td>
                    </tr>
                    <tr>
                        <td>
                        </td>
                        <td>
                        </td>
                        <td nowrap="nowrap">
                            <b>&nbsp;<%= LS.Resources.ComputerSummary.Ipv6CidrBlocks %></b>
                        </td>
                        
                    </tr>
        <%
                    
                    foreach(LS.Models.AWS.AwsSubnetIpv6CidrBlock awsSubnetIpv6CidrBlock in awsSubnets.AwsSubnetIpv6CidrBlocks)
                    {
                        ipv6CidrblockCnt = awsSubnetIpv6CidrBlock.Ipv6Count;
                    
        %>
                    <tr>
                        <td colspan="4">
                        </td>
                        <td colspan="3">
                            <%= "&nbsp;" + awsSubnetIpv6CidrBlock.Value %>
                        </td>
                    </tr>
            <% 
                    }
                }
            }
                
            
            
            
            
            
                    
         }
        
                    
                
                
    %>

    <tr>
        <td colspan="6">
            &nbsp;
        </td>
    </tr>
</table>
