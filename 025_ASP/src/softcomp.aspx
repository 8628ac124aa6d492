<%@ Page Language="C#" MasterPageFile="~/asset.master" AutoEventWireup="true" Inherits="softcomp" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Web" %>
<%@ Import Namespace="Miletra.FeatureToggles" %>
<asp:Content ID="Content1" ContentPlaceHolderID="assethead" runat="server">
    <script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>">
        $(document).on("change", "#softwareFilter", function (e) {
            window.location.href = "<%= LS.General.PathPrefix() %>softcomp.aspx?AssetID=<%= HttpUtility.UrlEncode(Request["AssetID"]) %>&maindet=software&Title=Software%20:%20Software&filter=" + e.target.value;
            e.stopPropagation();
        })
    </script>
    <style type="text/css">
        #softtbl a 
        {
            color: var(--text-info);
        }
        #softtbl a:hover 
        {
            color: #ff6600;   
        }
        #tblfeat a {
            color: var(--text-info);
        }
        #tblfeat a:hover{
            color: #ff6600;   
        }
        .sqlServerTableTr {
            border-right: 1px dotted #E1E1E1;
            border-color: var(--border-strong);
            border-bottom: none;
        }
        .sqlServerTable {
            margin-top: 10px; 
            border-top:1px solid #CCCCCC;
            border-right: 1px dotted #E1E1E1;
            border-color: var(--border-strong);
        }
        .popup:hover {
            color: #ff6600 !important;
        }
        .softwareTitle, .softwarePublisher {
            white-space: nowrap;
            width: 300px;
            text-overflow: ellipsis;
            overflow: hidden;
            display: inline-block;
        }
        #softwareFilter {
            margin: 5px;
        }
    </style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="assetdetail" runat="server">
    <table width="100%">
        <tr>
            <td>
                <table width="100%" border="0" cellpadding="0" cellspacing="0">
                    <tr>
                        <td>
                            <table border="0" cellpadding="1" cellspacing="0">
                                <tr>
                                    <td align="left" valign="middle">
                                        <img src="<%= LS.General.PathPrefix() %>images/software.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<%= LS.General.PathPrefix() %>softcomp.aspx?AssetID=<%= HttpUtility.UrlEncode(Request["assetid"]) %>&amp;maindet=software&amp;cfgname=Software&amp;subdet=Pointing&amp;long=1&amp;Title=Software : Software&amp;filter=1" class="<%= LS.General.getSubclass("software") %>">Software</a></td>
                                    <% if (((assetmaster)Master).ViewModel.IsVistaOrLater) { %>
                                    <td align="left" valign="middle">
                                        <img src="<%= LS.General.PathPrefix() %>images/features.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<%= LS.General.PathPrefix() %>softcomp.aspx?AssetID=<%= HttpUtility.UrlEncode(Request["assetid"]) %>&amp;maindet=features&amp;cfgname=Features&amp;subdet=Pointing&amp;long=1&amp;Title=Features : Features" class="<%= LS.General.getSubclass("features") %>">Features</a></td>
                                    <% } %><% if (LS.User.Current().IsInRole(LS.Enums.Permission.ViewSoftwareModule)) { %>
                                    <td align="left" valign="middle">
                                        <img src="<%= LS.General.PathPrefix() %>images/key.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<%= LS.General.PathPrefix() %>softcomp.aspx?AssetID=<%= HttpUtility.UrlEncode(Request["assetid"]) %>&amp;maindet=licenses&amp;cfgname=Licenses&amp;subdet=Pointing&amp;long=1&amp;Title=Licenses : Licenses" class="<%= LS.General.getSubclass("licenses") %>">License Keys</a></td>
                                    <% } %>
                                    <td align="left" valign="middle">
                                        <img src="<%= LS.General.PathPrefix() %>images/bug16.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<%= LS.General.PathPrefix() %>softcomp.aspx?AssetID=<%= HttpUtility.UrlEncode(Request["assetid"]) %>&amp;maindet=antivirus&amp;cfgname=Antivirus&amp;subdet=Pointing&amp;long=1&amp;Title=Antivirus : Antivirus" class="<%= LS.General.getSubclass("antivirus") %>">Antivirus</a></td>
                                    <td align="left" valign="middle">
                                        <img src="<%= LS.General.PathPrefix() %>images/sqlserver16.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<%= LS.General.PathPrefix() %>softcomp.aspx?AssetID=<%= HttpUtility.UrlEncode(Request["assetid"]) %>&amp;maindet=sqlserverinfo&amp;cfgname=Sqlserverinfo&amp;subdet=Pointing&amp;long=1&amp;Title=SQL Server Info : SQL Server Info" class="<%= LS.General.getSubclass("sqlserverinfo") %>">SQL Server Information</a></td>
                                    <td align="left" valign="middle">
                                        <img src="<%= LS.General.PathPrefix() %>images/reliabilityrecords.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<%= LS.General.PathPrefix() %>softcomp.aspx?AssetID=<%= HttpUtility.UrlEncode(Request["assetid"]) %>&amp;maindet=installedupdates&amp;cfgname=Installedupdates&amp;subdet=Pointing&amp;long=1&amp;Title=Installed Updates : Installed Updates" class="<%= LS.General.getSubclass("installedupdates") %>">Installed Updates</a></td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
    </table>

    <% if (HttpUtility.UrlDecode(Request["maindet"]) == "software") { %>
    <div>
        <select id="softwareFilter">
            <option value="<%: (int)LS.Enums.WindowsSoftwareFilterType.All %>" <%: SoftwareFilter == LS.Enums.WindowsSoftwareFilterType.All ? "selected" : "" %>>Show All Software
            </option>
            <option value="<%: (int)LS.Enums.WindowsSoftwareFilterType.DesktopApps %>" <%: SoftwareFilter == LS.Enums.WindowsSoftwareFilterType.DesktopApps ? "selected" : "" %>>Show desktop apps
            </option>
            <option value="<%: (int)LS.Enums.WindowsSoftwareFilterType.StoreApps %>" <%: SoftwareFilter == LS.Enums.WindowsSoftwareFilterType.StoreApps ? "selected" : "" %>>Show Microsoft Store apps
            </option>
        </select>
    </div>
    <table width="100%" border="0" cellpadding="1" cellspacing="0" id="softtbl">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;"><strong><span class="stippel">
                <img src="<%= LS.General.PathPrefix() %>images/software.png" hspace="1" align="absbottom" /></span>Installed software </strong></td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="1" cellspacing="0">
                    <% if (DsSoftware.Rows.Count > 0) { %>
                    <tr>
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell"></td>
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell">Software</td>
                        <td valign="middle" class="tblcell">Version</td>
                        <td valign="middle" class="tblcell">Type</td>
                        <td valign="middle" class="tblcell">Publisher</td>
                        <td valign="middle" class="tblcell" style="min-width: 66px;">Install Date</td>
                        <td valign="middle" class="tblcell">&nbsp;</td>

                        <td align="right" valign="middle" class="tblcell">&nbsp;
                        <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=xls&amp;det=web50softwarescreen&amp;@assetid=<%: Request["assetid"] %>">
                            <img src="<%= LS.General.PathPrefix() %>images/excel.png" border="0" align="absbottom" title="Export to Excel" />
                        </a>
                            &nbsp;
                        <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=csv&amp;det=web50softwarescreen&amp;@assetid=<%: Request["assetid"] %>">
                            <img src="<%= LS.General.PathPrefix() %>images/csv.png" border="0" align="absbottom" title="Export to CSV" />
                        </a>
                            &nbsp;
                        <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=xml&amp;det=web50softwarescreen&amp;@assetid=<%: Request["assetid"] %>">
                            <img src="<%= LS.General.PathPrefix() %>images/xml.png" border="0" align="absbottom" title="Export to XML" />
                        </a>
                            &nbsp;&nbsp;
                        </td>
                    </tr>
                    <% int rowNumber = 1;
                       foreach (System.Data.DataRow dr in DsSoftware.Rows) { %>
                    <tr <% if (rowNumber % 2 == 0) { %>class="ne"
                        <% } %>>
                        <td class="lef" style="white-space: nowrap"><span class="stippel"><a href="https://www.google.com/search?q=<%= HttpUtility.UrlEncode(dr["software"].ToString()) %>" target="_blank">
                            <img src="<%= LS.General.PathPrefix() %>images/google10.png" title="Google software" border="0" width="14px" /></a></span></td>
                        <td class="lef" style="white-space: nowrap"><% if (dr["approved"].ToString() == "0") { %>
                            <img src="<%= LS.General.PathPrefix() %>images/neutral.png" title="Unrated" hspace="1" vspace="2" />
                            <% } else if (dr["approved"].ToString() == "1") { %>
                            <img src="<%= LS.General.PathPrefix() %>images/ok.png" title="Approved" hspace="1" vspace="2" />
                            <% } else if (dr["approved"].ToString() == "2") { %>
                            <img src="<%= LS.General.PathPrefix() %>images/nok.png" title="Not approved" hspace="1" vspace="2" />
                            <% } else { %>
                          <img src="<%= LS.General.PathPrefix() %>images/orange.png" title="Unwanted" hspace="1" vspace="2" />
                        <% } %>
                        </td>
                        <td width="16" align="center" valign="middle" class="stippel">
                            <% if (DsSoftware.Columns.Contains("MsStore") && LS.Utils.FixDbNull<bool>(dr["MsStore"])) { %>
                            <img src="<%= LS.General.PathPrefix() %>images/windows-store-app.png" title="Microsoft Store app" hspace="1" width="16" height="16" />
                            <% } else if (dr["msi"] != DBNull.Value && (bool)dr["msi"]) { %>
                            <img src="<%= LS.General.PathPrefix() %>images/msi.png" title="Windows (MSI) installer" hspace="1" width="16" height="16" />
                            <% } else { %>
                            <img src="<%= LS.General.PathPrefix() %>images/software.png" title="Custom (non-MSI) installer" hspace="1" width="16" height="16" />
                            <% } %>
                        </td>
                        <td class="stippel"><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50FindsoftwareFull&amp;@soft=<%= HttpUtility.UrlEncode(dr["software"].ToString()) %>&amp;title=Software report for <%= HttpUtility.UrlEncode(dr["software"].ToString()) %>" class="clicklink softwareTitle" title="<%: dr["Software"] %>"><%: dr["Software"] %></a></td>
                        <td class="lef" style="white-space: nowrap"><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50FindsoftwareFullVersion&amp;@soft=<%= HttpUtility.UrlEncode(dr["software"].ToString()) %>&amp;@v=<%= HttpUtility.UrlEncode(dr["version"].ToString()) %>&amp;title=Software report for <%= HttpUtility.UrlEncode(dr["software"].ToString()) %> <%= HttpUtility.UrlEncode(dr["Version"].ToString()) %>" class="clicklink"><%: dr["Version"] %></a></td>
                        <td class="lef" style="white-space: nowrap"><%: dr["Type"] %></td>
                        <td class="lef" style="white-space: nowrap"><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher=<%= HttpUtility.UrlEncode(dr["Publisher"].ToString()) %>&amp;title=Software by publisher <%= HttpUtility.UrlEncode(dr["Publisher"].ToString()) %>" class="clicklink softwarePublisher" title="<%: dr["Publisher"] %>"><%: dr["Publisher"] %></a></td>
                        <td class="lef" style="white-space: nowrap"><% try { %><%= ((DateTime)dr["install date"]).ToString(LS.User.Current().DateFormat) %><% } catch { } %></td>
                        <td class="lef" style="white-space: nowrap">
                            <% if (LS.Utils.FixDbNull<bool>(dr["CurrentUser"])) { %>
                            <img src="<%= LS.General.PathPrefix() %>images/user.png" title="This software is not installed for the whole computer but only for specific user accounts on the computer." hspace="1" />
                            <% } %>
                        </td>
                        <td class="lef" width="100%">&nbsp;</td>
                    </tr>
                    <% rowNumber++;
                       } %><% } else { %>
                    <tr>
                        <td>
                            <br />
                            &nbsp;No information found<br />
                        </td>
                    </tr>
                    <% } %>
                </table>
            </td>
        </tr>
    </table>
    <br />

    <% } else if (HttpUtility.UrlDecode(Request["maindet"]) == "features") { %>

    <table width="100%" border="0" cellpadding="1" cellspacing="0" id="tblfeat">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;"><strong><span class="stippel">
                <img src="<%= LS.General.PathPrefix() %>images/features.png" hspace="1" align="absbottom" /></span>Installed features</strong></td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="1" cellspacing="0">
                    <% if (DsFeatures.Rows.Count > 0) { %>
                    <tr>
                        <td valign="middle" class="tblcell"></td>
                        <td valign="middle" class="tblcell">Feature name</td>
                        <td valign="middle" class="tblcell">Feature caption</td>
                        <td align="right" valign="middle" class="tblcell">&nbsp;
                        <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=xls&amp;det=web50hwfeatures&amp;@assetid=<%: Request["assetid"] %>&amp;title=ExportFeaturesXLS">
                            <img src="<%= LS.General.PathPrefix() %>images/excel.png" border="0" align="absbottom" title="Export to Excel" />
                        </a>
                            &nbsp;
                        <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=csv&amp;det=web50hwfeatures&amp;@assetid=<%: Request["assetid"] %>&amp;title=ExportFeaturesCSV">
                            <img src="<%= LS.General.PathPrefix() %>images/csv.png" border="0" align="absbottom" title="Export to CSV" />
                        </a>
                            &nbsp;
                        <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=xml&amp;det=web50hwfeatures&amp;@assetid=<%: Request["assetid"] %>&amp;title=ExportFeaturesXML">
                            <img src="<%= LS.General.PathPrefix() %>images/xml.png" border="0" align="absbottom" title="Export to XML" />
                        </a>
                            &nbsp;&nbsp;
                        </td>
                    </tr>
                    <% foreach (System.Data.DataRow dr in DsFeatures.Rows) { %>
                    <tr>
                        <td class="lef" style="white-space: nowrap">
                            <img src="<%= LS.General.PathPrefix() %>images/feature.png" alt="feature" width="16px" height="16px" /></td>
                        <td class="lef" style="white-space: nowrap"><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50FeaturesRep&amp;@feat=<%= HttpUtility.UrlEncode(dr["featurename"].ToString()) %>&amp;title=Feature report for <%= HttpUtility.UrlEncode(dr["featureCaption"].ToString()) %>" class="clicklink"><%: dr["featureCaption"] %></a></td>
                        <td class="lef" style="white-space: nowrap"><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50FeaturesRepCapt&amp;@feat=<%= HttpUtility.UrlEncode(dr["featureCaption"].ToString()) %>&amp;title=Feature report for <%= HttpUtility.UrlEncode(dr["featurename"].ToString()) %>" class="clicklink"><%: dr["featureName"] %></a></td>
                        <td class="lef" width="100%">&nbsp;</td>
                    </tr>

                    <% } %>
                </table>
            </td>
        </tr>
        <% } else { %><tr>
        <td>
            <br />
            &nbsp;No information found<br />
        </td>
    </tr>
        <% } %>
    </table>

    <% } else if (HttpUtility.UrlDecode(Request["maindet"]) == "licenses") { %>

    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;"><strong><span class="stippel">
                <img src="<%= LS.General.PathPrefix() %>images/key.png" hspace="1" align="absbottom" /></span> Recovered license keys</strong></td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="1" cellspacing="0">
                    <% int keyRowNumber = 1;
                       if (DsSerials.Rows.Count > 0) { %>
                    <tr>
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell">Product</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Product ID</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Product Key</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Last Changed</td>
                        <td align="right" valign="middle" class="tblcell">&nbsp;
                                <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=xls&amp;det=web50hwSerials&amp;@comp=<%: Request["assetid"] %>&amp;title=ExportFeaturesXLS">
                                    <img src="<%= LS.General.PathPrefix() %>images/excel.png" border="0" align="absbottom" title="Export to Excel" />
                                </a>
                            &nbsp;
                                <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=csv&amp;det=web50hwSerials&amp;@comp=<%: Request["assetid"] %>&amp;title=ExportFeaturesCSV">
                                    <img src="<%= LS.General.PathPrefix() %>images/csv.png" border="0" align="absbottom" title="Export to CSV" />
                                </a>
                            &nbsp;
                                <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=xml&amp;det=web50hwSerials&amp;@comp=<%: Request["assetid"] %>&amp;title=ExportFeaturesXML">
                                    <img src="<%= LS.General.PathPrefix() %>images/xml.png" border="0" align="absbottom" title="Export to XML" />
                                </a>
                            &nbsp;&nbsp;
                        </td>
                    </tr>
                    <% foreach (System.Data.DataRow dr in DsSerials.Rows) { %>
                    <tr <% if (keyRowNumber % 2 == 0) { %>class="ne"
                        <% } %>>
                        <td width="16" align="center" valign="middle" class="stippel">
                            <img src="<%= LS.General.PathPrefix() %>images/key.png" align="absbottom" /></td>
                        <td class="stippel" style="white-space: nowrap"><%: dr["Product"] %>&nbsp;</td>
                        <td class="lef" style="white-space: nowrap"><%: dr["ProductID"] %>&nbsp;</td>
                        <td class="lef" style="white-space: nowrap"><%: dr["Productkey"] %>&nbsp;</td>
                        <td align="right" class="lef"><% try { %><%= ((DateTime)dr["lastchanged"]).ToString(LS.User.Current().DateFormat) %>
                            <% } catch { } %></td>
                        <td width="100%" class="lef">&nbsp;</td>
                    </tr>
                    <% keyRowNumber++;
                       } %><% } else { %>
                    <tr>
                        <td>
                            <br />
                            &nbsp;No information found<br />
                        </td>
                    </tr>
                    <% } %>
                </table>
            </td>
        </tr>
    </table>
    <span style="font-style: italic; display: inline-block; margin-top: 10px; color: var(--text-link-bright)">
        <img src="<%= LS.General.PathPrefix() %>images/evinformation.png" style="margin: 0 3px; vertical-align: bottom;" />Only a limited number of keys are scanned by default. You can manually enable scanning of additional keys </span>
    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.ViewSoftwareModule)) { %>
    <a href="<%= LS.General.PathPrefix() %>Software/ProductKeys" style="color: orange; text-decoration: underline; font-style: italic;">here</a>
    <% } %>
    <br />
    <br />
    <% } else if (HttpUtility.UrlDecode(Request["maindet"]) == "antivirus") { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;"><strong><span class="stippel">
                <img src="<%= LS.General.PathPrefix() %>images/bug16.png" hspace="1" align="absbottom" /></span> Antivirus</strong></td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="1" cellspacing="0">

                    <% if (DsAntivirus.Rows.Count == 0 && DsAntivirusSoftware.Rows.Count == 0) { %>
                    <tr>
                        <td>
                            <br />
                            &nbsp;No information found<br />
                        </td>
                    </tr>
                    <% } else { %>
                    <tr>
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Last Changed</td>
                        <td align="right" valign="middle" class="tblcell">&nbsp;
                                <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=xls&amp;det=web50hwantivirus&amp;@assetid=<%: Request["assetid"] %>&amp;title=ExportFeaturesXLS">
                                    <img src="<%= LS.General.PathPrefix() %>images/excel.png" border="0" align="absbottom" title="Export to Excel" />
                                </a>
                            &nbsp;
                                <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=csv&amp;det=web50hwantivirus&amp;@assetid=<%: Request["assetid"] %>&amp;title=ExportFeaturesCSV">
                                    <img src="<%= LS.General.PathPrefix() %>images/csv.png" border="0" align="absbottom" title="Export to CSV" />
                                </a>
                            &nbsp;
                                <a class="clicklink exportlink" href="<%= LS.General.PathPrefix() %>export.aspx?export=xml&amp;det=web50hwantivirus&amp;@assetid=<%: Request["assetid"] %>&amp;title=ExportFeaturesXML">
                                    <img src="<%= LS.General.PathPrefix() %>images/xml.png" border="0" align="absbottom" title="Export to XML" />
                                </a>
                            &nbsp;&nbsp;
                        </td>
                    </tr>
                    <% int antivirusRowNumber = 1;
                       foreach (System.Data.DataRow dr in DsAntivirus.Rows) { %>
                    <tr <% if (antivirusRowNumber % 2 == 0) { %>class="ne"
                        <% } %>>
                        <td width="16" align="center" valign="middle" class="stippel">
                            <img src="<%= LS.General.PathPrefix() %>images/bug16.png" align="absbottom" />
                        </td>
                        <td class="stippel" style="white-space: nowrap"><%: dr["DisplayName"] %>&nbsp;</td>
                        <td align="right" class="lef"><% try { %><%= ((DateTime)dr["LastChanged"]).ToString(LS.User.Current().DateFormat) %>
                            <% } catch { } %></td>
                        <td width="100%" class="lef">&nbsp;</td>
                    </tr>
                    <% antivirusRowNumber++;
                       }
                       foreach (System.Data.DataRow dr in DsAntivirusSoftware.Rows) { %>
                    <tr <% if (antivirusRowNumber % 2 == 0) { %>class="ne"
                        <% } %>>
                        <td width="16" align="center" valign="middle" class="stippel">
                            <img src="<%= LS.General.PathPrefix() %>images/software.png" align="absbottom" /></td>
                        <td class="stippel" style="white-space: nowrap"><%: dr["SoftwareName"] %>&nbsp;</td>
                        <td align="right" class="lef"><% try { %><%= ((DateTime)dr["Lastchanged"]).ToString(LS.User.Current().DateFormat) %>
                            <% } catch { } %></td>
                        <td width="100%" class="lef">&nbsp;</td>
                    </tr>
                    <% antivirusRowNumber++;
                       } %>
                </table>
            </td>
        </tr>
        <% } %>
    </table>

    <% } else if (HttpUtility.UrlDecode(Request["maindet"]) == "sqlserverinfo") { %>
    <div style="height: 4px"></div>
    <table width="100%" border="0" cellpadding="0" cellspacing="0" id="sqlServerTable">
        <tr>
            <td valign="middle" class="compmenu" style="white-space: nowrap;">
                <img src="<%= LS.General.PathPrefix() %>images/sqlserver16.png" alt="" width="16" height="16" hspace="1" align="absbottom" />
                <strong>SQL Server Information</strong>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <% string tableExtraTopBorder = "";
                   if (!License.HasAccessToFeatures())
                   {
                       tableExtraTopBorder = "border-top:1px solid #CCCCCC;";
                       Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)FeatureManager.Feature.SQLServer).ToString());
                   } %>

                <table width="100%" border="0" cellpadding="2" cellspacing="0" style="<%: tableExtraTopBorder %>">
                    <% if (SqlServers.Count == 0) { %>
                    <br />
                    &nbsp; No SQL server information found
                    <% }
                       // Clustered instances can share the same SqlServerId; show each only once.
                       System.Collections.Generic.List<string> sqlInstances = new System.Collections.Generic.List<string>();
                       for (int i = 0; i <= SqlServers.Count - 1; i++)
                       {
                           LS.Models.SQL_Server.SqlServer ss = SqlServers[i];
                           if (!sqlInstances.Contains(ss.SqlServerId.ToString()))
                           {
                               sqlInstances.Add(ss.SqlServerId.ToString()); %>
                    <tr class="smlt">
                        <td valign="middle" class="tblcellleft">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">SQL Instance</td>

                        <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                    </tr>
                    <tr>
                        <td width="20" align="center" valign="top">
                            <img src="<%= LS.General.PathPrefix() %>images/server_database.png" alt="" width="16" height="16" /></td>
                        <td class="lef sqlServerTableTr" style="white-space: nowrap">
                            <table border="0" cellspacing="0" cellpadding="2">
                                <tr>
                                    <td align="right"><strong>Edition:&nbsp;</strong></td>
                                    <td class="stippel"><%: ss.DisplayVersion %> <%: ss.SkuName %></td>
                                </tr>
                                <tr>
                                    <td align="right"><strong>License:&nbsp;</strong></td>
                                    <td class="stippel"><%: ss.SkuName %></td>
                                </tr>
                                <tr>
                                    <td align="right"><strong>Service name:&nbsp;</strong></td>
                                    <td class="stippel"><%: ss.ServiceName %></td>
                                </tr>
                                <% if (!string.IsNullOrEmpty(ss.InstanceName)) { %>
                                <tr>
                                    <td align="right"><strong>Cluster network name:&nbsp;</strong></td>
                                    <% if (License.HasAccessToFeatures()) { %>
                                    <td class="stippel"><%: ss.InstanceName %></td>
                                    <% } else { %>
                                    <td><a href="https://www.miletra.example/sql-server-cluster-scanning/?data=<%: FeatureGatingQuerystring %>" target="_blank"><b style="color: #FF8A00;">Information not scanned</b></a></td>
                                    <% } %>
                                </tr>
                                <% }
                                   if (!string.IsNullOrEmpty(ss.InstanceId)) { %>
                                <tr>
                                    <td align="right"><strong>Instance ID:&nbsp;</strong></td>
                                    <% if (License.HasAccessToFeatures()) { %>
                                    <td class="stippel"><%: ss.InstanceId %></td>
                                    <% } else { %>
                                    <td><a href="https://www.miletra.example/sql-server-cluster-scanning/?data=<%: FeatureGatingQuerystring %>" target="_blank"><b style="color: #FF8A00;">Information not scanned</b></a></td>
                                    <% } %>
                                </tr>
                                <% } %>
                                <tr>
                                    <td align="right"><strong>Version:&nbsp;</strong></td>
                                    <td class="stippel"><%: ss.Version %></td>
                                </tr>
                                <% if (!string.IsNullOrEmpty(ss.FileVersion)) { %>
                                <tr>
                                    <td align="right"><strong>File version:&nbsp;</strong></td>
                                    <td class="stippel"><%: ss.FileVersion %></td>
                                </tr>
                                <% } %>
                                <tr>
                                    <td align="right"><strong>Service Pack:&nbsp;</strong></td>
                                    <td class="stippel"><%: ss.SpLevel %></td>
                                </tr>
                                <% if (!string.IsNullOrEmpty(ss.IsWow64.ToString())) { %>
                                <tr>
                                    <td align="right"><strong>Wow64:&nbsp;</strong></td>
                                    <td class="stippel"><% if (ss.IsWow64 == 1) { %>True<% } else { %>False<% } %></td>
                                </tr>
                                <% }
                                   if (!string.IsNullOrEmpty(ss.LanguageName)) { %>
                                <tr>
                                    <td align="right"><strong>Language:&nbsp;</strong></td>
                                    <td class="stippel"><%: ss.LanguageName %></td>
                                </tr>
                                <% }
                                   if (!string.IsNullOrEmpty(ss.InstallPath)) { %>
                                <tr>
                                    <td align="right"><strong>Install path:&nbsp;</strong></td>
                                    <td class="stippel"><%: ss.InstallPath %></td>
                                </tr>
                                <% }
                                   if (!string.IsNullOrEmpty(ss.DataPath)) { %>
                                <tr>
                                    <td align="right"><strong>Data path:&nbsp;</strong></td>
                                    <td class="stippel"><%: ss.DataPath %></td>
                                </tr>
                                <% } %>
                                <tr>
                                    <td align="right"><strong>Authentication:&nbsp;</strong></td>
                                    <% if (License.HasAccessToFeatures()) { %>
                                    <td class="stippel"><%= ss.Authentication == 1 ? LS.Extensions.EnumExtension.GetDescription(LS.Enums.SqlServerAuthentication.Windows) : LS.Extensions.EnumExtension.GetDescription(LS.Enums.SqlServerAuthentication.Mixed) %></td>
                                    <% } else { %>
                                    <td><a href="https://www.miletra.example/sql-server-cluster-scanning/?data=<%: FeatureGatingQuerystring %>" target="_blank"><b style="color: #FF8A00;">Information not scanned</b></a></td>
                                    <% } %>
                                </tr>
                                <tr>
                                    <td align="right"><strong>Clustered:&nbsp;</strong></td>
                                    <% if (License.HasAccessToFeatures()) { %>
                                    <td class="stippel"><%: ss.IsClustered %></td>
                                    <% } else { %>
                                    <td><a href="https://www.miletra.example/sql-server-cluster-scanning/?data=<%: FeatureGatingQuerystring %>" target="_blank"><b style="color: #FF8A00;">Information not scanned</b></a></td>
                                    <% } %>
                                </tr>
                                <% if (ss.Cluster != null && ss.IsClustered) { %>
                                <tr>
                                    <td align="right"><strong>Cluster name:&nbsp;</strong></td>
                                    <% if (License.HasAccessToFeatures()) { %>
                                    <td class="stippel"><%: ss.Cluster.Name %></td>
                                    <% } else { %>
                                    <td><a href="https://www.miletra.example/sql-server-cluster-scanning/?data=<%: FeatureGatingQuerystring %>" target="_blank"><b style="color: #FF8A00;">Information not scanned</b></a></td>
                                    <% } %>
                                </tr>
                                <% } %>
                            </table>
                        </td>
                    </tr>

                    <% if (ss.Services.Any()) { %>
                    <tr>
                        <td align="center">&nbsp;</td>
                        <td class="lef sqlServerTableTr" style="white-space: nowrap">
                            <table border="0" cellspacing="0" cellpadding="2" class="sqlServerTable">
                                <tr>
                                    <td valign="middle" class="tblcellleft">&nbsp;</td>
                                    <td valign="middle" class="tblcell" style="white-space: nowrap">Service Name</td>
                                    <td valign="middle" class="tblcell" style="white-space: nowrap">Start Mode</td>
                                    <td valign="middle" class="tblcell" style="white-space: nowrap">State</td>
                                </tr>

                                <% foreach (LS.Models.SQL_Server.SqlServerService s in ss.Services) { %>
                                <tr>
                                    <td>
                                        <img src="<%= LS.General.PathPrefix() %>images/services.png" alt="" width="16" height="16" /></td>
                                    <td class="stippel"><%: s.Name ?? "" %></td>
                                    <td class="stippel" align="right"><%: s.StartupType.HasValue ? s.StartupType.ToString() : "" %></td>
                                    <td class="stippel" align="right"><%: s.State.HasValue ? s.State.ToString() : "" %></td>
                                </tr>
                                <% } %>
                            </table>
                        </td>
                    </tr>
                    <% }
                       if (ss.Databases.Any()) { %>
                    <tr>
                        <td align="center">&nbsp;</td>
                        <td class="lef sqlServerTableTr" style="white-space: nowrap">
                            <table border="0" cellspacing="0" cellpadding="2" class="sqlServerTable">
                                <tr>
                                    <td valign="middle" class="tblcellleft">&nbsp;</td>
                                    <td valign="middle" class="tblcell" style="white-space: nowrap">Database</td>
                                    <td valign="middle" class="tblcell" style="white-space: nowrap">Data size (Kb)</td>
                                    <td valign="middle" class="tblcell" style="white-space: nowrap">Log size (Kb)</td>
                                    <td valign="middle" class="tblcell" style="white-space: nowrap">Log used (Kb)</td>
                                </tr>

                                <% foreach (LS.Models.SQL_Server.SqlServerDatabase db in ss.Databases)
                                   {
                                       if (!LS.Strings.IsDBNullOrEmpty(db.Name)) { %>
                                <tr>
                                    <td>
                                        <img src="<%= LS.General.PathPrefix() %>images/database_SQL.png" alt="" width="16" height="16" /></td>
                                    <td class="stippel"><%: db.Name %></td>
                                    <td class="stippel" align="right"><% try { %><%: Convert.ToDouble(db.DataFilesSizeKb).ToString("##,#") %><% } catch { } %></td>
                                    <td class="stippel" align="right"><% try { %><%: Convert.ToDouble(db.LogFilesSizeKb).ToString("##,#") %><% } catch { } %></td>
                                    <td class="stippel" align="right"><% try { %><%: Convert.ToDouble(db.LogFilesUsedSizeKb).ToString("##,#") %><% } catch { } %></td>
                                </tr>
                                <%     }
                                   } %>
                            </table>
                        </td>
                    </tr>
                    <% }
                       if (ss.Cluster != null && ss.Cluster.ClusterNodes.Any()) { %>
                    <tr>
                        <td align="center">&nbsp;</td>
                        <td class="lef sqlServerTableTr" style="white-space: nowrap; border-bottom: 1px dotted #E1E1E1;">
                            <table border="0" cellspacing="0" cellpadding="2" class="sqlServerTable">
                                <tr>
                                    <td valign="middle" class="tblcellleft">&nbsp;</td>
                                    <td valign="middle" class="tblcell" style="white-space: nowrap">Cluster node</td>
                                </tr>
                                <% if (License.HasAccessToFeatures())
                                   {
                                       foreach (LS.Models.SQL_Server.SqlServerClusterNode cn in ss.Cluster.ClusterNodes) { %>
                                <tr>
                                    <td>
                                        <img src="<%= LS.General.PathPrefix() %>images/cluster16.png" alt="" width="16" height="16" /></td>
                                    <% if (cn.LinkedAssetId.HasValue && cn.LinkedAssetId > 0) { %>
                                    <td class="stippel">
                                        <a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetId=<%: cn.LinkedAssetId %>" class="popup" rel="<%: cn.LinkedAssetId %>"><%: cn.Name %></a>
                                    </td>
                                    <% } else { %>
                                    <td class="stippel"><%: cn.Name %></td>
                                    <% } %>
                                </tr>
                                <%     }
                                   } else { %>
                                <tr>
                                    <td>
                                        <img src="<%= LS.General.PathPrefix() %>images/cluster16.png" alt="" width="16" height="16" /></td>
                                    <td>
                                        <a href="https://www.miletra.example/sql-server-cluster-scanning/?data=<%: FeatureGatingQuerystring %>" target="_blank"><b style="color: #FF8A00;">Information not scanned</b></a>
                                    </td>
                                </tr>
                                <% } %>
                            </table>
                        </td>
                    </tr>
                    <% }
                           }
                       } %>
                </table>
                <% } else if (HttpUtility.UrlDecode(Request["maindet"]) == "installedupdates") { %>

             <table width="100%" border="0" cellpadding="1" cellspacing="0" id="tblinstalledupdates">
                 <tr>
                     <td width="50%" valign="middle" class="compmenu" style="white-space: nowrap;"><strong>
                         <span class="stippel"><img src="<%= LS.General.PathPrefix() %>images/reliabilityrecords.png" width="16" height="16" align="absbottom" /></span>Installed updates</strong>
                     </td>
                 </tr>
                 <tr>
                     <td valign="top">
                         <table width="100%" border="0" cellpadding="1" cellspacing="0">
                             <% if (InstalledUpdates.Count > 0) { %>
                                 <tr>
                                     <td valign="middle" class="tblcell"></td>
                                     <td valign="middle" class="tblcell">KB</td>
                                     <td valign="middle" class="tblcell">Product</td>
                                     <td valign="middle" class="tblcell">Source</td>
                                     <td valign="middle" class="tblcell">User</td>
                                     <td valign="middle" class="tblcell">Installed on</td>
                                     <td valign="middle" class="tblcell">&nbsp;</td>
                                 </tr>
                                 <% string kb = string.Empty;
                                    foreach (LS.Models.InstalledUpdate installedUpdate in InstalledUpdates) { %>
                                     <tr>
                                         <td class="lef" style="white-space: nowrap">
                                            <% if (kb != installedUpdate.Kb) { %>
                                             <img src="<%= LS.General.PathPrefix() %>images/reliabilityrecords.png" alt="feature" width="16" height="16" />
                                            <% } %>
                                         </td>
                                         <td class="lef" style="white-space: nowrap"><%: kb == installedUpdate.Kb ? string.Empty : installedUpdate.Kb %></td>
                                         <td class="lef" style="white-space: nowrap"><%: installedUpdate.ProductName %></td>
                                         <td class="lef" style="white-space: nowrap"><%: installedUpdate.SourceName %></td>
                                         <td class="lef" style="white-space: nowrap"><%: installedUpdate.User %></td>
                                         <td class="lef" style="white-space: nowrap"><%: installedUpdate.InstalledOn.ToString(LS.User.Current().DateTimeFormat) %></td>
                                         <td class="lef" width="100%">&nbsp;</td>
                                     </tr>
                                 <% kb = installedUpdate.Kb;
                                    } %>
                             </table>
                         </td>
                     </tr>
                 <% } else { %>
                     <tr>
                         <td>
                             <br />
                             &nbsp;No information found<br />
                         </td>
                     </tr>
                <% } %>
                 </table>

             <% } %>
            </td>
        </tr>
    </table>
</asp:Content>
