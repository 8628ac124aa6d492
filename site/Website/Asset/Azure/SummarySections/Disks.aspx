<%@ Page Title="" Language="C#" AutoEventWireup="true" Inherits="Asset_AzureSummary_Disks" EnableViewState="false" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Models.Azure" %>
<%
    bool creationSourceTypeAvailable = Disks.Any(x => !string.IsNullOrEmpty(x.Disk.CreationSourceType));
%>
<table width="100%" border="0" cellpadding="0" cellspacing="0">
    <tr>
        <td valign="top">
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr class="sml">
                    <td valign="middle" class="tblcell">&nbsp;</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">OS Type</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Size</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Time Created</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Creation Method</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Storage Account Type</td>
                    <% if (creationSourceTypeAvailable)
                       { %>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Creation Source Type</td>
                    <% } %>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Tags</td>
                    <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                </tr>
                <% if (!License.HasAccessToFeatures()){ %>
                    </table>
                    <table width="100%" border="0" cellpadding="2" cellspacing="0">
                        <tr>
                            <td>
                                <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)AssetPageFeatures.DIAGNOSTICS); %>
                            </td>
                        </tr>
                    </table>
                    <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <% } else { %>
             <% int i = 0;
                foreach (DataDisk diskItem in Disks){ %>
                 
                            <tr <% if (i % 2 == 0) {%>class="ne" <% } %>>
                                <td class="lef"><img src="<%=LS.General.PathPrefix()%>images/azureDisk.png" alt="" width="16" height="16" /></td>
                                <td class="lef" style="white-space: nowrap"><%: diskItem.Disk.Name %></td>
                                <td class="lef" style="white-space: nowrap"><%: diskItem.Disk.OsType %></td>
                                <td class="lef" style="white-space: nowrap"><%: diskItem.Disk.DiskSizeGb %> GB</td>
                                <td class="lef" style="white-space: nowrap"><%: diskItem.Disk.TimeCreated %></td>
                                <td class="lef" style="white-space: nowrap"><%: diskItem.Disk.CreationMethod %></td>
                                <td class="lef" style="white-space: nowrap"><%: diskItem.Disk.StorageAccountType %></td>
                                <% if (creationSourceTypeAvailable)
                                    { %>
                                    <td class="lef" style="white-space: nowrap"><%: diskItem.Disk.CreationSourceType %></td>
                                <% } %>
                                <td class="lef" style="white-space: nowrap"><%: diskItem.Disk.Region %></td>
                                <td class="lef" style="white-space: nowrap"><% Response.Write(HttpUtility.HtmlEncode(string.Join(Environment.NewLine, diskItem.Disk.TagsCollection.Select(tagPair => tagPair.Key + ": " + tagPair.Value.ToString())))); %></td>
                                <td class="lef" style="white-space: nowrap"></td>
                            </tr>
                 
                            <% i++;
                        }
                            } %>
            </table>
        </td>
    </tr>
  </table>
