<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="Configuration_AssetMapping_Default" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8"  %>
<%@ Import Namespace="LS.CustomControls" %>
<%@ Import Namespace="System.Linq" %>


<asp:Content ID="Content3" ContentPlaceHolderID="HeadContent" runat="Server">
     <title>Asset Mapping | Configuration</title>
   
    <script src="<%=LS.General.PathPrefix() %>js/jquery.jeditable.js" type="text/javascript"></script>


    <script type="text/javascript">

        $(document).ready(function () {

            //set menu act
            $("#navigationLeft a#assetmap").addClass("active");

            var height = $(window).height() - 185;

            $("#tblWrap").width(1220);
            $("#tblWrap").height(height);

            window.idTable = $("#assetmapping").dataTable({
                "bSortCellsTop": true,
                "bProcessing": true,
                "bServerSide": true,
                "sAjaxSource": "<%=LS.General.PathPrefix() %>Configuration/Assetmapping/AssetMappingActions.aspx?action=getassetmapping",
                "bScrollInfinite": true,
                "bScrollCollapse": false,
                "bAutoWidth": false, //speed boost
                "bDeferRender": true, //speed boost
                "sScrollY": height,
                "iDisplayLength": 40,
                "aoColumns": [{ "sWidth": "350px" }, { "sWidth": "100px" }, { "sWidth": "350px", sClass: "oidColumns" }, { "sWidth": "350px", sClass: "oidColumns" }, { "sWidth": "50px" }, { "sWidth": "20px"}],

                "fnRowCallback": function (nRow, aData, iDisplayIndex, iDisplayIndexFull) {
                    var originalValue = aData[0];
                    var originalValueModel = aData[2];
                    var oringalValueManufacturer = aData[3];
                    $($(nRow).children().not(":has(select),:eq(5),:has(input)")).editable("<%=LS.General.PathPrefix() %>Configuration/Assetmapping/AssetMappingActions.aspx?action=SaveAsset",
                        {
                            "submitdata": function () {
                                var id = $(this).closest("tr").attr("id");
                                var oid = $(this).closest("tr").children().eq(0).html();
                                var model = $(this).closest("tr").children().eq(2).html();
                                var manufacturer = $(this).closest("tr").children().eq(3).html(); 

                                var changedField = "";

                                if (oid.substr(0, 5) == "<form") {
                                    oid = "";
                                    changedField = "oid";
                                }
                                if (model.substr(0, 5) == "<form") {
                                    model = "";
                                    changedField = "model";
                                    originalValue = originalValueModel;
                                }
                                if (manufacturer.substr(0, 5) == "<form") {
                                    manufacturer = "";
                                    changedField = "manufacturer"
                                    originalValue = oringalValueManufacturer;
                                }

                                return { "row_id": id, "model": model, "oid": oid, "manufacturer": manufacturer, "changedField" : changedField };
                            },
                            onerror: function (xhr) { CustomAlert(xhr.responseText, "Error", "error"); },
                            "select": true,
                            "tooltip": "Click to edit",
                            "onsubmit": function () {
                                $(this).validate(); 



                                return ($(this).valid());
                            },
                            "callback": function () {
                                HighlightObject(this); //animate

                            },
                            intercept: function (jsondata) {
                                obj = jQuery.parseJSON(jsondata);
                                // do something with obj.status and obj.other
                                if (!obj.Error) {
                                    return (obj.AddedRows[0][0]);

                                } else {
                                    CustomAlert(obj.Emsg, "Error", "error");
                                    return originalValue;
                                }
                            }
                        });
                    $(nRow).find("select").on("change", function () {
                        //POST!!!
                        $.post("<%=LS.General.PathPrefix() %>Configuration/Assetmapping/AssetMappingActions.aspx?action=SelectDevice&id=" + $(this).closest("tr").attr("id") + "&val=" + this.value).fail(function (xhr, status, error) { //Save changes
                            CustomAlert(xhr.responseText, "", "info");
                        });
                    });

                    $(nRow).find("input").on("change", function () {
                        //POST!!!
                        var id = $(this).closest("tr").attr("id");
                        var value = this.checked;

                        $.post("<%=LS.General.PathPrefix() %>Configuration/Assetmapping/AssetMappingActions.aspx?action=AllowOverwrite&id=" + id + "&val=" + value).fail(function (xhr, status, error) { //Save changes
                            CustomAlert(xhr.responseText, "", "info");
                        });
                    });

                }
                , "fnInfoCallback": function (iTotal) {
                    window.itotal = iTotal;
                    return "Results: " + iTotal;
                }, "fnServerData": function (sSource, aoData, fnCallback) {

                    $.ajaxSetup(({ cache: false }));
                    $.getJSON(sSource, aoData, function (json) {
                        //Here you can do whatever you want with the additional data
                        window.assettypes = json.assettypes;

                        //Call the standard callback to redraw the table
                        fnCallback(json);
                    });

                }
            });


            $(".colsearch").on("keyup", function () { window.idTable.fnFilter(this.value, $(this).parent().index()); });
            $(".colsearchselect").on("change", function () { window.idTable.fnFilter(this.options[this.selectedIndex].text, $(this).parent().index()); });

            $(".AddForm2").on("click", function (event) {
                event.preventDefault();

                StandardDialog("<%=LS.General.PathPrefix() %>Configuration/Assetmapping/AssetMappingActions.aspx?action=adddevice", "Add device", function (data) {

                    var dat = $.parseJSON(data);
                    if (dat.Error) {
                        CustomAlert("Error: " + dat.Emsg, "Error", "error");
                        return false;
                    } else {
                        //refresh table
                        window.idTable.fnDraw();
                    }
                });
            });


            $(document).on("click", ".SLassetType", function () {

                if (window.from == this) return;
                window.from = this;

                //get assettypes reload from server --> window.assettypes
                $.ajaxSetup(({ cache: false }));
                $.getJSON("<%=LS.General.PathPrefix() %>Configuration/Assetmapping/getJson.aspx?action=getassettypes", function (data) {
                    var assettypes = data;

                    window.assettypes = assettypes.AddedRows;

                    var select = $(window.from);
                    var itt = $(window.from).find("option[selected='selected']").text();
                    select.find("option").remove();
                  
                    if (select.attr('class').includes('colsearchselect')) {
                        select.append($("<option value='' />").val("").text(""));
                    }

                    for (var i = 0; i < window.assettypes.length; i++) {

                        var v = window.assettypes[i][0];
                        var k = window.assettypes[i][1];

                        if (itt == v) select.append($("<option selected='selected' />").val(k).text(v));
                        else select.append($("<option />").val(k).text(v));
                    }
                });
            }); 

            $("#assetmapping_filter").hide();


            $(document).on("click", ".removesnmp", function (event) {
                event.preventDefault();
                var element = this;
                CustomConfirmdialog('Are you sure you want to delete this row?', function (data) {
                    if (data) {
                        var $id = $(element).closest("tr").attr("id");
                        $.post(element.href + "&id=" + $id, function (dat) {
                            //reload table

                            //refresh table
                            window.idTable.fnDraw();
                        });
                    }
                    else return false;
                });
            });

            var changeingimg = -1;
            $(document).on('click', '#edittsysassettypes td', function () {
                if ($(this).attr('axis') === 'AssetTypeIcon16') changeingimg = $(this).parent().index();
                else changeingimg = -1;
            });

            window.tables = MakeConfigtablesArray("#edittsysassettypes", "AssetMappingActions.aspx", '{"bDestroy": true}', '', function (data) {
                var items = '';
                try { items = data.split('||'); } catch (ex) {}
                if (data[0] == changeingimg != -1) $("#edittsysassettypes tbody tr:nth-child(" + (changeingimg + 1) + ") td:first-child").find('img').attr('src', '<%=LS.General.PathPrefix() %>images/' + items[2]);
            });

            $('#assetmapping_wrapper .dataTables_scrollBody').on('scroll', function () {
                $('#assetmapping_wrapper .dataTables_scrollHead').scrollLeft($(this).scrollLeft());
            });
        });
    </script>
    <style type="text/css">
    #assetmapping_wrapper {
        width: 100%;
        float: left;
    }
    .disabled {
        color: grey;
    }
    #assetmapping {
        border-top: none; 
        
    }
    .dataTables_scroll {
        border-right: 1px solid #B6B6B6;
        border-bottom: 1px solid #B6B6B6;
        margin-top: 15px;
        margin-bottom: 15px;
    }
    #assetmapping_paginate .current {
        font-weight: bold;
        color: var(--global-orange-50-base);
        cursor: default;
    }
    #assetmapping_paginate .paginate_button {
        margin: 0px 5px;
        font-size: 14px;
        cursor: pointer;
    }
    #assetmapping_paginate .ellipsis {
        user-select: none;
    }
    #assetmapping_paginate #assetmapping_previous {
        margin-right: 16px;
        font-size: 12px;
    }
    #assetmapping_paginate #assetmapping_next {
        margin-left: 16px;
        font-size: 12px;
    }

    .oidColumns {
        overflow: hidden;
        text-overflow: ellipsis;
        max-width: 350px;
    }
    </style>

</asp:Content>




<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="Server">
<%= new LsConfigBarControl { Title = "Asset Types", OnlineHelp = "https://docs.vendor.example/t5/managing-assets/changing-an-asset-s-asset-type/ta-p/64316", Top = true} %>
<div class="content">
    <a href="<%=LS.General.PathPrefix() %>Configuration/AssetMapping/AssetMappingActions.aspx?action=addassettype" rel="edittsysassettypes" class="btn AddForm" title="Add Asset Type"><img src="<%=LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Asset Type</a><br />
<br />

<table class="configtable" id="edittsysassettypes">
<thead>
    <tr>
        <th></th>
        <th class="dummy"></th>
        <th >Name</th>
        <th>Icon 10x10</th>
        <th>Icon 16x16</th>
        <th>Icon 48x48</th>
        <th width="16"></th>
    </tr>
</thead>
<tbody>
<% foreach (System.Data.DataRow d in TsysAssetTypes.Rows) {
    bool isCloudType = !(d["CloudId"] == System.DBNull.Value);
    bool IsLocked = Lockeditems.Contains((int)d["AssetType"]) || isCloudType;
    %>
     <tr <% if (IsLocked) { %> class="disabled"<% } %> id="<%:d["AssetType"]%>">
        <td <% if (IsLocked) { %>class="lock"<% } %>><img src="../../images/<%:(isCloudType ? "network16.png" : d["AssetTypeIcon16"])%>"/></td>
         <td class="dummy lock" axis="AssetType"><%:d["AssetType"]%></td>
        <td axis="AssetTypename" <% if (IsLocked) { %>class="lock"<% } %>><%:d["AssetTypename"]%></td>
       
        <td axis="AssetTypeIcon10" <% if (IsLocked) { %>class="lock"<% } %>><%:d["AssetTypeIcon10"]%></td>
        <td axis="AssetTypeIcon16" class="<% if (IsLocked) { %>lock<% } else { %>changeingimg<% } %>"><%:d["AssetTypeIcon16"]%></td>
        <td axis="AssetTypeIcon48" <% if (IsLocked) { %>class="lock"<% } %>><%:d["AssetTypeIcon48"]%></td>
        <td style="text-align: center;" class="lock">
            <% if ((int)d["AssetType"] >= 900 && !isCloudType) { %>
            <a href="<%=LS.General.PathPrefix() %>Configuration/AssetMapping/AssetMappingActions.aspx" rel="removeassettype" class="table-action-deletelink"><img src="../../images/delete16.png" /></a>
            <% } %>
        </td>
    </tr>
   <% } %>
      <tr class="dummy">
        <td><img src="#" /></td>
        
        <td axis="AssetTypename" ></td>
         <td class="dummy lock" axis="AssetType"></td>
        <td axis="AssetTypeIcon10"></td>
        <td axis="AssetTypeIcon16"></td>
        <td axis="AssetTypeIcon48"></td>
        <td style="text-align: center;"><a href="<%=LS.General.PathPrefix() %>Configuration/Assetmapping/Emailactions.aspx" rel="removeassettype" class="table-action-deletelink"><img src="../../images/delete16.png" /></a></td>
    </tr>

</tbody>
</table>
<br />
<br class="clear"/>
<div class="clear" style="height: 20px; width: 100%;"></div>
</div>  
   
    <div class="config">
<div id="ScanServerBlock">
    <div class="configblock">
        <%= new LsConfigBarControl { Title = "Device Snmp OID lookup", OnlineHelp = "https://docs.vendor.example/t5/managing-assets/changing-an-asset-s-asset-type/ta-p/64316"} %>
        <div class="scanblockcontent">
          <a href="#" title="Add Snmp OID"  rel="adddevice" class="AddForm2 btn"><img src="<%=LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Snmp OID</a>
          <br /><br />
          
          <div id="tblWrap">
            <table class="configtable" id="assetmapping" cellspacing="0" cellpadding="0" width="100%"> 
                
                   <thead>

                <tr class="sortt">
                    <th >Snmp OID</th>
                    <th>Type</th>
                    <th>Model</th>
                    <th>Manufacturer</th>
                    <th>Allow overwrite
                        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1Enable this checkbox to prioritize models found during scanning over the values in TsysOIDLookup." />
                    </th>
                    <th></th>
                </tr>
                <tr>
                    <th><input type="text" id="search_0" class="colsearch" data-testid="input-colsearch-search_0" style="width: 100%" /></th>
                    <th><select class="SLassetType colsearchselect" data-testid="select-colsearch"></select></th>
                    <th><input type="text" id="search_2" class="colsearch" data-testid="input-colsearch-search_2" style="width: 100%"/></th>
                    <th><input type="text" id="search_3" class="colsearch" data-testid="input-colsearch-search_3" style="width: 100%"/></th>
                    <th><select class="colsearchselect" id="search_4" data-testid="select-colsearch-search_4"><option value="-1" selected="selected">All</option><option>Enabled</option><option>Disabled</option></select></th>
                    <th></th>
                </tr>
            </thead>
            <tbody>

            </tbody>
            <tfoot>
            
            </tfoot>
            </table>
            </div>
        </div>
    </div>
</div>
<br class="clear" />
</div>
</asp:Content>
