<%@ Page Title="" Language="C#" MasterPageFile="Echo.master" AutoEventWireup="true" CodeFile="EchoAssets.aspx.cs" Inherits="Scanning_Assets_EchoAssets" EnableViewState="false" %>
<%@ MasterType VirtualPath="~/Assets/Echo/Echo.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">

    <title>LsAgent Assets | Scanning</title>
    <style type="text/css">
        #contentSite {
            padding-left: 0px;
            min-height: 300px !important;
        }
         #assetstable tbody tr:nth-child(2n+1) {
             background-color: var(--surface-muted);
         }
        .sorting_asc {
            background: url("<%= LS.General.PathPrefix() %>images/sort_desc.png") no-repeat scroll right center transparent;
        }

        .sorting_desc {
            background: url("<%= LS.General.PathPrefix() %>images/sort_asc.png") no-repeat scroll right center transparent;
        }
        #assetstable, #assetstablefixed {
            white-space: nowrap;
            mso-word-wrap: normal;
            empty-cells: show;
            border-bottom: 1px solid #B6B6B6;
            float: left;
            border-collapse: collapse;
            border-left: 1px solid #B6B6B6;
        }
        #assetstable th, #assetstablefixed th {
            font-size: 11px;
            height: 18px;
            text-align: left;
            padding-right: 3px;
            padding-left: 5px;
            padding-top: 2px;
            padding-bottom: 2px;
        }
        #assetstable td {
            padding-right: 5px;
            padding-left: 5px;
            padding-top: 1px;
            padding-bottom: 1px;
        }
        #assetstable td span, #assetstable td div {
            white-space: nowrap;
        }
        #assetstablefixed {
            position: fixed;
            background: var(--bg-table-header);
        }
        #echoassetsconfigbar {
            position: fixed;
            left: <%: LS.General.GetNavigationLeftWidth() + 20 %>px;
            height: 21px;
        }
        #contentSite, .configblock {
            padding-bottom: 0px;
        }
        .content, #contentSite {
            margin-bottom: 1px !important;
        }
        #assetstablefixed thead tr:first-child th {
            cursor: pointer;
        }
        .sorting_asc {
            background: url("<%= LS.General.PathPrefix() %>images/sort_desc.png") no-repeat scroll right center transparent !important;
        }
        .sorting_desc {
        
            background: url("<%= LS.General.PathPrefix() %>images/sort_asc.png") no-repeat scroll right center transparent !important;
        }
        #assetstable tr.notenabled {
            background-color: var(--surface-danger-alt) !important;
        }
    </style>
    <script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
        window.currentpage = 1;

        $(document).ready(function () {

            <% if (!License.HasAccessToFeatures()) { %>
            $("#assetsdiv").addClass("disabledbutton");
            $("#removeFilters").addClass("disabledbutton");
            <% } %>


            $("#navigationLeft a#echoassets").addClass('active');
            if (parseInt($('#assetstotal').val()) < parseInt($('#AssetsPagesize').val())) $('#AssetsNextp').addClass('disabled');
            setAssetsFixedHeader();
            $('#totalassets').html('(' + $('#assetstotal').val() + ')');
        });

        function setAssetsFixedHeader() {
            $('#assetstable thead').css('visibility', '');
            $('#assetstablefixed').css('width', parseInt($('#assetstable').width()) + 'px');
            $('#assetstable thead tr:first-child th').each(function () {
                var width = parseInt($(this).width()) + 'px';
                $('#assetstablefixed thead tr:first-child th:nth-child(' + ($(this).index() + 1) + ')').css('width', width);
                $('#assetstable thead tr:first-child th:nth-child(' + ($(this).index() + 1) + ')').css('width', width);
            });
            $('#assetstable thead').css('visibility', 'hidden');
            $('#echoassetsconfigbar').css('width', parseInt($(window).width()) - parseInt('<%: LS.General.GetNavigationLeftWidth() + 10 %>') + 'px');
            $('#assetstablefixed').css('left', (parseInt($(window).scrollLeft()) * -1) + parseInt('<%: LS.General.GetNavigationLeftWidth() + 10 %>') + 'px');
        }

        $(window).resize(function () {
            setAssetsFixedHeader();
        });

        $(window).scroll(function () {
            $('#assetstablefixed').css('left', (parseInt($(window).scrollLeft()) * -1) + parseInt($('#navigationLeft').width()) + 50 + 'px');
        });

        $(document).on('keyup', '#assetstablefixed .filtercol', function (event) {
            window.currentpage = 1;
            clearTimeout(window.timeout);
            window.timeout = setTimeout(function () { $('#assetstable').attr('data-page', '1'); getAssets(); }, 1500);
        });
        $(document).on('change', '#assetstablefixed select', function (event) {
            $('#assetstable').attr('data-page', '1');
            getAssets();
        });

        $(document).on('click', '#assetstablefixed thead tr:first-child th:not(:first-child)', function () {
            $('#assetstable').attr('data-sort', $(this).index() + 1).attr('data-order', $(this).hasClass('sorting_asc') ? 'desc' : 'asc');
            getAssets();
        });

        function getAssets() {
            ShowLoading();
            var filter = {};
            filter['sort'] = $('#assetstable').attr('data-sort');
            filter['order'] = $('#assetstable').attr('data-order');
            filter['page'] = $('#assetstable').attr('data-page');
            filter['top'] = $('#AssetsPagesize').val();
            for(var i = 1; i < 16; i++) {
                filter['s' + i] = $('#assetstablefixed .colfilter' + i).val();
            }
            $('#assetsdiv').load('<%= LS.General.PathPrefix() %>Assets/Echo/Assets.aspx', filter, function () {
                $('#totalassets').html('(' + $('#assetstotal').val() + ')');
                setAssetsFixedHeader();
                $('#AssetsCurpage').html($('#assetstable').attr('data-page'));
                if($('#AssetsCurpage').html() === '1') {
                    $('#AssetsPrevp').addClass('disabled');
                } else {
                    $('#AssetsPrevp').removeClass('disabled');
                }
                if(parseInt($('#AssetsPagesize').val()) * $('#assetstable').attr('data-page') >= parseInt($('#assetstotal').val())) {
                    $('#AssetsNextp').addClass('disabled');
                } else {
                    $('#AssetsNextp').removeClass('disabled');
                }
                HideLoading();
            });
        }

        function ShowLoading() {
            $("#loadingDialog").show();
            $("#loadingDialog2").show();
        }
        function HideLoading() {
            $("#loadingDialog").hide();
            $("#loadingDialog2").hide();
        }

        $(document).on('click', '.removeFilters', function (e) {
            e.preventDefault();
            $('#assetstable').attr('data-page', '1');
            $('#assetstablefixed input').val('');
            $('#assetstablefixed select').val('-1');
            getAssets();
        });

        $(document).on('click', '#AssetsNextp', function (event) {
            event.preventDefault();
            if ($("#AssetsNextp").hasClass("disabled")) return;
            $('#assetstable').attr('data-page', parseInt($('#assetstable').attr('data-page')) + 1);
            getAssets();
        });
        $(document).on('click', '#AssetsPrevp', function (event) {
            event.preventDefault();
            if ($('#assetstable').attr('data-page') === '1') return;
            $('#assetstable').attr('data-page', parseInt($('#assetstable').attr('data-page')) - 1);
            getAssets();
        });

        $(document).on('change', '#AssetsPagesize', function () {
            getAssets();
        });

        $(document).off('click', '.toggleAllEchoAssets');
        $(document).on('click', '.toggleAllEchoAssets', function (e) {
            if ($('#assetstablefixed .toggleAllEchoAssets').is(':checked')) {
                $('#assetstable tbody tr td:first-child input').prop('checked', true);
            } else {
                $('#assetstable tbody tr td:first-child input').prop('checked', false);
            }
        });

        function getSelectedAssets() {
            var assetIds = [];
            $('#assetstable .row-selector:checked').each(function () {
                var rowAssetId = $(this).closest('tr').data('assetid');
                assetIds.push(rowAssetId);
            });

            return assetIds;
        }

        $(document).off('click', '.changeStatus');
        $(document).on('click', '.changeStatus', function (e) {
            e.preventDefault();
            var rel = $(this).attr('rel');
            var assetIdsString = getSelectedAssets().join(",");

            if (assetIdsString.length === 0) {
                CustomAlert('No assets selected.', 'Info', 'info');
            }
            else {
                //make call to 'EnableAsset'
                $.ajax({
                    url: '<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=EnableAssets',
                    type: 'POST',
                    data: {
                        echoAssetIds: assetIdsString,
                        rel: rel
                    },
                    success: function (data) {
                        getAssets();
                    }
                });
            }
        });

        $(document).off('click', '.moveAssets');
        $(document).on('click', '.moveAssets', function (e) {
            e.preventDefault();
            var assetIds = getSelectedAssets();
            var assetIdsString = assetIds.join(",");

            if (assetIdsString.length === 0) {
                CustomAlert('No assets selected.', 'Info', 'info');
            }
            else {
                //make call to 'MoveAssets'
                StandardDialog($(this).attr('href'), "Move asset(s) to group", function (data) {
                    var d = $.parseJSON(data);

                    if (d.Error == false) {
                        getAssets();
                    }
                    else {
                        CustomAlert(d.Emsg, "Error", "error");
                        return false;
                    }
                }, 'Ok', assetIdsString);
            }
        });

        $(document).off('click', '.deleteAsset');
        $(document).on('click', '.deleteAsset', function (e) {
            e.preventDefault();

            var assetIds = getSelectedAssets();
            var assetIdsString = assetIds.join(",");

            if (assetIdsString.length === 0) {
                CustomAlert('No assets selected.', 'Info', 'info');
            }
            else {
                CustomConfirmdialog('Are you sure you want to remove these assets? This will uninstall the client on these machines.', function (data) {
                    if (data) {
                        //make call to 'DeleteAssets'
                        $.ajax({
                            url: '<%= LS.General.PathPrefix() %>Scanning/Echo/EchoActions.aspx?action=DeleteAssets',
                            type: 'POST',
                            data: {
                                echoAssetIds: assetIdsString
                            },
                            success: function (data) {
                                getAssets();
                            }
                        });
                    }
                    else return false;
                });
            }
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">
        <div id='loadingDialog' class='ui-widget-overlay' style='position: fixed; text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>
        <div id='loadingDialog2' style='padding: 5px; border: 1px solid black; background-color: white; color: black; font-size: 20px; position: fixed; top: 50%; left: 40%; z-index: 1009; display: none;'>
            <span>
                <img class="loadingGif" style='float: left; margin-right: 5px;' src='<%= LS.General.PathPrefix() %>images/loading.gif' width="24" height="24" /><div style='float: left;'>Processing ...</div>
            </span>
        </div>
        <div class="configblock" style="margin-top: 0px;">
            <div class="configbartop" id="echoassetsconfigbar" style="height: 22px;">
                <table style="table-layout: fixed; width: 100%">
                    <tr>
                        <td style="vertical-align: top">LsAgent Assets 
                            <% if (License.HasAccessToFeatures()) { %>
                                <span id="totalassets">(0)</span>
                                <a style="margin-left: 15px; margin-right: 15px" class="removeFilters" href="#" id="removeFilters">Remove filters</a>
                            <% } %>
                        </td>
                        <% if (License.HasAccessToFeatures()) { %>
                            <td style="vertical-align: top; text-align: center">
                                <div>
                                    <a href="#" id="AssetsPrevp" rel="1" class="disabled prevbtn">
                                        <img width="12" height="12" align="middle" style="margin-left: -1px; margin-right: 5px;" src="<%= LS.General.PathPrefix() %>css\images\back_enabled.png">&nbsp;Previous</a>
                                    <span>- </span>
                                    <span style="margin-left: 5px; margin-right: 5px;" id="AssetsCurpage">1</span>
                                    <span>- </span>
                                    <a href="#" id="AssetsNextp" rel="2" class="nextbtn">Next&nbsp;<img width="12" height="12" align="middle" style="margin-right: -1px; margin-left: 5px;" src="<%= LS.General.PathPrefix() %>css\images\forward_enabled.png"></a>
                                </div>
                            </td>

                            <td style="vertical-align: top; text-align: right">
                                <span>Display: </span>
                                <select style="margin-top: -6px; margin-right: 20px; padding-bottom: 1px;" id="AssetsPagesize" class="stylish">
                                    <option value="100">100</option>
                                    <option value="500">500</option>
                                    <option value="1000">1000</option>
                                </select>
                            </td>
                        <% } %>
                    </tr>
                </table>
            </div>
        
        <div class="content" style="margin-bottom: 10px; margin-top: 29px;">
            <% if (!License.HasAccessToFeatures()) { %>
                <div style="margin-left: 10px;">
                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 17.ToString()); %> 
                </div> 
            <% } %>

            <div id="assetsdiv"><% Server.Execute(LS.General.PathPrefix() + "Assets/Echo/Assets.aspx?sort=3&order=asc&" + Request.QueryString?.ToString()); %></div>
        </div> 
    </div>
</asp:Content>
