<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_Dashboard_Dashboardactions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%@ Import Namespace="System.Data" %><%@ Import Namespace="System.Linq" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    if (Request["action"].ToLower() == "addreport" && !IsPostBack)
    { %>
  
  <script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
     
      $(".ui-dialog-buttonset").children().first().addClass("ui-state-disabled");
      $(".ui-dialog-buttonset").children().first("button").prop("disabled", true);

      

      $(".ui-dialog-buttonset").children().first().find(".ui-button-text").html("Add");

      $(".popupselect li").off("click");
      $(".popupselect li").on("click", function (event) {
          event.preventDefault();
          if ($(this).hasClass("selected")) $(this).removeClass("selected");
          else $(this).addClass("selected");

          var selectedrows = new Array();
          $(".popupselect li.selected").each(function (key, value) {
              selectedrows.push($(this).prop("id"));
          });
          $("#selected").prop("value", JSON.stringify(selectedrows));//add to form
          $(".ui-dialog-buttonset").children().first().find(".ui-button-text").html("Add (" + selectedrows.length + ")");
          if (selectedrows.length > 0) {
              $(".ui-dialog-buttonset").children().first().removeClass("ui-state-disabled");
              $(".ui-dialog-buttonset").children().first("button").prop("disabled", false);
          } 
          else {
              $(".ui-dialog-buttonset").children().first().addClass("ui-state-disabled");
              $(".ui-dialog-buttonset").children().first("button").prop("disabled", true);
          }
      });

     

      //Searchbar start
      var searchbar = "<div id='searchbar' style='background-color: var(--surface-modal); border-bottom: 1px solid #999999; padding: 3px;'><label>Search: </label><input id='dialogsearch' type='text'/></div>";
      $("#DialogLoader").before(searchbar);
      var abbrs = {};//cache
      $('ul.popupselect li').each(function (i,value) {
          if (this.firstChild != null) {
              abbrs[this.firstChild.nodeValue.toLowerCase()] = i;
          }
         
          
      });



      $('#dialogsearch').focus().keyup(function (e) {
          if (this.value.length >= 1) {
              $('ul.popupselect li').hide();
              var filterBy = this.value.toLowerCase();
              for (var abbr in abbrs) {
                  if (abbr.indexOf(filterBy) !== -1) {
                      var li = abbrs[abbr];
                      $('ul.popupselect li:eq(' + li + ')').show();
                  }
              }
          } else {
              $('ul.popupselect li').show();
          }
      });

   

  </script>
  <style type="text/css">
      
      #DialogLoader {
          overflow-x: hidden;         
          
      }
      .popupselect {
        width: 610px;
        list-style: none;
        padding: 0px;
        margin: 0px;
        cursor: pointer;
        -webkit-touch-callout: none;
        user-select: none;
      }
      .popupselect span {

      }
      .popupselect li
      {
        padding-left: 5px;  
        display: block;
        float: left;
        width: 100%;
        height: 18px;
        text-overflow:ellipsis; 
        overflow:hidden;
      }
      
      .selected {
          color: HighlightText;
          background-color: Highlight;
      }
      #DialogLoader {
          padding: 0px;
      }
      #popupcont {
          min-height: 400px;          
      }
  </style>
  <form runat="server">
      <input type="hidden" name="selected" id="selected"/>
  </form>

  <div id="popupcont">
  <ul class="popupselect">
  <% foreach (System.Data.DataRow r in Results.Rows)
     { %>
  
       <li id="<%: r["Reportquery"] %>"><%: r["Reporttitle"] %></li>
  
  
  <% } %>
  </ul>
  </div>
<% }
    else if (Request["action"].ToLower() == "addpage" && !IsPostBack)
    { %>
    <script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
        $(document).on('focusout', '.jqimgchange', function () {
            $('#examplepageimg').attr('src', '<%= LS.General.PathPrefix() %>images/' + $(this).val());
        });
    </script>
  <form runat="server" class="frmConfigPopup">
      <table>
        <tr>
            <td><label style="width:80px;">Page Name: </label></td>
            <td><asp:TextBox ID="pagename" runat="server" style="width:200px;" CssClass="required"></asp:TextBox></td>
            <td>&nbsp;</td>
        </tr>
        <tr>
            <td><label style="width:80px;">Image: </label></td>
            <td><asp:TextBox runat="server" CssClass="jqimgchange nospecialsigns" ID="pageimage" Text="dashboardsm.gif" style="width:200px;"></asp:TextBox></td>
            <td><img id="examplepageimg" alt="" src="<%= LS.General.PathPrefix() %>images/dashboardsm.gif"/></td>
        </tr>
      </table>
  </form>
  
  
  <% }
    else if (Request["action"].ToLower() == "showdashboarddetails" && !IsPostBack)
    { %>
  
  <script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
      $("#pagedetails_<%= int.Parse(Request["id"]) %> .connectedSortable").sortable({
          placeholder: "ui-state-highlight",
          items: "li:not(.ui-state-disabled)",
          zIndex: 5,
          beforeStop: function (event, ui) {
              $(ui.item).effect("highlight", 2000);
          } //animation
      }).disableSelection();

      //Save to DB after sortupdate
      $("#pagedetails_<%= int.Parse(Request["id"]) %> .connectedSortable").unbind("sortupdate");
      $("#pagedetails_<%= int.Parse(Request["id"]) %> .connectedSortable").bind("sortupdate", function (event, ui) {
          var order = $(this).sortable("serialize");
          var id = $(this).prop("id");
          //save to DB
          $.post("<%= LS.General.PathPrefix() %>Configuration/Reports/Dashboardactions.aspx?action=saveprior&id=" + id, order, 'json').fail(function (data) {
          });
      });
       
      $("#pagedetails_<%= int.Parse(Request["id"]) %>").show();

  </script>
  
  
  
     <a href="#" class="showdetails"><img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" style="padding-top:1px"/>&nbsp;Hide details</a>
            <div class="pagedetails" id="pagedetails_<%= int.Parse(Request["id"]) %>">
                           <div class="lijntje">
                <span class="grr"> High priority </span>
                <span>Color</span>
                <a href="#" class="addrep btn"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add report</a>
            </div>

            <ul id="sort1_<%= int.Parse(Request["id"]) %>" class="connectedSortable">
 
            <% foreach (System.Data.DataRow rep in Results.AsEnumerable().Where(id => id["Priority"].ToString() == "1").OrderBy(o => o["Sortorder"]))
               { %>
                <li id="<%= rep["HomepageID"] %>_<%= rep["HomepageID"] %>">
                    <span class="sorttext"><%: rep["Reporttitle"] %></span>
                    <div><input id="<%= rep["HomepageID"] %>" title="showcolor" class="showcolor" <% if ((bool)rep["Showcolor"]) { %> checked="checked" <% } %> type="checkbox"/></div>
                    <a href="#" class="down"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_down.png" /></a>
                    <a href="#" class="up"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_up.png" /></a>
                    <a href="#" class="removerep"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" /></a>
                </li>
            <% } %>
                <li id="dummyli" class="dummy ui-state-disabled">
                    <span class="sorttext"></span>
                    <div><input id="" class="showcolor" checked="checked" type="checkbox"/></div>
                    <a href="#" class="down"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_down.png" /></a>
                    <a href="#" class="up"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_up.png" /></a>
                    <a href="#" class="removerep"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" /></a>
                </li>

            </ul>
            
            <div class="lijntje">
                <span class="grr"> Important </span>
                <span>Color</span>
                <a href="#" class="addrep btn"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add report</a>
            </div>
              <ul id="sort2_<%= int.Parse(Request["id"]) %>" class="connectedSortable">

            <% foreach (System.Data.DataRow rep in Results.AsEnumerable().Where(id => id["Priority"].ToString() == "2").OrderBy(o => o["Sortorder"]))
               { %>
                <li id="<%= rep["HomepageID"] %>_<%= rep["HomepageID"] %>">
                    <span class="sorttext"><%: rep["Reporttitle"] %></span>
                     <div><input id="<%= rep["HomepageID"] %>" class="showcolor" <% if ((bool)rep["Showcolor"]) { %> checked="checked" <% } %> type="checkbox"/></div>
                    <a href="#" class="down"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_down.png" /></a>
                    <a href="#" class="up"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_up.png" /></a>
                    <a href="#" class="removerep"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" /></a>
                </li>
            <% } %>

            </ul>
                        <div class="lijntje">
                <span class="grr"> Informational </span>
                <span>Color</span>
                <a href="#" class="addrep btn"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add report</a>
            </div>
            <ul id="sort3_<%= int.Parse(Request["id"]) %>" class="connectedSortable">

            <% foreach (System.Data.DataRow rep in Results.AsEnumerable().Where(id => id["Priority"].ToString() == "3").OrderBy(o => o["Sortorder"]))
               { %>
                <li id="<%= rep["HomepageID"] %>_<%= rep["HomepageID"] %>">
                    <span class="sorttext"><%: rep["Reporttitle"] %></span>
                    <div><input id="<%= rep["HomepageID"] %>" class="showcolor" <% if ((bool)rep["Showcolor"]) { %> checked="checked" <% } %> type="checkbox"/></div>
                    <a href="#" class="down"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_down.png" /></a>
                    <a href="#" class="up"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_up.png" /></a>
                    <a href="#" class="removerep"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" /></a>
                </li>
            <% } %>

            </ul>
            </div>
  


  <% } %>
