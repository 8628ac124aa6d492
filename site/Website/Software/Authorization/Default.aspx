<%@ Page Language="C#" MasterPageFile="~/Software/Software.master" AutoEventWireup="true" Title="" Inherits="Software_Authorization_Default" %>
<asp:Content ID="Head" ContentPlaceHolderID="HeadContent" runat="server">
    <% LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Authorize_software); %>
  
  <title>Software Authorization | Software</title>
    
    <script type="text/javascript">

        $(document).ready(function () {
            window.save = undefined;
            var height = $(window).height() - 185;
            $("#softtablewrap").height(height);
            //set menu act
            $("#navigationLeft a#author").addClass("active");
            var table = $("#tblsoftware").dataTable({
                "sDom": '<"top"ilp>rt',
                "bSortCellsTop": true,
                "bProcessing": true,
                "iDisplayLength": 100,
                "bServerSide": true,
                "sAjaxSource": "AuthorActions.aspx?action=getsoftware",
                "bScrollCollapse": false,
                "aaSorting": [[3, "desc"]],
                "aLengthMenu": [[100, 250, 1000, -1], [100, 250, 1000, "All"]],
                //"bStateSave": true, //cookie for saving state
                "fnServerParams": function (aoData) { aoData.push({ "name": "save", "value": window.save }); },
                "fnRowCallback": function (nRow, aData, iDisplayIndex, iDisplayIndexFull) {
                    //Other links
                    $(nRow).off('click', "a.approvedaction"); //clear fix
                    $(nRow).on('click', "a.approvedaction", function (event) {
                        event.preventDefault();
                        //var ret = GetSubmitJSONrow(this, this.rel);
                        var from = this;
                        var row = $(this).closest("tr").get(0);
                        var ret = { "val": this.rel, "rowid": row.id };
                        $.post(from.href, ret, function (data) {
                            $(from).parent().html(data);
                        }, "json").fail(function (xhr, status, error) {
                            alert(xhr.responseText);
                        });
                    });
                }, "fnInitComplete": function () {
                    $("#tblsoftware_next").before("<span class='paginate_enabled_next' id='dtpagenr'> </span>");


                }, "fnInfoCallback": function (oSettings, iStart, iEnd, iMax, iTotal, sPre) {
                    window.itotal = iTotal;
                    var page = Math.ceil(oSettings._iDisplayStart / oSettings._iDisplayLength) + 1;
                    if (page == "1") $("#dtpagenr").text(" ");
                    else $("#dtpagenr").text(page);

                    //  $("#dtpagenr").removeClass("paginate_disabled_next");
                    $("#dtpagenr").prop("class", "paginate_enabled_next");


                    $("#tblsoftware_previous").html('<img width="12" height="12" align="middle" style=" margin-left: -1px; margin-right: 5px;" src="<%= LS.General.PathPrefix() %>css/images/back_enabled.png">&nbsp;Previous');
                    $("#tblsoftware_next").html('Next&nbsp;<img width="12" height="12" align="middle" style="margin-right: -1px; margin-left: 5px;" src="<%= LS.General.PathPrefix() %>css/images/forward_enabled.png">');
                    $("#tblsoftware_previous").addClass('prevbtn');
                    $("#tblsoftware_next").addClass('nextbtn');

                    return "Showing " + iStart + " to " + iEnd + " of " + iTotal;
                }
            });
            $(".colsearch").on("keyup", function (parameters) { table.fnFilter(this.value, $(this).parent().index()); });
            $(".colsearchselect").on("change", function (parameters) { table.fnFilter(this.value, $(this).parent().index()); });

            $(".ADNResults").on("click", function (event) {
                event.preventDefault();
                var adn = this.rel;

                CustomConfirmdialog("Are you sure you want to " + adn + " " + window.itotal + " items?", function (data) {
                    if (data) {
                        window.save = adn;
                        table.fnFilter($("#tblsoftware_filter input").val() != undefined ? $("#tblsoftware_filter input").val() : "");
                        window.save = undefined;
                    }
                });
            });

            window.tables = MakeConfigtablesArray("#edittblSafeguid", "ActivexActions.aspx", undefined, undefined, function (id, method, returnValues, row) {
                if (method == "insert")
                    $(row).attr("id", returnValues[1]);

            }, undefined, {"bUsesStringAsId": true});
            $('#edittblSafeguid').before($('#edittblSafeguid_info'));
            $('#edittblSafeguid_info').css('margin-bottom', '5px').after('<br class="clear"/>');
        });           //end doc ready
 
    </script>
    <style type="text/css">
        #dtpagenr 
        {
            width: 20px;            
            width: 20px;            
        }
        #tblsoftware_info {
            padding-top: 10px;
        }
    
        #tblsoftware_previous img, #tblsoftware_next img {
            margin-top: -9px;
        }

        .paginate_enabled_previous, .paginate_enabled_next {
            color: #111111 !important;
            height: auto;
        }

    .paginate_enabled_previous, .paginate_enabled_next {
        color: #111111 !important;
        height: auto;
    }


    .dataTables_processing {
        background-color: white;
        border: 1px solid #DDDDDD;
        color: #999999;
        font-size: 14px;
        height: 30px;
        width: 250px;   
        position: fixed;  /**/  
        margin-left: -125px;
        margin-top: -15px;
        padding: 14px 0 2px;    
        text-align: center;
        top: 50%;
        left: 50%;
    
    }
    .dataTables_info
    {
        float: left;  
    
    }
    .dataTables_paginate {
          float: right;
        margin-right: 30%;   
    }
    .dataTables_info {
        display: block;
        visibility: visible;
    }
    .dataTables_length 
    {
        float: right;  
    }
    #tblsoftware_wrapper {
        margin-top: 10px;
    }
    #tblsoftware_wrapper div.top {
        width: 90%;
        float: left;
        padding-bottom: 5px;
    }
    #tblsoftware {
        border-top: none;
    }
    #tblsoftware tr td:nth-child(5){ 

        padding-left: 45px;
    }#tblsoftware tr td:nth-child(4){

         text-align: right;
    }
    .dataTables_filter {
        display: none;
    }
    #tblsoftware {
        border: none;
    }
    #contentSite {
        padding-bottom: 0px;
        margin-bottom: 0px;
    }
    #tblsoftware_paginate > span:not(.paginate_enabled_next) {
        margin: 0px 10px;
    }
    #tblsoftware_paginate > span a {
        margin: 0px 5px;
        text-decoration: none;
    }
    #tblsoftware_paginate > span a.current {
        font-weight: bold;
        color: var(--global-orange-50-base);
        cursor: default;
    }
    #tblsoftware_paginate > span a:not(.current):hover {
        cursor: pointer;
    }
    </style>
</asp:Content>
<asp:Content ID="Body" ContentPlaceHolderID="MainContent" runat="server">
    <%= new LS.CustomControls.LsConfigBarControl() {Title = "Software Authorization", OnlineHelp = "https://help.example/managing-software/marking-software-and-add-ons-as-authorized", Top = true} %> 
    <div class="content">
        <% if (!HasCloudConfiguration)
           {
               Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Models.InfoBlocks.InfoBlockType.Static).ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.SoftwareNormalization.InfoBlockId.ToString());
           } %>
        <div id="softtablewrap">
            <a class="btn ADNResults" rel="approve" href="#"><img src="<%= LS.General.PathPrefix() %>images/ok.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Approve all results</a>&nbsp;&nbsp;
            <a class="btn ADNResults" rel="unwanted" href="#"><img src="../../images/orange.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Set all results to unwanted</a>&nbsp;&nbsp;
            <a class="btn ADNResults" rel="deny" href="#"><img src="../../images/nok.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Deny all results</a>&nbsp;&nbsp;
            <a class="btn ADNResults" rel="unrate" href="#"><img src="<%= LS.General.PathPrefix() %>images/neutral.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Unrate all results</a>
            <br class="clear"/>
        <table class="configtable" id="tblsoftware" width="90%">
            <thead>
                <tr>
                    <th class="lock" title="OSType" width="16">OS</th>
                    <th title="softwareName" width="500">Name</th>
                    <th title="SoftwarePublisher" width="200">Publisher</th>
                    <th class="lock" title="total" width="30" style="horiz-align: right;">Computer count</th>
                    <th class="lock" title="Approved" width="16" style="horiz-align: center;">Approved</th>
                  
                </tr>
                <tr>
                    <th></th>
                    <th><input type="text" id="search_1" class="colsearch" data-testid="input-colsearch-search_1" style="width: 100%" /></th>
                    <th><input type="text" id="search_2" class="colsearch" data-testid="input-colsearch-search_2" style="width: 100%" /></th>
                    <th></th>
                    <th width="16"><select class="colsearchselect" data-testid="select-colsearchselect">
                        <option></option>
                        <option value="approved">Approved</option>
                        <option value="unwanted">Unwanted</option>
                        <option value="denied">Denied</option>
                        <option value="neutral">Neutral</option>
                    </select></th>
                   
                </tr>
            </thead>
            <tbody>
            </tbody>
            <tfoot>
            </tfoot>
        </table>
        </div>
    </div>
    <br class="clear"/>
    <br class="clear"/>
    <div class="clear"></div>

    <%= new LS.CustomControls.LsConfigBarControl() {Title = "Allowed Active-X Controls", OnlineHelp = "https://help.example/managing-software/marking-software-and-add-ons-as-authorized"} %> 
    <div class="content">
        This information is used in the "IE: unauthorized ActiveX control" report.<br /><br />

        <a href="<%=LS.General.PathPrefix()%>Software/Authorization/ActivexActions.aspx?action=frmaddactivex" class="btn AddForm" title="Add allowed active-X" rel="edittblSafeguid"><img src="<%=LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add allowed Active-X</a><br />

            
        <br class="clear"/>

        <table id="edittblSafeguid" cellspacing="0" cellpadding="0" class="configtable">
            <thead>
                <tr>
                    <th width="16">&nbsp;</th>
                    <th>Active-X GUID</th>
                    <th>Remark</th>
                    <th width="16"></th>
                </tr>
            </thead>
            <tbody>
                <% foreach (System.Data.DataRow row in LS.DB.ExecuteDataset("SELECT * FROM tblSafeguids").Rows)
                    { %>
                <tr id="<%= HttpUtility.HtmlEncode(row["guid"].ToString()) %>">
                  <td ><img src="<%=LS.General.PathPrefix() %>images/activex.png" width="16" height="16" /></td>
                    <td class="required" axis="guid"><%= HttpUtility.HtmlEncode(row["guid"].ToString()) %></td>
                    <td axis="Remark"><%= HttpUtility.HtmlEncode(row["Remark"].ToString()) %></td>

                    <td style="text-align: center;"><a href="#" rel="deltblSafeguid" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix() %>images/delete16.png" /></a></td>
                </tr>
                <%} %>
                <tr class="dummy">
                  <td><img src="<%=LS.General.PathPrefix() %>images/activex.png" width="16" height="16" /></td>
                    <td class="required" axis="guid"></td>
                     <td axis="Remark"></td>
                    <td style="text-align: center;"><a href="#" rel="deltblSafeguid" class="table-action-deletelink"><img src="<%=LS.General.PathPrefix() %>images/delete16.png" /></a></td>
                </tr>
            </tbody>
        </table>
    </div>

    <br class="clear"/>
    <br class="clear"/>
</asp:Content>
