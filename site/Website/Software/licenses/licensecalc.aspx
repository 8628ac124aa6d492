<%@ Page Language="C#" MasterPageFile="~/Software/Software.master" Inherits="licensecalc" ContentType="text/html" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Software license compliance | Software</title>
    <link href="<%=LS.General.PathPrefix()%>images/report.png" rel="icon" type="image/png" />
    <script type="text/javascript">
        $(document).ready(function () {
            $("#navigationLeft a#licenseRegular").addClass("active");

            $(document).on('click', '.expandrow', function (e) {
                var row = $(this).parent().parent();
                while (row.next() != undefined && row.next().is('tr') && !row.next().hasClass('ne')) {
                    row = row.next();
                    row.show();
                }
                $(this).attr('src', '<%=LS.General.PathPrefix()%>images/collapse.gif');
                $(this).attr('class', 'collapserow');
            });

            $(document).on('click', '.collapserow', function (e) {
                var row = $(this).parent().parent();
                while (row.next() != undefined && row.next().is('tr') && !row.next().hasClass('ne')) {
                    row = row.next();
                    row.hide();
                }
                $(this).attr('src', '<%=LS.General.PathPrefix()%>images/expand.gif');
                $(this).attr('class', 'expandrow');
            });

            $(document).on('click', '.expandallrows', function (e) {
                $('#licensecalctable > tbody > tr:not(.ne)').show();
                $(this).attr('class', 'collapseallrows');
                $(this).attr('src', '<%=LS.General.PathPrefix()%>images/collapse.gif');
                $('.expandrow').attr('src', '<%=LS.General.PathPrefix()%>images/collapse.gif');
                $('.expandrow').attr('class', 'collapserow');
            });

            $(document).on('click', '.collapseallrows', function (e) {
                $('#licensecalctable > tbody > tr:not(.ne)').hide();
                $(this).attr('class', 'expandallrows');
                $(this).attr('src', '<%=LS.General.PathPrefix()%>images/expand.gif');
                $('.collapserow').attr('src', '<%=LS.General.PathPrefix()%>images/expand.gif');
                $('.collapserow').attr('class', 'expandrow');
            });
        });
    </script>
    <style type="text/css">
        #contentSite 
         {
            padding-left: 0px!important;   
         }
         .expandrow, .collapserow, .expandallrows, .collapseallrows
         {
            cursor: pointer;   
         }
    </style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <table width="100%" border="0" cellspacing="0" cellpadding="0">
        <tr>
            <td valign="top" id="configcontenttable"><table width="100%" border="0" cellspacing="0" cellpadding="0">
              <tr >
                <td class="lijntje"><div class="compback">
                  <table border="0" cellspacing="0" cellpadding="0">
                    <tr>
                      <td><img src="<%=LS.General.PathPrefix()%>images/license48.png" width="48" height="48" hspace="14" vspace="2" /></td>
                      <td>
                          <table border="0" cellspacing="2" cellpadding="0">
                            <tr>
                              <td class="lijntje"><span class="bigt">Software license compliance</span></td>
                            </tr>
                            <tr>
                              <td><%=dscomputers.Rows.Count%> items found</td>
                            </tr>
                          </table>
                      </td>
                      <td>
                        <table width="100%" border="0" cellspacing="0" cellpadding="2" style="margin-left: 30px;">
                            <tr>
                                <td><a class="btn" href="<%=LS.General.PathPrefix()%>exportlicenses.aspx?type=software" title="Export to Excel"><img src="<%=LS.General.PathPrefix()%>images/excel.png" width="16" height="16" />&nbsp;Export to Excel</a>
                            </td>
                            </tr>
                        </table>
                      </td>
                    </tr>
                  </table>
                </div></td>
              </tr>
              <tr>
                <td>
                  <table width="100%" border="0" cellpadding="2" cellspacing="0" id="licensecalctable">
                    <thead>
                        <tr>
                          <td valign="middle" class="tblcell"><img class="expandallrows" alt="" align="absbottom" src="<%=LS.General.PathPrefix()%>images/expand.gif"/></td>
                          <td valign="middle" class="tblcell">&nbsp;</td>
                          <td valign="middle" class="tblcell" style="white-space: nowrap">License</td>
                          <td align="left" valign="middle" class="tblcell" style="white-space: nowrap">Type</td>

                          <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># In use </td>
                          <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Purch.</td>
                          <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Price </td>
                          <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Missing</td>
                          <td align="right" valign="middle" class="tblcell" style="white-space: nowrap">Total </td>
                          <td align="left" valign="middle" class="tblcell" style="white-space: nowrap">Owner</td>
                          <td align="left" valign="middle" class="tblcell" style="white-space: nowrap">Contact</td>
                          <td width="100%" align="right" valign="middle" class="tblcell">&nbsp;</td>
                        </tr>
                    </thead>
                    <tbody>
                        <%
                            int totalMissing = 0;
                            decimal totalPrice = default(decimal);
                            string previousLicenseId = "0";
                            foreach (System.Data.DataRow row in dscomputers.Rows)
                            {
                                if (previousLicenseId != row["licenseidid"].ToString())
                                {
                        %>
                        <tr class="ne">
                          <td><img class="expandrow" alt="" align="absbottom" src="<%=LS.General.PathPrefix()%>images/expand.gif"/></td>
                          <% bool isMissing = false; %>
                          <td width="10" align="center" valign="middle" class="stippel">
                            <% if (string.IsNullOrEmpty(row["missing"].ToString())) { %>
                                <img src="<%=LS.General.PathPrefix()%>images/ok.png" width="10" height="10" hspace="1"/>
                            <% } else if (Convert.ToInt32(row["missing"]) <= 0) { %>
                                    <img src="<%=LS.General.PathPrefix()%>images/ok.png" width="10" height="10" hspace="1"/>
                                <% } else {
                                       isMissing = true; %>
                                    <img src="<%=LS.General.PathPrefix()%>images/nok.png" width="10" height="10" hspace="1"/>
                                <% } %>
                          </td>
                          <td class="stippel" style="white-space: nowrap"><strong><% if (isMissing) { %><span class="rred"><% } %><%: row["license"] %><% if (isMissing) { %></span><% } %></strong></td>
                          <td align="left" class="lef" style="white-space: nowrap"><%: row["licensetypename"] %></td>
                          <td align="right" class="lef" style="white-space: nowrap">
                            <% if (row["number in use"].ToString() == "") { %>
                            0
                            <% } else { %><%: row["number in use"] %>
                            <% } %></td>
                          <td align="right" class="lef" style="white-space: nowrap"><%: row["nrlicenses"] %></td>
                          <td align="right" class="lef" style="white-space: nowrap"><%=double.Parse(row["Priceperlicense"].ToString()).ToString("C")%></td>
                          <td align="right" class="lef" style="white-space: nowrap">
                            <% if (row["missing"].ToString() == "") { %>0
                            <% } else if (Convert.ToInt32(row["missing"]) > 0) { %>
                            <font class="rred"><%: row["missing"] %></font>
                            <% } else { %>
                            <font color="#00CC00"><%: row["missing"] %></font>
                            <% } %></td>
                          <% if (row["missing"] != DBNull.Value && Convert.ToInt32(row["missing"]) > 0) { totalMissing += Convert.ToInt32(row["missing"]); } %>
                          <td align="right" class="lef" style="white-space: nowrap">
                            <% if (row["price"].ToString() != "") { %>
                            <font class="rred"><%=double.Parse(row["price"].ToString()).ToString("C")%></font>
                            <% } else { %><%=0.ToString("C")%>
                            <% } %></td>
                          <td align="left" class="lef" style="white-space: nowrap"><%: row["LicenseOwner"] %></td>
                          <td align="left" class="lef" style="white-space: nowrap"><%: row["LicenseContact"] %></td>
                          <td align="right" class="lef" style="white-space: nowrap">&nbsp;</td>
                          <% if (row["price"].ToString() != "") { totalPrice += Convert.ToDecimal(row["price"]); } %>
                        </tr>
                        <%
                                }
                        %>
                        <tr style="display: none;">
                          <td>&nbsp;</td>
                          <td align="center" valign="middle" class="lijntje">&nbsp;</td>
                          <td colspan="15" class="lijntje"><table border="0" cellspacing="0" cellpadding="1">
                            <tr>
                              <td><img src="<%=LS.General.PathPrefix()%>images/softsm.gif" width="10" height="10" /></td>
                              <td><% if (row["softwarename"].ToString() != "") { %>
                                <a href="<%=LS.General.PathPrefix()%>Report/report.aspx?det=Web50FindSoftwareFullVersion&amp;@soft=<%=HttpUtility.UrlEncode(row["softwarename"].ToString())%>&amp;@v=<%=HttpUtility.UrlEncode(row["softwareversion"].ToString())%>&amp;title=Software report for <%=HttpUtility.UrlEncode(row["softwarename"].ToString())%>%20<%: row["softwareversion"] %>"><%: row["softwarename"] %> <%: row["softwareversion"] %></a> - <a href="<%=LS.General.PathPrefix()%>Report/report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher=<%=HttpUtility.UrlEncode(row["softwarepublisher"].ToString())%>&amp;title=Software by publisher <%=HttpUtility.UrlEncode(row["softwarepublisher"].ToString())%>"><%: row["softwarepublisher"] %></a> (<%: row["subtotal"] %>)
                                <% } else { %>
                                <span class="lgr">No installed software found</span>
                                <% } %></td>
                            </tr>
                          </table></td>
                        </tr>
                        <%
                                previousLicenseId = row["licenseidid"].ToString();
                            }
                        %>
                        <tr class="ne">
                          <td >&nbsp;</td>
                          <td align="center" valign="middle" >&nbsp;</td>
                          <td >&nbsp;</td>
                          <td >&nbsp;</td>
                          <td >&nbsp;</td>
                          <td >&nbsp;</td>
                          <td >&nbsp;</td>
                          <td align="right" class="som" style="white-space: nowrap">
                          <% if (totalMissing != 0) { %>
                            <b><font class="rred"><%: totalMissing %></font></b>
                          <% } else { %><b>0</b><% } %>
                          </td>
                          <td align="right" class="som" style="white-space: nowrap">
                            <% if (totalPrice != decimal.Zero) { %>
                            <b><font class="rred"><%=double.Parse(totalPrice.ToString()).ToString("C")%></font></b>
                            <% } else { %><b><%=double.Parse(totalPrice.ToString()).ToString("C")%></b><% } %>   
                          </td>
                          <td align="right" class="som" style="white-space: nowrap">&nbsp;</td>
                          <td align="right" class="som" style="white-space: nowrap">&nbsp;</td>
                          <td align="right" class="som">&nbsp;</td>
                        </tr>
                      </table>
                   </td>
                  </tr>
                </tbody>
            </table></td>
        </tr>
    </table>
</asp:Content>
