<%@ Page Title="" Language="C#" MasterPageFile="~/Software/Software.master" AutoEventWireup="true" Debug="true" Inherits="Software_ProductKeys_Default" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
<title>Scanned Product Keys | Software</title>
    <script type="text/javascript">
        window.tables = new Array();
        var allChecked = false;
        $(document).ready(function () {
            //set menu act
            $("#navigationLeft a#productkeys").addClass("active");
            //standardEditableconfigtable(".configtable", "ProductKeysActions.aspx");
            window.tables = MakeConfigtablesArray(".configtable", "ProductKeysActions.aspx", undefined, undefined, function (id, method, returnValues, row) {
                if (method == "insert")
                    $(row).attr("id", returnValues[2]);

            }, undefined, {"bUsesStringAsId": true});
            allChecked = $(".enable").length == $(".enable:checked").length;
        });

        
        $(document).on("click", "#checkAll", function () {
            var checkBoxes = $(".enable");
            var confirmMessage = !allChecked ? "Are you sure you'd like to enable the scanning of all product keys? <br/>Doing so could drastically lower the performance of the registry scanning." : "";    //empty confirm message will not show dialog

            CustomConfirmdialog(confirmMessage, function (data) {
                if (data) {
                    checkBoxes.prop("checked", !allChecked); //if enabled set disabled
                    $.post("ProductKeysActions.aspx", { action: "toggleAll", enable: !allChecked });
                    allChecked = !allChecked;
                }
            });

            
        });
    </script>
                 
    <style type="text/css">
        
        #editTsysSerials th {
             overflow: hidden;
        }
        #editTsysSerials td {
            overflow: hidden;
            white-space: nowrap;
            text-overflow: ellipsis;
        }
        #editTsysSerials select {
            
          
            font-size:11px;
        }
        
    </style>             
                 
                 
</asp:Content>


<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">

    <%= new LS.CustomControls.LsConfigBarControl { Title = "Scanned Product keys", OnlineHelp = "http://www.vendor.example/kb/132/viewing-and-scanning-software-license-keys.html", Top = true } %>

    <div class="config">

<div id="ScanServerBlock">
    <div class="configblock"> 
        <div class="scanblockcontent">
           <br />
           Miletra searches the registry locations below for product keys. Some Microsoft keys (Office, SQL, Windows) are not included in the list, but are scanned by default.<br />
            For Adobe, an additional detection method is used to find keys not stored in the registry.<br />
            More info on product key scanning can be found <a href="http://www.vendor.example/kb/132/viewing-and-scanning-software-license-keys.html" target="_blank">in this knowledge base article</a>.<br />
            <br />
            
            <img src="<%= LS.General.PathPrefix() %>images/lightbulb.png" width="16" height="16" align="absbottom">
            <span style="color: var(--text-link-bright)">Scanning multiple product keys can lower the performance of the registry scanning.</span>
            <br/>
            <br />

           <a href="<%= LS.General.PathPrefix() %>Software/ProductKeys/ProductKeysActions.aspx?action=actproductkeyadd" title="Add Product key" class="btn AddForm" rel="editTsysSerials"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Product Key</a>
            <a title="Enable/Disable All" class="btn" id="checkAll" style="color: #0084B4"><img src="<%= LS.General.PathPrefix() %>images/check.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Enable / Disable All</a>
            <br />
            <br />
         <table id="editTsysSerials" cellspacing="0" cellpadding="0" class="configtable">
              <thead>
                    <tr>
                        <th width="20">&nbsp;</th>
                        <th width="50">Enabled</th>
                        <th>Product name</th>
                        <th>Registry key</th>
                        <th>Registry Value</th>
                        <th>Type</th>
                        <th width="40">Var.</th>
                        <th width="20"></th>
                    </tr>
                </thead>
                <tbody>
                 <% foreach (DataRow item in Productkeys.Rows)
                    {%>
                        <tr id="<%= Server.HtmlEncode(item["Product"].ToString()) %>">
                          <td><img src="../../images/key.png" width="16" height="16" /></td>
                            <td style="text-align: center"><input title="Enabled" type="checkbox" class="enable" <%= ConvertChecked(item["Enabled"].ToString()) %> /></td>
                            <td class="required" axis="Product"><%= Server.HtmlEncode(item["Product"].ToString()) %></td>
                            <td axis="Regkey"><%= Server.HtmlEncode(item["Regkey"].ToString()) %></td>
                            <td axis="TValue" ><%= Server.HtmlEncode(item["Value"].ToString()) %></td>
                            <td><select title="SerialID" name="SerialID">
	                                <option value="1" <%if (item["SerialID"].ToString() == "1") { %> selected='selected'<%} %>>Microsoft</option>
	                                <option value="2" <%if (item["SerialID"].ToString() == "2") { %> selected='selected'<%} %> >Adobe</option>
	                                <option value="3" <%if (item["SerialID"].ToString() == "3") { %> selected='selected'<%} %> >Plain Text</option>
                                </select>
                            </td>
                            <td style="text-align: center"><input title="Variations" type="checkbox" <%= ConvertChecked(item["Variations"].ToString()) %> /></td>

                            <td style="text-align: center;"><a href="#" rel="delTsysSerials" class="table-action-deletelink"><img src="../../images/delete16.png" /></a></td>
                        </tr>
                  <%} %>
                        <tr class="dummy">
                          <td><img src="../../images/key.png" width="16" height="16" /></td>
                            <td style="text-align: center"><input title="Enabled" type="checkbox"  /></td>
                            <td class="required" axis="Product"></td>
                            <td axis="Regkey"></td>
                            <td axis="TValue"></td>
                            <td><select title="SerialID" name="SerialID" >
	                                <option value="1" >Microsoft</option>
	                                <option value="2" >Adobe</option>
	                                <option value="3" >Plain Text</option>
                                </select>
                            </td>
                            <td style="text-align: center"><input title="Variations" type="checkbox" /></td>
                            <td style="text-align: center;"><a href="#" rel="delTsysSerials" class="table-action-deletelink"><img src="../../images/delete16.png" /></a></td>
                        </tr>
                </tbody>
            </table>
        </div>
    </div>
</div>
</div>
</asp:Content>
