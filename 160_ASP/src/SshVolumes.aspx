<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_SshVolumes" EnableViewState="false" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="System.Globalization" %>
<% if (DsSSHvolumes.Rows.Count > 0)
  { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
          <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;"><strong><img src="<%=LS.General.PathPrefix() %>images/diskpartition.png" alt="" width="16" height="16" hspace="1" align="absbottom" /> Partition information</strong></td>
        </tr>
        <tr>
          <td valign="top">
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr class="sml">
                  <td valign="middle" class="tblcell">&nbsp;</td>
                  <td valign="middle" class="tblcell">Name</td>
                  <td valign="middle" class="tblcell" style="white-space: nowrap">Size</td>
                  <td valign="middle" class="tblcell" style="white-space: nowrap">Available</td>
                  <td valign="middle" class="tblcell" style="white-space: nowrap">Used</td>
                  <td colspan="2" valign="middle" class="tblcell" style="white-space: nowrap">Space used</td>
                  <td valign="middle" class="tblcell" style="white-space: nowrap">Mounted on</td>
                  <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                </tr>
              <% int iCounter = 1; %>
              <% foreach (System.Data.DataRow dr in DsSSHvolumes.Rows)
                 { %>
             
                    <tr <% if (iCounter % 2 == 0) { %>class="ne" <% } %>>
                      <td class="lef"><img src="<%=LS.General.PathPrefix() %>images/diskpartition.png" alt="" width="16" height="16" /></td>
                      <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(dr["filesystem"]) %></td>
                      <% foreach (string columnname in new string[] { "Size", "Available", "used" })
                         { %>
                        <td align="right" class="lef" style="white-space: nowrap">
                            <% float parsedValue = 0f; %>
                            <%= HttpUtility.HtmlEncode(

                                // convert to float if sizes are in megabytes
                                float.TryParse(dr[columnname].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out parsedValue) ? 
                                // convert MB in bytes and output in human readable format
                                General.ConvertSizeToHumanReadableFormat((parsedValue * 1024).ToString(CultureInfo.InvariantCulture), true)
                                // if value is not in MB => output as is
                                : dr[columnname]
                            ) %>
                        </td>
                      <% } %>
                      <% int percentage = DiskUsageBar.Width(dr["percentage"]);
                         int percentageReverse = 100 - percentage; 
                        %>
                         <td class="lef" style="white-space: nowrap">
                              <table width="140" border="0" cellspacing="0" cellpadding="0">
                                <tr>
                                  <td>
                                    <div style="border-top:solid 1px #b2b2b2;border-bottom:solid 1px #8c8c8c;border-left:solid 1px #b2b2b2;border-right:solid 1px #b2b2b2; height: 10px;">
                                      <img alt="" src="<%=LS.General.PathPrefix() %>images/<%if (percentageReverse < 11) 
                                            { %>diskred<%} else {%>diskblue<%} %>.png" style="float: left;" width="<%= HttpUtility.HtmlEncode(DiskUsageBar.PixelWidth(dr["percentage"])) %>" height="10" />
                                    </div>
                                  </td>
                                </tr>
                              </table>
                         </td>
                      <td align="right" class="cll" style="white-space: nowrap">&nbsp;<%= HttpUtility.HtmlEncode(dr["percentage"])%></td>
                      <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(dr["mountedon"]) %></td>
                      <td class="lef" style="white-space: nowrap">&nbsp;</td>
                    </tr>
                    <% iCounter++; %>
              <% } %>
            </table>
          </td>
        </tr>
    </table>
    <br />
<% } %>
