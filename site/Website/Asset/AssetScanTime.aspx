<%@ Page Language="C#" MasterPageFile="~/asset.master" EnableViewState="false" EnableEventValidation="false" Inherits="Asset_AssetScanTime" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Models" %>
<%@ Import Namespace="LS.Models.Assets" %>
<%@ Import Namespace="LS.CustomControls" %>
<asp:Content ID="Content1" ContentPlaceHolderID="assethead" runat="server">
    <style type="text/css">
        div.summaryGroupHeader {
            margin-top: 5px;
        }
        tr.assetsummaryrow td {
            white-space: nowrap !important;
        }
        tr.assetsummaryrow > td:not(:first-child) {
            padding-left: 11px;
        }
        .summaryGroupColumn {
            padding-left: 10px;
        }
        .assetsummaryrow > td {
            padding: 3px 0px;
        }
        .assetsummaryrow > td:first-child {
            padding-left: 10px;
        }
        .hidden {
            display: none;
        }
    </style>
    <script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
        $(document).ready(function () {
            fixScanTimeRows();
        });

        $(document).on('change', '#showNotScannedTargets', function () {
            $(this).attr('disabled', 'disabled');
            $.post('<%= LS.General.PathPrefix() %>AssetActions.aspx?action=showNotScannedTargets&value=' + ($(this).prop('checked') ? '1' : '0'));
            fixScanTimeRows();
            $(this).removeAttr('disabled');
        });

        function fixScanTimeRows() {
            if (!$('#showNotScannedTargets').prop('checked')) {
                $('.assetsummaryrow').each(function () {
                    if ($(this).find('td:nth-child(2) div').html().trim() === 'Never') {
                        $(this).addClass('hidden');
                        if ($(this).next().hasClass('assetsummaryrow')) {
                            if ($(this).hasClass('ne')) {
                                $(this).next().addClass('ne');
                            }
                            else {
                                $(this).next().removeClass('ne');
                            }
                        }
                    }
                    else if ($(this).next().hasClass('assetsummaryrow')) {
                        if ($(this).hasClass('ne')) {
                            $(this).next().removeClass('ne');
                        }
                        else {
                            $(this).next().addClass('ne');
                        }
                    }
                });
                for (var i = 1; i < 6; i++) {
                    if ($('.assetsummaryrow:not(.hidden)[rel="' + i + '"]').length === 0) {
                        $('#allScanTimes tr[rel="' + i + '"]').addClass('hidden');
                    }
                }
            }
            else {
                $('#allScanTimes tr').removeClass('hidden');
                $('.assetsummaryrow').each(function () {
                    if ($(this).next().hasClass('assetsummaryrow')) {
                        if ($(this).hasClass('ne')) {
                            $(this).next().removeClass('ne');
                        }
                        else {
                            $(this).next().addClass('ne');
                        }
                    }
                });
            }
        }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="assetdetail" runat="server">
<% if (ViewModel.DsAsset.Rows.Count > 0) { %>
    <div class="mhead" <% if (!LS.WS.AssetScanTime.AssetTypesToShowNotScannedFor.Contains(ViewModel.AssetType)) { %>style="display: none;"<% } %>>
        <table width="100%" border="0" cellspacing="0" cellpadding="0">
            <tbody>
                <tr>          
                    <td>
                        <input type="checkbox" id="showNotScannedTargets" <% if (ViewModel.ShowNotScannedTargets) { %>checked="checked"<% } %>/>
                    </td>
                    <td>
                        <label for="showNotScannedTargets" style="white-space: nowrap;">
                            Show scanning targets which haven't been scanned (yet)
                        </label>
                    </td>
                    <td width="100%"></td>
                </tr>
            </tbody>
        </table>
    </div>
    
    <table width="100%" border="0" cellpadding="2" cellspacing="0" id="allScanTimes">
        <%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Scan summary", true, 3, "scantime.png", "1", ViewModel.HiddenIfTrue(!ViewModel.HasSummaryData), "") %>
        <%= LS.WS.AssetPageActions.MakeSummaryColumnsRow(new string[] { string.Empty, "Date", string.Empty }, "1", ViewModel.HiddenIfTrue(!ViewModel.HasSummaryData)) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Created at",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["Firstseen"] }), string.Empty },
            Info = "This value represents the first time Miletra or a user manually added this asset to the assets list. It does not require a successful scan.",
            BackgroundColor = true,
            Rel = "1",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["Firstseen"] })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Last successful scan",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["Lastseen"] }), string.Empty },
            Info = "This value represents the last time Miletra was able to successfully scan this asset directly.",
            Rel = "1",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["Lastseen"] }),
            Extras = new Dictionary<string, string> { { "Credential(s)", ViewModel.DsAsset.Rows[0]["LastseenCredentials"].ToString() } }
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Last scan attempt",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["Lasttried"] }), string.Empty },
            Info = "This value represents the last time Miletra tried to scan this asset directly.",
            Warning = ((assetmaster)Master).ViewModel.ErrorCount > 0 ? "Scan issue found, please check the \"Scan Issues\" tab for the details." : string.Empty,
            BackgroundColor = true,
            Rel = "1",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["Lasttried"] }),
            Extras = new Dictionary<string, string> { { "Credential(s)", ViewModel.DsAsset.Rows[0]["LasttriedCredentials"].ToString() } }
        }) %>

        <%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Direct agentless scans", true, 3, "Asset-Recognition-Icon.png", "2", ViewModel.HiddenIfTrue(!ViewModel.HasDirectAgentlessData), "") %>
        <%= LS.WS.AssetPageActions.MakeSummaryColumnsRow(new string[] { string.Empty, "Last attempt", string.Empty }, "2", ViewModel.HiddenIfTrue(!ViewModel.HasDirectAgentlessData)) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "On-premises AD Computer Path",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["lastscheduled"] }), string.Empty },
            Info = "The last time that this asset was scanned using an on-premises Active Directory Computer Path target.",
            BackgroundColor = true,
            Rel = "2",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["lastscheduled"] })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "On-premises AD Domain",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["lastactivescan"] }), string.Empty },
            Info = "The last time that this asset was scanned using an on-premises Active Directory Domain target.",
            Rel = "2",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["lastactivescan"] })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Asset Radar",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["LastAssetRadarScan"] }), string.Empty },
            BackgroundColor = true,
            Rel = "2",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["LastAssetRadarScan"] })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Credential-free Device Recognition",
            ColumnData = new string[] { ViewModel.LastAssetChangeLog.HasValue ? ViewModel.LastAssetChangeLog.Value.ToString(LS.User.Current().DateFormat + " HH:mm:ss") : "Never", string.Empty },
            Rel = "2",
            Class = ViewModel.LastAssetChangeLog.HasValue ? string.Empty : "hidden"
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "IP range",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["lastipscan"] }), string.Empty },
            BackgroundColor = true,
            Rel = "2",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["lastipscan"] })
        }) %>
        <% if (ViewModel.IsWindows) { %><%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Workgroup",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["lastWorkgroupScan"] }), string.Empty },
            Rel = "2",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["lastWorkgroupScan"] })
        }) %>
        <% } %><%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Manual",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["Lasttriggered"] }), string.Empty },
            BackgroundColor = true,
            Rel = "2",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["Lasttriggered"] }),
            Extras = new Dictionary<string, string> { { "Credential(s)", ViewModel.DsAsset.Rows[0]["LasttriggeredCredentials"].ToString() } }
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Microsoft Entra ID (Azure Active Directory)",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["AzureAd"] }), string.Empty },
            Rel = "2",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["AzureAd"] })
        }) %>

        <%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Indirect agentless scans", true, 3, "virtual.png", "3", ViewModel.HiddenIfTrue(!ViewModel.HasIndirectAgentlessData), "") %>
        <%= LS.WS.AssetPageActions.MakeSummaryColumnsRow(new string[] { string.Empty, "Date", string.Empty }, "3", ViewModel.HiddenIfTrue(!ViewModel.HasIndirectAgentlessData)) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Intune",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["Intune"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Intune) }), string.Empty },
            BackgroundColor = true,
            Rel = "3",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["Intune"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Intune) })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "VMware Workspace One UEM",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["VMwareWorkspaceOneUEM"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.VMwareWorkspaceOneUem) }), string.Empty },
            Rel = "3",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["VMwareWorkspaceOneUEM"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.VMwareWorkspaceOneUem) })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Chrome OS",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["ChromeOs"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.ChromeOs) }), string.Empty },
            BackgroundColor = true,
            Rel = "3",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["ChromeOs"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.ChromeOs) })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Hyper-V",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["HypervGuest"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.HyperV) }), string.Empty },
            Rel = "3",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["HypervGuest"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.HyperV) })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Vmware",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["VmwareGuest"], ViewModel.DsAsset.Rows[0]["VmwareEsxi"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Vmware) }), string.Empty },
            BackgroundColor = true,
            Rel = "3",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["VmwareGuest"], ViewModel.DsAsset.Rows[0]["VmwareEsxi"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Vmware) })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "AWS",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["AwsInstance"], ViewModel.DsAsset.Rows[0]["AwsContainer"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Aws) }), string.Empty },
            Rel = "3",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["AwsInstance"], ViewModel.DsAsset.Rows[0]["AwsContainer"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Aws) })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Azure",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["Azure"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Azure) }), string.Empty },
            BackgroundColor = true,
            Rel = "3",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["Azure"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Azure) })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "SCCM",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["lastSccmScan"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Sccm) }), string.Empty },
            Rel = "3",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["lastSccmScan"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Sccm) })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Citrix",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["Citrix"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Citrix) }), string.Empty },
            BackgroundColor = true,
            Rel = "3",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["Citrix"], ViewModel.IndirectScans.FirstOrDefault(x => x.ScannedById == ScannedBy.Citrix) })
        }) %>

        <%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Limited agentless scans", true, 3, "performance.png", "4", ViewModel.HiddenIfTrue(!ViewModel.HasLimitedAgentlessData), "") %>
        <%= LS.WS.AssetPageActions.MakeSummaryColumnsRow(new string[] { string.Empty, "Date", string.Empty }, "4", ViewModel.HiddenIfTrue(!ViewModel.HasLimitedAgentlessData)) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Performance",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["LastPerformanceScan"] }), string.Empty },
            BackgroundColor = true,
            Rel = "4",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["LastPerformanceScan"] })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Last warranty try",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["LastWarrantyTry"] }), string.Empty },
            BackgroundColor = true,
            Rel = "4",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["LastWarrantyTry"] })
        }) %>
        <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
            Title = "Last warranty success",
            ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["LastWarrantySuccess"] }), string.Empty },
            BackgroundColor = true,
            Rel = "4",
            Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["LastWarrantySuccess"] })
        }) %>

        <% if (ViewModel.IsWindowsOrLinuxOrMac) { %><%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Agent scans", true, 3, "lsagent_asset16.png", "5", ViewModel.HiddenIfTrue(!ViewModel.HasAgentData), "") %>
            <%= LS.WS.AssetPageActions.MakeSummaryColumnsRow(new string[] { string.Empty, "Date", "Version" }, "5", ViewModel.HiddenIfTrue(!ViewModel.HasAgentData)) %>
            <% if (ViewModel.IsWindows) { %>
                <tr class="ne assetsummaryrow<% if (string.IsNullOrEmpty(ViewModel.DsAsset.Rows[0]["lastlspush"].ToString())) { %> hidden<% } %>" rel="5">
                    <td width="150" align="right" valign="top"><strong>LsPush:</strong>&nbsp;</td>
                    <td align="left" class="stippel">
                        <div>
                            <%: ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["lastlspush"] }) %>
                        </div>
                    </td>
                    <td><%: ViewModel.DsAsset.Rows[0]["LsPushVersion"].ToString() %><% if (ViewModel.DsAsset.Rows[0]["lastlspush"].ToString() != "" && ViewModel.DsAsset.Rows[0]["LsPushVersion"].ToString() != ViewModel.DsLsClient.Rows[0]["LatestLspushVersion"].ToString()) { %><span class="rred"> - Warning: Latest Lspush version is <%: ViewModel.DsLsClient.Rows[0]["LatestLspushVersion"].ToString() %></span><% } %></td>
                    <td></td>
                </tr>
            <% } %><%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
                Title = "LsAgent directly via scan server",
                ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["LastLsAgentDirect"] }), string.IsNullOrEmpty(ViewModel.DsAsset.Rows[0]["LsAgentVersionDirect"].ToString()) ? string.Empty : ViewModel.DsAsset.Rows[0]["LsAgentVersionDirect"].ToString() },
                Rel = "5",
                Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["LastLsAgentDirect"] })
            }) %>
            <%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
                Title = "LsAgent via relay",
                ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["LastLsAgentThroughRelay"] }), string.IsNullOrEmpty(ViewModel.DsAsset.Rows[0]["LsAgentVersionThroughRelay"].ToString()) ? string.Empty : ViewModel.DsAsset.Rows[0]["LsAgentVersionThroughRelay"].ToString() },
                BackgroundColor = true,
                Rel = "5",
                Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["LastLsAgentThroughRelay"] })
            }) %>
            <% if (ViewModel.IsWindows) { %><%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
                Title = "LsFallback",
                ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["LastLsFallBack"] }), string.Empty },
                Rel = "5",
                Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["LastLsFallBack"] })
            }) %>
            <% } %><% } %><% if (ViewModel.HasSensorScanData) { %><%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Sensor scans", true, 3, "networkdiscovery16.png", "6", "", "") %>
            <%= LS.WS.AssetPageActions.MakeSummaryColumnsRow(new string[] { string.Empty, "Date", "Sensor" }, "6", "") %>
            <% if (ViewModel.DsAsset.Columns.Contains("OtLastScan")) { %><%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
                Title = "OT",
                ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["OtLastScan"] }), ViewModel.DsAsset.Rows[0]["OtSensorName"].ToString() },
                BackgroundColor = true,
                Rel = "6",
                Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["OtLastScan"] })
            }) %>
            <% } %><% if (ViewModel.DsAsset.Columns.Contains("IomtLastScan")) { %><%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
                Title = "IoMT",
                ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["IomtLastScan"] }), ViewModel.DsAsset.Rows[0]["IomtSensorName"].ToString() },
                Rel = "6",
                Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["IomtLastScan"] })
            }) %>
            <% } %><%= LS.WS.AssetPageActions.MakeSummaryRow(new AssetSummaryRow {
                Title = "IT",
                ColumnData = new string[] { ViewModel.GetDateOrNever(new object[] { ViewModel.DsAsset.Rows[0]["ItLastScan"] }), ViewModel.DsAsset.Rows[0]["ItSensorName"].ToString() },
                BackgroundColor = true,
                Rel = "6",
                Class = ViewModel.HiddenIfEmpty(new object[] { ViewModel.DsAsset.Rows[0]["ItLastScan"] })
            }) %>
        <% } %>
    </table>

<% if (ViewModel.IsWindows) { %>
    <br class="clear"/>

    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td class="compmenu" style="white-space: nowrap;" width="50%" valign="middle">
                <strong><%= new LsIconControl("lastseen.png", "", 16, "", "", "", "") %>&nbsp;Scan Items</strong>
            </td>
        </tr>
        <tr>
            <td>
                <a href="<%= LS.General.PathPrefix() %>Scanning/Itemwaittime/" class="btn" style="margin: 15px;">
                    <%= new LsIconControl("lastseen.png", string.Empty, 12, "", "", "", "") %>&nbsp;View Scanned Item Interval
                </a>
            </td>
        </tr>
        <tr>
            <td>
                <table border="0" cellpadding="2" cellspacing="0" class="sortable" style="border-top:1px solid #CCCCCC; border-color: var(--border-subtle);">
                    <tr>
                        <td width="16" class="tblcell">&nbsp;</td>
                        <td align="left" class="tblcell" style="white-space: nowrap">Scan item</td>
                        <td align="left" class="tblcell" style="white-space: nowrap">Wait time (days)</td>
                        <td align="left" class="tblcell" style="white-space: nowrap">Last scan attempt</td>
                        <td align="left" class="tblcell" style="white-space: nowrap">Scan time (seconds)</td>
                        <td width="100%" align="left" class="tblcell">&nbsp;</td>
                    </tr>
                    <%
                        int rowIndex = 1;
                        foreach (DataRow row in ViewModel.DsScanTime.Rows) { %>
                        <tr <% if (rowIndex % 2 == 0) { %>class="ne" <% } %>>
                            <td width="16" align="center" valign="middle">
                                <%= new LsIconControl(string.IsNullOrEmpty(row["lasttime"].ToString()) ? "nok.png" : "clock.png", string.Empty, 10, "", "", "", "") %>
                            </td>
                            <td align="left" style="text-transform:capitalize;white-space: nowrap;">
                                <%: row["CFGname"].ToString().ToLowerInvariant() %>
                            </td>
                            <td align="right" style="white-space: nowrap">
                                <% if ((ScanItemMode)row["Mode"] == ScanItemMode.Disabled) { %>
                                    Disabled
                                <% } else if (row["Waitdays"].ToString() == "0") { %>
                                    Always
                                <% } else { %><%: row["waitdays"] %>
                                <% } %>
                                &nbsp;&nbsp;
                            </td>
                            <td align="left" style="white-space: nowrap">
                                <% try { %><%= ((DateTime)row["lasttime"]).ToString(LS.User.Current().DateFormat.ToString() + " HH:mm:ss") %>&nbsp;
                                <% } catch { } %>
                            </td>
                            <td align="right" style="white-space: nowrap">
                                <% try { %><%= Convert.ToDouble(row["Scantime"]).ToString("N2") %>
                                <% } catch { %>
                                    &nbsp;
                                <% } %>
                            </td>
                            <td align="right" >&nbsp;</td>
                        </tr>
                        <%
                            rowIndex++;
                        } %>
                </table>
            </td>
        </tr>
    </table>
<% } %>
<% } %>
</asp:Content>
