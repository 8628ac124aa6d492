<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_WarrantySummaryData" EnableViewState="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>
<% if (DsWarranty.Rows.Count > 0)
   {
       int rowIndex = 0; %>
  <table width="100%" border="0" cellpadding="0" cellspacing="0">
    <tr>
      <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;"><strong><img src="<%= General.PathPrefix() %>images/warranty.png" alt="" width="16" height="16" hspace="1" align="absbottom" /> Warranty Service</strong></td>
    </tr>
    <tr>
      <td valign="top">
        <% if (!string.IsNullOrEmpty(DsWarranty.Rows[0]["shipdate"].ToString()) || !string.IsNullOrEmpty(DsWarranty.Rows[0]["purchasecountry"].ToString()))
           { %>
          <div style="margin:4px;">
              <table border="0" cellspacing="0" cellpadding="2">
                  <% if (!string.IsNullOrEmpty(DsWarranty.Rows[0]["shipdate"].ToString()))
                     { %>
                      <tr>
                        <td  align="right"><strong>Ship date:&nbsp;</strong></td>
                        <td><%= ((DateTime)DsWarranty.Rows[0]["shipdate"]).ToString(LS.User.Current().DateFormat) %></td>
                      </tr>
                  <% }
                     if (!string.IsNullOrEmpty(DsWarranty.Rows[0]["purchasecountry"].ToString()))
                     { %>
                      <tr>
                        <td align="right"><strong>Purchase country:&nbsp;</strong></td>
                        <td><%= HttpUtility.HtmlEncode(DsWarranty.Rows[0]["purchasecountry"]) %></td>
                      </tr>
                  <% } %>
            </table>
          </div>
        <% } %>

            <table width="100%" border="0" cellpadding="2" cellspacing="0"
                   <% if (!string.IsNullOrEmpty(DsWarranty.Rows[0]["shipdate"].ToString()) || !string.IsNullOrEmpty(DsWarranty.Rows[0]["purchasecountry"].ToString())) { %>style="border-top:1px solid var(--global-white-80); border-color: var(--border-subtle);"<% } %>>
              <thead>
                <tr class="sml">
                  <td valign="middle" class="tblcellleft">&nbsp;</td>
                   <% bool hasStartDate = false;
                      foreach (DataRow row in DsWarranty.Rows)
                      {
                          if (!string.IsNullOrEmpty(row["Warrantystartdate"].ToString()))
                          {
                              hasStartDate = true;
                              break;
                          }
                      }
                      if (hasStartDate) { %><td width="40" valign="middle" class="tblcell" style="white-space: nowrap">Start date</td><% } %>
                  <td width="40" valign="middle" class="tblcell" style="white-space: nowrap">End date</td>
                  <td width="400" valign="middle" class="tblcell" style="white-space: nowrap">Service</td>
                  <td valign="middle" class="tblcell">&nbsp;</td>
                </tr>
              </thead>
              <% rowIndex = 1;
                 foreach (DataRow warranty in DsWarranty.Rows)
                 { %>
                  <tr <% if (rowIndex % 2 == 0) { %>class="ne" <% } %>>
                    <td width="20" align="center" valign="top"><img src="<%= General.PathPrefix() %>images/warranty.png" alt="" width="16" height="16" /></td>
                    <% if (hasStartDate)
                       { %>
                        <td valign="top" class="lef" style="white-space: nowrap"> <%
                           if (!string.IsNullOrEmpty(warranty["Warrantystartdate"].ToString()))
                           {
                               try
                               {
                                   Response.Write(((DateTime)warranty["Warrantystartdate"]).ToString(LS.User.Current().DateFormat));
                               }
                               catch
                               {
                               }
                           } %></td>
                    <% } %>
                    <td valign="top" class="lef" style="white-space: nowrap"><%
                       try
                       {
                           Response.Write(((DateTime)warranty["Warrantyenddate"]).ToString(LS.User.Current().DateFormat));
                       }
                       catch
                       {
                       } %></td>
                    <td width="400" valign="top" class="lef" style="white-space: wrap;"><%= HttpUtility.HtmlEncode(warranty["Servicetype"]) %></td>
                    <td class="lef" style="white-space: nowrap">&nbsp;</td>
                  </tr>
                    <% rowIndex++;
                 } %>
            </table>
          </td>
        </tr>
    </table>
<% } %>
