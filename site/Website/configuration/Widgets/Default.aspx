<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_Widgets_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
  <title>Widget Options | Configuration</title>
    <script type="text/javascript">
        $(document).ready(function () {

            //set menu act
            $("#navigationLeft a#widgets").addClass("active");
            //editable configtable

            window.tables = MakeConfigtablesArray(".configtable", "WidgetActions.aspx");

            //change icon after select
            $(document).on("change", "#widgettable tr td select", function (event) {
                $(this).closest("tr").find("td:nth-child(1) img").attr("src", "../../images/" + $(this).val());
            });
        });

        $(document).on('click', '#widgettable label', function () {
            $(this).prev().trigger('click');
        });
        
    </script>
    <style type="text/css">
        
    .disabled {
        color: grey;
    }
        
    .WidgetPermission {
        display: inline !important;
    }

    #widgettable label {
        cursor: pointer;
    }

    </style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">
    <%= new LS.CustomControls.LsConfigBarControl() { Title = "Web Widgets", OnlineHelp = "https://community.vendor.example/how-to-create-custom-widgets", Top = true } %>

  <div class="content">
        <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + 0 + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.CustomWidgets.InfoBlockId); %>
        <a href="<%= LS.General.PathPrefix() %>configuration/Widgets/WidgetActions.aspx?action=addWidget" title="Add Widget" class="btn AddForm" rel="widgettable"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Custom Widget</a><br />
        <br class="clear" />
        <table class="configtable" id="widgettable">
            <thead>
                <tr>
                    <th width="20"></th>
                    <th>Can edit</th>
                    <th>Permissions</th>
                    <th>Widget name</th>
                    <th>Webpage<span style="color: grey;"> (/WidgetsCustom)</span></th>
                    <th>Icon<span style="color: grey;"> (/WidgetsCustom/Images)</span></th>
                    <th class="dummy"></th>
                    <th></th>
                </tr>
            </thead>
            <tbody>
                <% foreach (System.Data.DataRow row in StandardWidgets.Rows)
                   { %>
                      <tr class="disabled">
                        <td class="lock"><img src="<%= LS.General.PathPrefix() %><%= HttpUtility.UrlEncode(LS.Strings.StripLeftSlash(row["Icon"].ToString())) %>"/></td>
                        <td><input disabled="disabled" title="Canedit" type="checkbox" <% if ((bool)row["CanEdit"]) { %>checked="checked"<% } %> /></td>
                        <td style="width: 250px;">
                            <input class="WidgetPermission" disabled="disabled" title="IsAssetManagement" type="checkbox" 
                                   <% var categories = GetWidgetCategories((int)row["Category"]);
                                      if (categories.Contains(LS.Enums.WidgetCategory.AssetManagement))
                                      { %>
                                        checked="checked"
                                 <% } %>/>
                            <label>Asset Management</label>
                            <span>&nbsp;&nbsp;</span>
                            <input class="WidgetPermission" disabled="disabled" title="IsHelpdesk" type="checkbox" 
                                   <% if (categories.Contains(LS.Enums.WidgetCategory.Helpdesk))
                                      { %>
                                        checked="checked"
                                   <% } %>/>
                            <label>Helpdesk (Agent)</label>
                            <span>&nbsp;</span>
                        </td>
                        <td  class="lock"><%: row["ControlName"] %></td>
                        <td class="lock"><%: getFileName(row["Path"].ToString()) %></td>
                        <td class="lock"><%: getFileName(row["Icon"].ToString()) %></td>
                        <td class="dummy" axis="rid"></td>
                        <td class="lock"></td>
                     </tr>
                <% }
                   foreach (System.Data.DataRow row in Widgets.Rows)
                   { %>
                     <tr>
                        <td><img src="<%= LS.General.PathPrefix() %><%= HttpUtility.UrlEncode(LS.Strings.StripLeftSlash(row["Icon"].ToString())) %>"/></td>
                        <td><input title="Canedit" type="checkbox" <% if ((bool)row["CanEdit"]) { %>checked="checked"<% } %> /></td>
                        <td style="width: 250px;">
                            <input class="WidgetPermission" title="IsAssetManagement" type="checkbox" 
                                   <% var categories = GetWidgetCategories((int)row["Category"]);
                                      if (categories.Contains(LS.Enums.WidgetCategory.AssetManagement))
                                      { %>
                                        checked="checked"
                                   <% } %>/>
                            <label>Asset Management</label>
                            <span>&nbsp;&nbsp;</span>
                            <input class="WidgetPermission" title="IsHelpdesk" type="checkbox" 
                                   <% if (categories.Contains(LS.Enums.WidgetCategory.Helpdesk))
                                      { %>
                                        checked="checked"
                                   <% } %>/>
                            <label>Helpdesk (Agent)</label>
                            <span>&nbsp;</span>
                        </td>                 
                        <td axis="controlname"><%: row["ControlName"] %></td>
                        <td axis="path" ><%: getFileName(row["Path"].ToString()) %></td>
                        <td>
                            <select title="icon">
                                <% foreach (string icon in Icons)
                                   { %>
                                        <option value="<%: icon %>" <% if (getFileName(row["Icon"].ToString()) == icon) { %> selected="selected"<% } %>><%: icon %></option>
                                   <% } %>
                            </select>
                        </td>
                        <td class="dummy" axis="rid"><%: row["ControlID"] %></td>
                         <td><a href="#" rel="delwidgets" class="table-action-deletelink"><img src="../../images/delete16.png"></a></td>
                    </tr>
                <% } %>
                <tr class="dummy">
                    <td></td>
                    <td></td>
                    <td style="width: 250px;"></td>
                    <td axis="controlname"></td>
                    <td axis="path"></td>
                    <td></td>
                    <td class="dummy" axis="rid"></td>
                    <td><a href="#" rel="delwidgets" class="table-action-deletelink"><img src="../../images/delete16.png"></a></td>
                </tr>
            </tbody>
        </table>
    </div>
</asp:Content>
