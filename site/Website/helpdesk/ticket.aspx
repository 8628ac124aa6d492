<%@ Page AutoEventWireup="true" Inherits="helpdesk_ticket" ResponseEncoding="utf-8" Debug="false" Language="C#" MasterPageFile="~/helpdesk/helpdesk.master" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" Title="Ticket - Miletra" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="Newtonsoft.Json" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Data" %>
<asp:content runat="server" contentplaceholderid="helpdeskhead">
    <title><%=ticketdetails.Rows.Count > 0 ? "#" + ticketdetails.Rows[0]["ticketid"] + ": " + HttpUtility.HtmlEncode(ticketdetails.Rows[0]["subject"]) : LS.Tr.Do("Not found") %></title>
    <link rel="shortcut icon" href="<%=LS.General.PathPrefix() + (ticketdetails.Rows.Count > 0 ? LS.WS.HelpdeskActions.GetTicketTypeIcon((int)ticketdetails.Rows[0]["ticketid"]) : "images/layout.png") %>" type="image/png" />
    <script src="<%=LS.General.PathPrefix() %>js/jquery.form.min.js?<%=Server.HtmlEncode(LS.General.GetWebversion(false))%>" type="text/javascript"></script>
    <script src="<%=LS.General.PathPrefix() %>js/jquery.blockUI.js.aspx?<%=Server.HtmlEncode(LS.General.GetWebversion(false))%>" type="text/javascript"></script>
    <script src="<%=LS.General.PathPrefix() %>js/lightbox.js?<%=Server.HtmlEncode(LS.General.GetWebversion(false))%>" type="text/javascript"></script>
    <link href="<%=LS.General.PathPrefix() %>css/lightbox.css?<%=Server.HtmlEncode(LS.General.GetWebversion(false))%>" rel="stylesheet"/>
    <script type="text/javascript">
        window.cf = '<%= Server.HtmlEncode(Request["fid"])%>';
    </script>
    <link href="<%=LS.General.PathPrefix() %>css/ticket.css.aspx?<%= Server.HtmlEncode(LS.General.GetWebversion(false)) + Server.HtmlEncode(LS.User.Current().DarkMode ? "dark" : "")%>" rel="stylesheet" type="text/css"/>
    <% if (ticketdetails.Rows.Count > 0) { %>
        <style type="text/css">
            #hdMenuLeft {
                top : <%= HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 63) %>px;
            }
        
            #hdcontent {
                margin-top: 134px;
            }

        
            <%if (LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterOthersAssigned) && LS.User.Current().IsInRole(LS.Enums.Permission.TicketEdit)){ %>
                .subscriptionitem
                {
                    cursor: pointer;
                }
            <%} %>
        
            .fixed {
                top: <%= HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 64) %>px; 
            }
        
            <%if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterFollowUp) && LS.User.Current().IsAgent()){ %>
                #singlefollowup 
                {
                    cursor: pointer;
                    position: relative;
                }
                #singlefollowup span
                {
                    position: relative;
                }
                #pagealterfollowup span
                {
                    cursor: pointer;
                    font-weight: bold;   
                }
            <%} %>
        </style>
        <script type="text/javascript">
            <%
            Dictionary<int, LS.Models.Helpdesk.TicketType> mapCachedTypes = LS.Controllers.Helpdesk.TicketTypeController.GetClonedCachedTicketTypes();
            Dictionary<int, LS.Models.Helpdesk.TicketType> mapEncodedTypes = new Dictionary<int, LS.Models.Helpdesk.TicketType>();
            foreach (KeyValuePair<int, LS.Models.Helpdesk.TicketType> type in mapCachedTypes)
            {
                LS.Models.Helpdesk.TicketType encodedType = type.Value.Clone();
                mapEncodedTypes[type.Key] = LS.Controllers.Helpdesk.TicketTypeController.EncodeTicketType(encodedType);
            }
            String cachedTypes = HttpUtility.JavaScriptStringEncode(JsonConvert.SerializeObject(mapEncodedTypes));
            %>
            var customFieldCollection = JSON.parse("<%= cachedTypes %>");    // inladen van alle customfields (ook geneste)
            var sendstatus = '<%=sendstatus %>';
            <% int maxpage = (int)Math.Ceiling((double)notes.Rows.Count / maxnotesperpage);%>
            window.notespage = <%= LS.User.Current().SortAscending ? maxpage : 1 %>;
            var tickettype = <%=ticketdetails.Rows[0]["tickettypeid"] %>;
            window.lastnoteid=<%=HttpUtility.HtmlEncode(lastnoteid) %>;
            window.lastfileid=<%=HttpUtility.HtmlEncode(lastfile) %>;
            window.lastscheduleid = <%=HttpUtility.HtmlEncode(lastschedule) %>;
            window.ticketid = <%=ticketdetails.Rows[0]["ticketid"] %>;
            window.subtype = '<%=subtype %>';
            var Isetpersonal = '<%= ticketdetails.Rows[0]["ispersonal"] != DBNull.Value && Convert.ToBoolean(ticketdetails.Rows[0]["ispersonal"]) ? "1" : "0" %>' === '1';
            var fromemail = encodeURIComponent("<%= HttpUtility.JavaScriptStringEncode(ticketdetails.Rows[0]["fromemail"].ToString()) %>");
            var fromusername = encodeURIComponent("<%= HttpUtility.JavaScriptStringEncode(ticketdetails.Rows[0]["fromusername"].ToString()) %>");
            window.custompage = '<%=Session["custompage.aspx"] == null ? "0" : "1"%>';
            window.isagent = '<%=LS.User.Current().IsAgent() %>' === 'True';
            window.prevtab = '<%=LS.WS.HelpdeskActions2.GetPrevTabs()[1] %>';
            window.ticketstateid = '<%=ticketdetails.Rows[0]["ticketstateid"] %>';
            window.requiredfields = '<%=requiredFields %>' === 'True';
            <% bool canclose;
                bool.TryParse(((helpdesk_helpdesk)Master).hdSettings["clientclose"].ToString(), out canclose);%>
            window.canclose = '<%=canclose %>' === 'True';
            window.otheragentstates = '<%=LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterOthers) %>' === 'True';
            window.agentofticket = '<%=LS.User.Current().IsAgent() && LS.User.Current().AgentId.ToString() == ticketdetails.Rows[0]["agentid"].ToString()%>' === 'True';
            window.alterclient = '<%=LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterClient) %>' === 'True';
            <%LS.Models.Helpdesk.TicketType ticketType = LS.Controllers.Helpdesk.TicketTypeController.GetCachedTicketType((int)ticketdetails.Rows[0]["tickettypeid"]);%>
            window.addccusers = '<%=ticketType != null ? ticketType.Addccusers : false %>' === 'True';
            window.firstdayofweek = '<%=LS.User.Current().Firstdayofweek %>';
            window.interfacelinks = '<%=interfacelinks && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0 %>' === 'True';
            window.isleader = '<%=isleader %>' === 'True';
            window.altersla = '<%=LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterSLA) %>' === 'True';
            window.altersubscribers = '<%=LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterOthersAssigned) %>' === 'True';
            window.notes = '<%=notes.Rows.Count %>';
            window.hasagent = '<%=ticketdetails.Rows[0]["agentid"].ToString() != "" %>' === 'True';
            window.shortcutsenabled = '<%=subtype != 3 && 
                (bool.Parse(((helpdesk_helpdesk)Master).hdSettings["shortcuts"].ToString()) && (!LS.User.Current().IsAgent() || LS.User.Current().IsAgent() && bool.Parse(((DataTable)Session["agentconfig"]).Rows[0]["shortcuts"].ToString()))) %>' === 'True';
            window.userid = '<%=LS.User.Current().UserId %>';
            window.alterfollowup = '<%=LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterFollowUp) %>' === 'True';
            window.edit = '<%=(Request["edit"] != null && Request["edit"] == "1") %>' === 'True';
            window.sortascending = '<%=LS.User.Current().SortAscending %>' === 'True';
            window.assignself = '<%=LS.User.Current().IsInRole(LS.Enums.Permission.TicketAssignSelf) %>' === 'True';
            window.editrights = '<%=this.HasEditRights %>' === 'True';
            window.deleteattachments = '<%=LS.User.Current().IsInRole(LS.Enums.Permission.TicketDeleteAttachments) %>' === 'True';
            window.currency = '<%=System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol%>';
            window.fromuserid = '<%=ticketdetails.Rows[0]["fromuserid"] %>';
            window.displayname = '<%=Server.HtmlEncode(LS.User.Current().Displayname.Replace("\\", "\\\\")) %>';
            window.assetid = '<%=asset.Rows.Count > 0 ? asset.Rows[0]["AssetID"] : "" %>';
            window.assetname = '<%=HttpUtility.HtmlEncode(asset.Rows.Count > 0 ? asset.Rows[0]["AssetName"] : "") %>';
            window.asseticon = '<%=asset.Rows.Count > 0 ? Server.UrlEncode(asset.Rows[0]["AssetTypeIcon16"].ToString()) : "" %>';
            window.assetmanagement = '<%=LS.User.Current().IsInRole(LS.Enums.Permission.Admin) %>' === 'True';
            window.mayChangeState = '<%=mayChangeState ? 1 : 0 %>';
            window.editrestriction = <%=HttpUtility.HtmlEncode(editRestriction) %>;
            window.editingUsers = '<%=HttpUtility.JavaScriptStringEncode(editingUsers) %>';

            $(document).ready(function() {
                <%if (ticketdetails.Rows[0]["slaname"].ToString() == ""){%>
                    $('#increaseslatime').hide();
                    $('#removesla').hide();
                <%}%>
            });
        </script>
        <script src="<%=LS.General.PathPrefix() %>js/ticket.js.aspx?access=1&tid=<%=Server.HtmlEncode(Request["tid"]) %>&dt=<%=Server.UrlEncode(LS.User.Current().DateTimeFormat) %>&lang=<%=HttpUtility.HtmlEncode(LS.User.Current().Lang) %>&langupdate=<%=Server.HtmlEncode(Application["LanguageUpdate"].ToString()) %>&webversion<%=Server.HtmlEncode(LS.General.GetWebversion(false)) + Server.HtmlEncode(LS.User.Current().DarkMode ? "dark" : "")%>" type="text/javascript"></script>
    <% } else { %>
        /* ticket doesn't exist or gives error */
        <script src="<%=LS.General.PathPrefix() %>js/ticket.js.aspx?access=0&tid=<%=Server.HtmlEncode(Request["tid"]) %>&lang=<%=LS.User.Current().Lang %>&langupdate=<%=Server.HtmlEncode(Application["LanguageUpdate"].ToString()) %>&webversion<%=Server.HtmlEncode(LS.General.GetWebversion(false)) + Server.HtmlEncode(LS.User.Current().DarkMode ? "dark" : "")%>" type="text/javascript"></script> 
    <% } %>
</asp:content>
<asp:content runat="server" contentplaceholderid="helpdeskcontent">
    <%
        bool isAgent = LS.User.Current().IsAgent(); %>

<div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>
<div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;'><img class="loadingGif" style='float:left;margin-right:5px;' src='<%= LS.General.PathPrefix() %>images/loading.gif' width="24" height="24"/><div style='float:left;'>Processing ...</div></div>
<% if (ticketdetails.Rows.Count > 0) { %>
<% if (isAgent) { %><div id="extraUserData" style="position: fixed;top:150px;left:1210px;"></div><% } %>
<div id="ticketcont">
   
    <div>
        <table style="padding-left: 10px;">
            <tr>
                <td style="position: relative;" valign="top" width="45">
                    <% if (ticketdetails.Rows[0]["fromusername"].ToString() != "" && ticketdetails.Rows[0]["fromuserdomain"].ToString() != "") { %>
                        <img id="clientImage" src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromusername"].ToString()) %>&domain=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromuserdomain"].ToString()) %>&size=32&name=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString())%><%=LS.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString()) %>" alt="" width="32" height="32" style="float: left;" class="avatar"/>
                    <% }
                    else { %>
                        <img id="clientImage" src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString()) %>&size=32&uid=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromuserid"].ToString()) %>&name=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString())%><%=LS.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString())%>" alt="" width="32" height="32" style="float: left;" class="avatar"/>
                    <% } %>
                    <div class="notearrow notearrowdescription"></div>
                    <div class="notearrow2 notearrow2description"></div>
                    <img class="ticketispersonal" alt="" src="<%= LS.General.PathPrefix() %>images/imessage-32.png" width="32" height="32" <% if (!(Boolean)ticketdetails.Rows[0]["ispersonal"]) { %>style="display: none;"<% } %> title="<%= LS.Tr.Do("Ticket is personal") %>"/>
                </td>
                <td>
                    <div style="border: 1px solid #cccccc; border-color: var(--border-input); border-radius: 3px; overflow: hidden; width: 945px;">
                        <div style="height: <%=LS.User.Current().IsAgent() ? 115 : 100 %>px;background-color: var(--surface-accent);border-bottom: 1px solid #cccccc;">
                            <div style="width: 935px;display: inline-block;height: 100%;<% if (!isAgent || !HasEditRights) { %>border-bottom: 1px solid #cccccc;<%} %>">
                            <div id="ticketdetailsbar">
                               <div style="max-width: 750px;display: inline-block;margin-top: 7px; vertical-align: top;">
                                 <table width="100%" border="0" cellpadding="1" cellspacing="0" style="margin-left:6px;max-width: 775px;">
                                      <tr>
                                        <td valign="top" style="height:24px;white-space: nowrap;overflow: hidden;max-width: 775px;">
                                            <% if (spam) { %>
                                                <span style="border-radius: 6px; padding: 2px 5px; padding-top:-4px;background-color:#F00; font-weight: bold; color: white; box-shadow: 2px 2px 6px #bbb; margin: 0px 6px 6px 0px; float: left;"><%=LS.Tr.Do("Ignored") %></span><a class="btn" href="#" id="despamify"><img alt="" src="<%=LS.General.PathPrefix() %>images/layout_enabled.png" align="absbottom" width="16" height="16"/>&nbsp;Undo ignore</a>
                                            <%} %>
                                            <span class="Cstate ticketstate" style="<%=LS.WS.HelpdeskActions.GetStateStyle(ticketdetails.Rows[0]["ticketstateid"].ToString()) %>"><%=Server.HtmlEncode(LS.Strings.UCaseFirst(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketStates, LS.Enums.TranslationAttribute.Name, ticketdetails.Rows[0]["ticketstateid"].ToString(), null))) %></span>
                                            <span style=" margin-right: 3px; margin-top: 5px; display: inline-block;vertical-align: top;">#<%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["ticketid"]) %> </span>
                                            <span id="ticketsubject" title="<%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["subject"]) %>"><%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["subject"]) %></span>
                                        </td>
                                      </tr>
                                      <tr>
                                        <td style="white-space: nowrap;text-overflow: ellipsis;overflow: hidden;max-width: 775px;"><% if (!(LS.User.Current().IsAgent())){ %><%= LS.Tr.Do("added on") %>
                                                    <% } else { %>
                                                        <img src="<%=LS.General.PathPrefix() %>helpdesk/icons/<%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["sourceicon"]) %>" align="absbottom" width="16" height="16"/>&nbsp;
                                                        <%=bool.Parse(ticketdetails.Rows[0]["agentinitiated"].ToString()) ? "<b>" + LS.Tr.Do("agent initiated") + "</b> " + LS.Tr.Do("for") : LS.Tr.Do("from")%>
                                                        <span class="usernamemail">
                                                            <% if(LS.User.Current().IsInRole(LS.Enums.Permission.Admin) && ticketdetails.Rows[0]["fromuserdomain"].ToString() != "" && ticketdetails.Rows[0]["fromusername"].ToString() != ""
                                                                    && !(ticketdetails.Rows[0]["fromusername"].ToString() == "Unauthenticated" && ticketdetails.Rows[0]["fromuserdomain"].ToString() == "..")) { %>
                                                                <a class="popup" rel="u||<%=Server.HtmlEncode(ticketdetails.Rows[0]["fromuserdomain"].ToString())%>||<%=Server.HtmlEncode(ticketdetails.Rows[0]["fromusername"].ToString())%>" href="<%=LS.General.PathPrefix() %>user.aspx?username=<%=Server.HtmlEncode(ticketdetails.Rows[0]["fromusername"].ToString())%>&userdomain=<%=Server.HtmlEncode(ticketdetails.Rows[0]["fromuserdomain"].ToString())%>"><%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"])%></a>
                                                            <% } else if(LS.User.Current().IsInRole(LS.Enums.Permission.Admin)) { %>
                                                                <a href="<%=LS.General.PathPrefix() %>hduser.aspx?uid=<%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserid"])%>" class="popup clientname" rel="hdu||<%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserid"])%>"><%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"])%></a>
                                                            <% } else { %>
                                                                <b><%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"]) %> <%
                                                                    if (ticketdetails.Rows[0]["fromemail"].ToString() != "")
                                                                    { %>&lt;<%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromemail"]) %>&gt;<%} %></b>
                                                            <%}%>
                                                            </span> <%= LS.Tr.Do("on") %>
                                                    <%}%>
                                                    <span><%=Server.HtmlEncode(((DateTime)ticketdetails.Rows[0]["date"]).ToString(LS.User.Current().DateFormat + " HH:mm")) %></span>
                                                    <br/>
                                                    <span id="lastupdatedtime">
                                                        <img alt="" title="<%=sendstatus != 1 ? LS.Strings.UCaseFirst(LS.Tr.Do("not resolved")) : LS.Strings.UCaseFirst(LS.Tr.Do("resolved"))%>" src="<%=LS.General.PathPrefix() %>images/s<%=sendstatus %>.png" width="10" height="10"/>
                                                        <%=LS.Tr.Do("last updated on") %> <%=Server.HtmlEncode(((DateTime)ticketdetails.Rows[0]["updated"]).ToString(LS.User.Current().DateFormat + " HH:mm")) %> <%= LS.Tr.Do("by") %> 
                                                        <% if (LS.User.Current().IsInRole(LS.Enums.Permission.Admin) && LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Users, LS.Enums.TranslationAttribute.UserDomain, ticketdetails.Rows[0]["userid_hist"].ToString(), null) != "" && LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Users, LS.Enums.TranslationAttribute.Username, ticketdetails.Rows[0]["userid_hist"].ToString(), null) != "" && !(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Users, LS.Enums.TranslationAttribute.UserDomain, ticketdetails.Rows[0]["userid_hist"].ToString(), null) == ".." && LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Users, LS.Enums.TranslationAttribute.Username, ticketdetails.Rows[0]["userid_hist"].ToString(), null) == "Unauthenticated")) { %>
                                                            <a class="popup" rel="u||<%=Server.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Users, LS.Enums.TranslationAttribute.UserDomain, ticketdetails.Rows[0]["userid_hist"].ToString(), null)) + "||" +Server.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Users, LS.Enums.TranslationAttribute.Username, ticketdetails.Rows[0]["userid_hist"].ToString(), null))%>" href="<%=LS.General.PathPrefix() %>user.aspx?username=<%=Server.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Users, LS.Enums.TranslationAttribute.Username, ticketdetails.Rows[0]["userid_hist"].ToString(), null)) + "&userdomain=" +Server.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Users, LS.Enums.TranslationAttribute.UserDomain, ticketdetails.Rows[0]["userid_hist"].ToString(), null))%>"><%=Server.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Users, LS.Enums.TranslationAttribute.Name, ticketdetails.Rows[0]["userid_hist"].ToString(), null))%></a>
                                                        <% } else { %>
                                                            <b><%=Server.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Users, LS.Enums.TranslationAttribute.Name, ticketdetails.Rows[0]["userid_hist"].ToString(), null)) %></b>
                                                        <% } %>
                                                    </span>
                                            </td>
                                      </tr>
                                </table>
                              </div>
                                    <div style="display: inline-block; float: right; margin-right: 5px;" id="titledataleft">
                                        <table cellpadding="2" cellspacing="0" style="margin-top:2px">
                                            <tr>
                                                <td align="left" style="white-space: nowrap;">
                                                    <span class="Cagent" title="<%=LS.Tr.Do("Agent") + (ticketdetails.Rows[0]["agentname"].ToString() != "" ? ": " + ticketdetails.Rows[0]["agentname"] : "") %>">
                                                        <% if (ticketdetails.Rows[0]["agentname"].ToString() != "") { %>
                                                            <img alt="" src="<%=LS.General.PathPrefix() %>images/<%=agentimg %>" align="absbottom" width="16" height="16"/> <%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["agentname"])%>
                                                        <% } else if(isAgent && LS.User.Current().IsInRole(LS.Enums.Permission.TicketAssignSelf) && HasEditRights && subtype != 3) { %>
                                                            <a href="#" id="pickthisup" class="btn"><img alt="" src="<%=LS.General.PathPrefix() %>images/user--arrow.png" align="absbottom" width="16" height="16"/>&nbsp;<%=LS.Tr.Do("Pick up") %></a>
                                                        <% } else {%><%=LS.Tr.Do("Unassigned") %>
                                                        <%} %>
                                                    </span>
                                                </td>
                                            </tr>
                                            <tr>
                                                <td  align="left" style="white-space: nowrap;" title="<%=LS.Tr.Do("Ticket type") %>"><img alt="" src="<%=LS.General.PathPrefix() %>helpdesk/icons/<%=Server.UrlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketTypes, LS.Enums.TranslationAttribute.SpriteIconURL16, ticketdetails.Rows[0]["tickettypeid"].ToString(), null)) %>" align="absbottom" width="16" height="16"/><span style="font-weight: bold; margin-left: 3px;" class="Ctype"><%=Server.HtmlEncode(LS.Strings.UCaseFirst(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketTypes, LS.Enums.TranslationAttribute.Name, ticketdetails.Rows[0]["tickettypeid"].ToString(), null))) %></span></td>
                                            </tr>
                                            <%  if (isAgent && ticketdetails.Rows[0]["teamid"].ToString() != "") { %>
                                                <tr>
                                                    <td align="left" style="white-space: nowrap;" title="<%=LS.Tr.Do("Agent team") %>">
                                                        <img align="absbottom" src="<%=LS.General.PathPrefix() %>images/group.png" width="16" height="16" />
                                                        <span class="Cteam" style="color: <%=LS.User.Current().DarkMode ? "var(--global-white-80)" : ticketdetails.Rows[0]["teamcolor"]%>;"><%=Server.HtmlEncode(LS.Strings.UCaseFirst(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Teams, LS.Enums.TranslationAttribute.Name, ticketdetails.Rows[0]["teamid"].ToString(), null))) %></span>
                                                    </td>
                                                </tr>
                                            <%} %>
                                            <% if (showpriority) { %>
                                                <tr>
                                                    <td class="Cpriority2">
                                                        <b><%=LS.Tr.Do("Priority") %>:</b> <%=Server.HtmlEncode(LS.Strings.UCaseFirst(LS.Controllers.Helpdesk.PriorityController.GetCachedPriority(Int32.Parse(ticketdetails.Rows[0]["priority"].ToString())).GetNameTranslation())) %>
                                                    </td>
                                                </tr>
                                            <%} %>
                                            <tr>
                                                <td align="left">
                                                     <% try { %>
                                                        <% TimeSpan ticketage = ((DateTime)ticketdetails.Rows[0]["date"]) - DateTime.Now; %>
                                                        <b><%=LS.Tr.Do("Age") %>:</b> <span id="ticketage"><%=ticketage.ToString(@"d'd 'h'h 'm'm'") %></span>
                                                    <%} catch { %><%} %>
                                                </td>
                                            </tr>
                                        </table>
                                  </div>
                            </div>

                            <%if (isAgent && HasEditRights) { %>
                                <div id="innerticket">
                                    <table cellpadding="0" cellspacing="0">
                                        <tr>
                                            <td class="selected" data-pos="1" valign="top"><img alt="" width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix() %>images/layout.png"/>&nbsp;<%= LS.Tr.Do("Ticket details") %></td>
                                            <td valign="top" <% if (assets.Count == 0) { %>style="display: none;"<% } %> data-pos="2" data-items="<%=HttpUtility.HtmlEncode(assets.Count) %>"><img alt="" width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix() %>images/block.png"/>&nbsp;<%= LS.Tr.Do("Assets") %> (<span id="assetscount"><%= HttpUtility.HtmlEncode(assets.Count) %></span>)</td>
                                            <td valign="top" <% if (events.Count == 0) { %>style="display: none;"<% } %> data-pos="3" data-items="<%=HttpUtility.HtmlEncode(events.Count) %>"><img alt="" width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix() %>images/date.png"/>&nbsp;<%= LS.Tr.Do("Events") %> (<span id="taskscount"><%= HttpUtility.HtmlEncode(events.Count) %></span>)</td>
                                            <td valign="top" data-pos="4"><img alt="" width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix() %>images/user.png"/>&nbsp;<%= LS.Tr.Do("User info") %></td>
                                            <td valign="top" data-pos="5"><img alt="" width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix() %>images/lightning_blue.png"/>&nbsp;<%= LS.Tr.Do("History") %> (<span id="historycount"><%= HttpUtility.HtmlEncode(historycnt) %></span>)</td>
                                            <td valign="top" <% if (subscribed.Rows.Count == 0 || subtype > 1) { %>style="display: none;"<% } %> data-pos="6" data-items="<%=HttpUtility.HtmlEncode(subscribed.Rows.Count) %>"><img alt="" width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix() %>images/layer--arrow.png"/>&nbsp;<%= LS.Tr.Do("Subscribed") %> (<span id="subscribedcnt"><%= HttpUtility.HtmlEncode(subscribed.Rows.Count) %></span>)</td>
                                            <td valign="top" width="100%" class="last-child">.</td>
                                        </tr>  
                                    </table>
                                </div>
                            <% } %>
                            </div>
                        <% if (showpriority) { %>
                            <div title="<%=LS.Tr.Do("Priority") %>: <%=Server.HtmlEncode(LS.Strings.UCaseFirst(LS.Controllers.Helpdesk.PriorityController.GetCachedPriority(Int32.Parse(ticketdetails.Rows[0]["priority"].ToString())).GetNameTranslation())) %>" class="Cpriority" style="height: 100%;width: 10px;float: right;border-bottom: 1px solid #cccccc;background-color: <%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["prioritycolor"]) %>;">&nbsp;</div>
                        <% } %>
                        </div>
                    <div id="tabbeddetails" <% if (isAgent && HasEditRights) { %>style="font-size:13px;padding-top: 10px;"<%} %>>

                        <div style="padding-left: 10px; position: relative;" id="ticketdetails">
                            <div style="position: absolute; right: 10px;">
                                <% if (LS.User.Current().IsAgent() && HasEditRights) { %>
                                    <span  style="float: right; margin-right: 5px; margin-left: 5px; margin-top: 5px;<%if(!descriptionaltered) { %>display: none;<%} %>"><a href="#" id="showdescriptionchanges" title="<%= LS.Tr.Do("Description changes") %>"><img alt="" src="<%=LS.General.PathPrefix() %>images/user_edit_info.gif" width="16" height="16"/></a></span>
                                    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterDescription) && subtype < 2) { %>
                                        <span  style="float: right; margin-right: 5px;  margin-top: 5px; margin-left: 5px;"><a href="#" id="editdescription" title="<%= LS.Tr.Do("Edit description") %>"><img alt="" src="<%=LS.General.PathPrefix() %>images/user_edit.gif" width="16" height="16"/></a></span>
                                    <% } %>
                                <% } %>
                            </div>
                            <div style="width: 100%; float: left;max-width: 1200px; <%= files.Rows.Count == 0 ? "display: none;" : "" %>">
                                <div id="contfiles">
                                    <div id="ticketfiles">
                                        <%foreach (DataRow file in files.Rows)
                                        { if (!Convert.ToBoolean(file["deleted"])) { %>
                                                <div class="attach" data-hash="<%=file["bithash"] %>">
                                                    <a data-fid="<%=file["fileid"] %>" href="<%=LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=<%=HttpUtility.HtmlEncode(file["uid"]) %>&nid=<%=file["noteid"]%>" <% if (LS.General.GetIcon(file["filename"].ToString()) == "picture.png") {%>rel="lightbox"<% } %>>
                                                    <img align="absbottom" src="<%=LS.General.PathPrefix() %>images/<%=Server.HtmlEncode(LS.General.GetIcon(file["filename"].ToString())) %>" alt="" width="16" height="16" /> <%=Server.HtmlEncode(LS.Strings.Shorten(file["filename"].ToString(), 50, 4))%></a>
                                                    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketDeleteAttachments)) { %>
                                                    <a class="delAttachment" href="#" data-id="<%=HttpUtility.HtmlEncode(file["attachmentid"])%>"  data-fileid="<%=HttpUtility.HtmlEncode(file["fileid"]) %>">
                                                        <img align="absbottom" src="<%=LS.General.PathPrefix() %>images/delete16.png" alt="" width="14" height="14" />
                                                    </a>
                                                    <% } %>
                                                </div>
                                        <%}} %>
                                    </div>
                                    </div>
                                </div>
                                <br class="clearfix"/> 
                                <% if (files.Rows.Count != 0) { %> 
                                <hr class="ticketdatasplitter"/>
                                <% } %>
                                <% if (LS.User.Current().IsAgent()) { %>
                        <div <%if(!(Boolean)ticketdetails.Rows[0]["timeworked"] || timeworkedon == "") { %>style="display: none;"<%} %> id="notestimeworked">
                            <b><%=LS.Tr.Do("Time worked on") %>&nbsp;(<%=LS.Tr.Do("notes") %>):</b>&nbsp;<span><%=timeworkedon %></span>
                        </div>  
                        <hr class="ticketdatasplitter" style="<%if(!(Boolean)ticketdetails.Rows[0]["timeworked"] || timeworkedon == "") { %>display: none;<%} %>"/>
                    <%} %>
                                <% if (ticketdetails.Rows[0]["fromuserid"].ToString() != ticketdetails.Rows[0]["creatoruserid"].ToString()){ %>
                        <div style="width: 98%; float: left; max-width: 1200px; padding-bottom: 5px; padding-left: 12px; padding-top: 0px;"><b><%=LS.Tr.Do("Created by") + ": " %></b><%=Server.HtmlEncode(ticketdetails.Rows[0]["creatorname"].ToString()) %></div>  
                        <hr class="ticketdatasplitter"/>
                    <%} %>
                    
                    <table id="customfieldstbl" style="border-spacing: 4px;">
                        <%Response.Write(LS.WS.HelpdeskActions.RenderTicketCustomFields(int.Parse(Request["tid"]), int.Parse(ticketdetails.Rows[0]["tickettypeid"].ToString()), true));%>
                    </table>       
                    <hr style="<%if (customfields.Rows.Count == 0 && independantCFCount == 0) { %>display: none;<%} %>" class="ticketdatasplitter" id="customfieldshr"/>
                            <div style="width: 100%; max-width: 1200px; float: left;">
                                <div style="width: 97%; margin-left: 2px;margin-bottom:6px; padding: 5px 10px; overflow-x: auto;" id="sanitizeddescription">
                                    <%=ticketdetails.Rows[0]["calendar"] %><%=ticketdetails.Rows[0]["description"].ToString() %>
                                </div>
                                <div id="descriptionedit" <% if (descriptionedit == "") { %>style="display: none;"<%} %>>
                                    <div><%=descriptionedit %></div>
                                </div>
                            </div>
                        </div>

                        <% if (isAgent) { %>    
                            <div style="float: left; display: none;" id="ticketschedulewrapper">
                                <div id="noevents" <% if (events.Count != 0) { %>style="display: none;"<% } %>><%=LS.Strings.UCaseFirst(LS.Tr.Do("no events added")) %>.</div>
                                <table class="configtable dataTable" id="ticketschedule" cellpadding="2" cellspacing="2">
                                    <thead>
                                        <tr>
                                            <th width="16">&nbsp;</th>
                                            <th><%=LS.Tr.Do("Title") %></th>
                                            <th><%=LS.Tr.Do("Start") %></th>
                                            <th><%=LS.Tr.Do("End") %></th>
                                            <th><%=LS.Tr.Do("Repeat") %></th>
                                            <th width="16">&nbsp;</th>
                                        </tr>
                                    </thead>
                                    <tbody>
                                        <% foreach (LS.Models.Helpdesk.Event schedule in events)
                                        { %>
                                            <tr>
                                                <td><img align="absbottom" alt="" src="<%=LS.General.PathPrefix() %>images/date<%=!(Boolean)schedule.IsRepeating ? "" : "_repeat" %>.png"/></td>
                                                <td>
                                                    <a class="popup" rel="cal||<%=HttpUtility.HtmlEncode(schedule.EventID) %>" href="<%=LS.General.PathPrefix() %>Calendar/Default.aspx?eid=<%=HttpUtility.HtmlEncode(schedule.EventID) %>"><span style="font-weight: bold;"><%=Server.HtmlEncode(schedule.Title) %></span></a>
                                                </td>
                                                <td>
                                                    <%=schedule.Start.ToString(LS.User.Current().ShortDateTimeFormat)%>
                                                </td>
                                                <td>
                                                    <%=schedule.End.ToString(LS.User.Current().ShortDateTimeFormat)%>
                                                </td>
                                                <td>
                                                    <% if (schedule.IsRepeating) { %><%=Server.HtmlEncode(schedule.Summary)%>
                                                    <% } %>
                                                </td>
                                                <td>
                                                    <%if (LS.Controllers.Helpdesk.EventController.IsEventEditable(schedule)) { %><a style="white-space: inherit;" class="removetask" href="<%=LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=removetask&schedid=<%=HttpUtility.HtmlEncode(schedule.EventID)%>" title="remove event"><img src="<%=LS.General.PathPrefix() %>images/delete16.png" alt="" align="absbottom" width="16" height="16" style="display: inline;"/></a><% } %>
                                                </td>
                                            </tr>
                                        <%
                                        } %>
                                    </tbody>
                                </table>
                            </div>
                        <% } %>
                        <% if (isAgent) { %>
                            <div id="userinfo" style="display: none;">
                                <table id="fromuserdet"  cellpadding="1" cellspacing="1"  border="0" <%if (!LS.User.Current().IsAgent()) { %>style="display: none;"<% } %>>
                                    <% if (users.Rows.Count > 0)
                                    { %>
                                        <tr>
                                            <td>
                                                <strong><%=LS.Tr.Do("User") %>:</strong>       
                                            </td>
                                            <td>
                                                <% if (ticketdetails.Rows[0]["fromusername"].ToString() != "" && ticketdetails.Rows[0]["fromuserdomain"].ToString() != "") { %>
                                                    <img src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromusername"].ToString()) %>&domain=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromuserdomain"].ToString()) %>&size=16&name=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString())%><%=LS.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString())%>" alt="" width="16" height="16" class="avatar"/>
                                                <% } else { %>
                                                    <img src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString()) %>&size=16&uid=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromuserid"].ToString()) %>&name=<%=Server.HtmlEncode(Server.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString()))%><%=LS.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString())%>" alt="" width="16" height="16" class="avatar"/>
                                                <% } %>
                                                &nbsp;
                                                <% if (LS.User.Current().IsInRole(LS.Enums.Permission.Admin) && users.Rows[0]["adusername"].ToString() != ""
                                                    && !(users.Rows[0]["adusername"].ToString() == "Unauthenticated" && users.Rows[0]["aduserdomain"].ToString() == ".."))
                                                { %>
                                                    <a href="<%=LS.General.PathPrefix() %>User.aspx?username=<%=Server.UrlEncode(users.Rows[0]["adusername"].ToString())%>&amp;userdomain=<%=Server.UrlEncode(users.Rows[0]["aduserdomain"].ToString())%>" class="popup" rel="u||<%=Server.HtmlEncode(Server.UrlEncode(users.Rows[0]["aduserdomain"].ToString()))%>||<%=Server.HtmlEncode(Server.UrlEncode(users.Rows[0]["adusername"].ToString()))%>"><%=HttpUtility.HtmlEncode(users.Rows[0]["name"])%></a>
                                                <% } else {%>
                                                <%=HttpUtility.HtmlEncode(users.Rows[0]["name"])%>
                                                <% } %>
                                            </td>
                                        </tr>
                                        <% if (users.Rows[0]["email"].ToString() != "")
                                        { %>
                                        <tr>
                                            <td><strong><%=LS.Tr.Do("E-mail") %>:</strong></td>
                                            <td><%=HttpUtility.HtmlEncode(users.Rows[0]["email"])%></td>
                                        </tr>
                                        <% } %>
                                        <% if (users.Rows[0]["description"].ToString() != "")
                                        { %>
                                        <tr>
                                            <td><strong><%=LS.Tr.Do("Description") %>:</strong></td>
                                            <td><%=HttpUtility.HtmlEncode(users.Rows[0]["description"])%></td>
                                        </tr>
                                        <% } %>
                                        <% if (users.Rows[0]["address"].ToString() != "")
                                        { %>
                                        <tr>
                                            <td><strong><%=LS.Tr.Do("Address") %>:</strong></td>
                                            <td><%=HttpUtility.HtmlEncode(users.Rows[0]["address"])%></td>
                                        </tr>
                                        <% } %>
                                        <% if (users.Rows[0]["telephone"].ToString() != "")
                                        { %>
                                        <tr>
                                            <td><strong><%=LS.Tr.Do("Telephone") %>:</strong></td>
                                            <td><%=HttpUtility.HtmlEncode(users.Rows[0]["telephone"])%></td>
                                        </tr>
                                        <% } %>
                                        <% if (users.Rows[0]["mobile"].ToString() != "")
                                        { %>
                                        <tr>
                                            <td><strong><%=LS.Tr.Do("Mobile") %>:</strong></td>
                                            <td><%=HttpUtility.HtmlEncode(users.Rows[0]["mobile"])%></td>
                                        </tr>
                                        <% } %>
                                        <% if (users.Rows[0]["fax"].ToString() != "")
                                        { %>
                                        <tr>
                                            <td><strong><%=LS.Tr.Do("Fax") %>:</strong></td>
                                            <td><%=HttpUtility.HtmlEncode(users.Rows[0]["fax"])%></td>
                                        </tr>
                                        <% } %>
                                        <% if (users.Rows[0]["company"].ToString() != "")
                                        { %>
                                        <tr>
                                            <td><strong><%=LS.Tr.Do("Company")%>:</strong></td>
                                            <td><%=HttpUtility.HtmlEncode(users.Rows[0]["company"])%></td>
                                        </tr>
                                        <% } %>
                                        <% if (users.Rows[0]["department"].ToString() != "")
                                        { %>
                                        <tr>
                                            <td><strong><%=LS.Tr.Do("Department")%>:</strong></td>
                                            <td><%=HttpUtility.HtmlEncode(users.Rows[0]["department"])%></td>
                                        </tr>
                                        <% } %>
                                    <% } %>
                                    <% if (asset.Rows.Count > 0)
                                    { %>
                                        <tr>
                                            <td><strong><%=LS.Tr.Do("Created from") %>: </strong></td>
                                            <td>
                                            <% if(((helpdesk_helpdesk)(Master)).websiteaccess) { %>
                                                <a style="white-space: normal;" class="popup" rel="<%=HttpUtility.HtmlEncode(asset.Rows[0]["AssetID"])%>" href="<%=LS.General.PathPrefix() %>asset.aspx?assetid=<%=HttpUtility.HtmlEncode(asset.Rows[0]["AssetID"])%>"><img alt="" src="<%=LS.General.PathPrefix() %>images/<%=HttpUtility.HtmlEncode(asset.Rows[0]["AssetTypeIcon16"])%>" align="absbottom" width="16" height="16"/>&nbsp;<%=HttpUtility.HtmlEncode(asset.Rows[0]["Domain"])%>\<%=HttpUtility.HtmlEncode(asset.Rows[0]["AssetName"])%></a>
                                            <% } else { %>
                                                <img alt="" src="<%=LS.General.PathPrefix() %>images/<%=HttpUtility.HtmlEncode(asset.Rows[0]["AssetTypeIcon16"])%>" align="absbottom" width="16" height="16"/>&nbsp;<%=HttpUtility.HtmlEncode(asset.Rows[0]["Domain"])%>\<%=HttpUtility.HtmlEncode(asset.Rows[0]["AssetName"])%>
                                            <% } %>
                                            </td>
                                            <% bool found = false; foreach (String[] assetitem in assets) {
                                                if (asset.Rows[0]["AssetID"].ToString() == assetitem[0])
                                                {
                                                    found = true;
                                                    break;
                                                }
                                            }
                                            if (!found)
                                            { %><td><a href="#" id="addtoassets" class="btn" rel="<%=asset.Rows[0]["AssetID"]%>"><%=LS.Tr.Do("Add to assets list") %></a></td><%}%>
                                        </tr>
                                    <%} %>
                                    <%if (ticketdetails.Rows[0]["extradata"].ToString() != "") { %>
                                    <tr>
                                        <td><strong><%=LS.Tr.Do("Extra data") %>:</strong></td>
                                        <td><%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["extradata"]) %></td>
                                    </tr>
                                    <% } %>
                                    <%if (ticketdetails.Rows[0]["emailaccount"].ToString() != "")
                                    { %>
                                    <tr>
                                        <td><strong><%=LS.Tr.Do("Email account") %>:</strong></td>
                                        <td>
                                            <%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["emailaccount"])%>
                                            <%if (ticketdetails.Rows[0]["aliasemail"].ToString() != "")
                                              { %>
                                                &lt;<%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["aliasemail"])%>&gt;
                                            <%} else if (ticketdetails.Rows[0]["emailaddress"].ToString() != "")
                                              { %>
                                                &lt;<%= HttpUtility.HtmlEncode(ticketdetails.Rows[0]["emailaddress"])%>&gt;  
                                            <%}%>
                                        </td>
                                    </tr> 
                                    <%} %>
                                </table>
                            </div>

                            <div id="assetdetails" style="float: left; display:none;">
                                <div id="noassets" <% if (assets.Count != 0) { %>style="display: none;"<% } %>><%=LS.Tr.Do("No assets added") %>.</div>
                                <table  cellpadding="1" cellspacing="1"  border="0" style="float: left;margin-left: 25px;<% if (assets.Count == 0) { %>display: none;<%} %>">
                                    <tbody>
                                        <tr>
                                            <td>&nbsp;</td>
                                            <td align="left" valign="top" ></td>
                                            <td align="left" valign="top" ></td>
                                            <td></td>
                                        </tr>   
                                        <% foreach (string[] assetitem in assets)
                                        { %>
                                            <tr>
                                                <td></td>
                                                <td align="left" valign="top" class="stippel"><img src="<%=LS.General.PathPrefix() %>images/<%=Server.HtmlEncode(assetitem[3])%>" width="10" height="10" hspace="3" vspace="2" /></td>
                                                <td align="left" valign="top" class="stippel">
                                                    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.Admin))
                                                        { %> 
                                                        <a class="popup" rel="<%=Server.HtmlEncode(assetitem[0]) %>" href="<%=LS.General.PathPrefix() %>Asset.aspx?AssetID=<%=Server.HtmlEncode(assetitem[0])%>"><%=Server.HtmlEncode(assetitem[1])%></a>
                                                    <% }
                                                        else { %><%=Server.HtmlEncode(assetitem[1])%>
                                                    <% } %>
                                                    <br />
                                                </td>
                                                <td><a href="<%=LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?Action=delasset&tid=<%= HttpUtility.HtmlEncode(((helpdesk_helpdesk)Master).tabid) %>&assetid=<%= Server.HtmlEncode(assetitem[0])%>" class="delete"><img alt="" src="<%=LS.General.PathPrefix() %>images/delete.png" width="10" height="10"></a></td>
                                            </tr>   
                                        <%
                                        } %>
                                    </tbody>
                                </table>
                            </div> 

                            <div id="tickethistory" style="display: none;">
                                <table>
                                    <tbody></tbody>
                                </table>
                            </div>

                            <div id="subscribedinfo" style="display: none;">
                                <table style="margin-left: 15px;" cellspacing="0">
                                    <thead>
                                        <tr>
                                            <th><%=LS.Tr.Do("Agent") %></th>
                                            <th><%=LS.Tr.Do("Secondary agent") %></th>
                                            <th><%=LS.Tr.Do("Internal notes only") %></th>
                                            <th><%=LS.Tr.Do("Watch only") %></th>
                                            <th><%=LS.Tr.Do("Remove") %></th>
                                            <th>&nbsp;</th>
                                        </tr>
                                        <tr><th>&nbsp;</th><th>&nbsp;</th><th>&nbsp;</th><th>&nbsp;</th><th>&nbsp;</th><th>&nbsp;</th></tr>
                                    </thead>
                                    <tbody>
                                        <%
                                            foreach (DataRow subscriber in subscribed.Rows)
                                            { %>
                                            <tr data-sid="<%=subscriber["subscriberid"] %>" data-uid="<%=HttpUtility.HtmlEncode(subscriber["userid"])%>">
                                                <td>
                                                    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.Admin)
                                                        && !(subscriber["username"].ToString() == "Unauthenticated" && subscriber["userdomain"].ToString() == "..")) { %>
                                                            <a class="popup clientname" rel="u||<%=HttpUtility.HtmlEncode(subscriber["userdomain"])%>||<%=HttpUtility.HtmlEncode(subscriber["username"])%>" href="<%=LS.General.PathPrefix() %>user.aspx?username=<%=Server.UrlEncode(subscriber["username"].ToString())%>&amp;userdomain=<%=HttpUtility.HtmlEncode(subscriber["userdomain"])%>"><%=HttpUtility.HtmlEncode(subscriber["name"])%></a>
                                                    <% } else { %>
                                                        <span style="float: left; font-weight: bold;"><%=HttpUtility.HtmlEncode(subscriber["name"])%></span>
                                                    <% } %>
                                                </td>
                                                <td style="text-align: center; <%= subscriber["type"].ToString() != "1" ? "opacity: 0.25; filter: alpha(opacity=25);" : ""%>" data-type="1" class="subscriptionitem"><img alt="" src="<%=LS.General.PathPrefix() %>images/agent.png" width="16" height="16"/></td>
                                                <td style="text-align: center; <%= subscriber["type"].ToString() != "2" ? "opacity: 0.25; filter: alpha(opacity=25);" : ""%>" data-type="2" class="subscriptionitem"><img alt="" src="<%=LS.General.PathPrefix() %>images/note.gif" width="16" height="16"/></td>
                                                <td style="text-align: center; <%= subscriber["type"].ToString() != "3" ? "opacity: 0.25; filter: alpha(opacity=25);" : ""%>" data-type="3" class="subscriptionitem"><img alt="" src="<%=LS.General.PathPrefix() %>images/eye.png" width="16" height="16"/></td>
                                                <% if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterOthersAssigned) && LS.User.Current().IsInRole(LS.Enums.Permission.TicketEdit)) { %><td style="text-align: center;" data-type="0" class="subscriptionitem"><img alt="" src="<%=LS.General.PathPrefix() %>images/delete.png" width="10" height="10"/></td><%} %>
                                            </tr>
                                        <%
                                            } %>
                                    </tbody>
                                </table>
                            </div>
                        <% } %>
                    </div>
                </div>
                </td>
            </tr>
        </table>
</div>

<div id="noteswrap">
    <div id="notes">
        <div id="notesbanner">
            <span><%=LS.Strings.UCaseFirst(LS.Tr.Do("Notes")) %></span>
            <% if (LS.User.Current().IsAgent()) { %>   
                <table <%if(!systemnotes) { %>style="display: none;"<% } %>>
                    <tr>
                        <td><input id="hidesystemnotes" type="checkbox"/></td>
                        <td><label for="hidesystemnotes"><%= LS.Tr.Do("Hide system notes") %></label></td>
                    </tr>
                </table>
            <%} %>
            
        </div>
        <div id="notestopdiv">
            <ul style="display: none;">
                <%
                    for (int notespages = 1; (notespages - 1) * maxnotesperpage < notes.Rows.Count; notespages++)
                    { %>
                    <li style="float: left; margin-left: 5px; margin-right: 5px;">
                        <% double maxpage = Math.Ceiling((double)notes.Rows.Count / maxnotesperpage); %>
                        <a href="#" class="<%= !(LS.User.Current().SortAscending) && (notespages == 1) || (LS.User.Current().SortAscending) && notespages == maxpage ? "selectedPage" : "unSelectedPage"%>" ><%=notespages %></a>
                    </li>
                <%} %>
            </ul>
        </div>
        <div id="notesloadingdiv" style="width: 100%;">
            <%
                if (notes.Rows.Count <= maxnotesperpage)
                {
                    bool mayseeinternalnotes = (subtype == 2 || subtype == 3) && LS.User.Current().IsAgent() || LS.Controllers.Helpdesk.TicketController.HasEditRights((int)ticketdetails.Rows[0]["ticketid"]);
                    foreach (DataRow note in notes.Rows)
                    {   
                        if ((Int32)note["notetype"] == 2) 
                        {
                            // *** INTERNAL NOTE (notetype 2) *** //
                            if (mayseeinternalnotes || note["userid"].ToString() == LS.User.Current().UserId.ToString()) { 
                            %>
                            <div id="notenr<%=note["noteid"] %>" data-nid="<%=note["noteid"] %>" class='noteblock' <%if (isAgent && note["status"].ToString() == "2") { %>class="unsentnote"<%} %>>
                                <table>
                                    <tbody>
                                        <tr>
                                            <td width="45" valign="top" style="position: relative;">
                                                <% if (note["username"].ToString() != "" && note["userdomain"].ToString() != "") { %>
                                                    <img src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(note["username"].ToString()) %>&domain=<%=HttpUtility.HtmlEncode(note["userdomain"]) %>&size=32&name=<%=Server.UrlEncode(note["name"].ToString())%><%=LS.WS.HelpdeskActions.GetUserImageVersion(note["userid"].ToString(), note["userdomain"].ToString(), note["username"].ToString())%>" alt="" width="32" height="32" style="float: left" class="avatar"/>
                                                <% }
                                                    else { %>
                                                    <img src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(note["name"].ToString()) %>&size=32&uid=<%=HttpUtility.HtmlEncode(note["userid"])%>&name=<%=Server.UrlEncode(note["name"].ToString())%><%=LS.WS.HelpdeskActions.GetUserImageVersion(note["userid"].ToString(), note["userdomain"].ToString(), note["username"].ToString())%>" alt="" width="32" height="32" style="float: left" class="avatar"/>
                                                <% } %>
                                                <div class="notearrow <% if (note["userid"].ToString() == "-1") { %> notearrowsystem<% } else { %> notearrowinternal<%} %>"></div>
                                                <div class="notearrow2 <% if (note["userid"].ToString() == "-1") { %> notearrow2system<% } else { %> notearrow2internal<%} %>"></div>
                                                <% if(((DataTable)note["files"]).Rows.Count > 0) { %><img class="paperclip" alt="" src="<%=LS.General.PathPrefix() %>images/paper_clip_attachment.png" width="25" height="25"/><%} %>
                                                <img class="ticketispersonal" alt="" src="<%= LS.General.PathPrefix() %>images/imessage-32.png" width="32" height="32" <% if (!(Boolean)ticketdetails.Rows[0]["ispersonal"]) { %>style="display: none;"<% } %> title="<%= LS.Tr.Do("Ticket is personal") %>"/>
                                            </td>
                                            <td valign="top" class="note<% if (note["userid"].ToString() == "-1") { %> systemnote<% } else { %> internalnote<%} %>">
                                                <div class="noteheader">
                                                    <span style="float: left; padding-left: 5px; word-break: break-all; word-wrap: normal; overflow: hidden; white-space: nowrap;">
                                                        <% if (LS.User.Current().IsInRole(LS.Enums.Permission.Admin))
                                                            {
                                                                if (note["username"].ToString() != "" && note["userdomain"].ToString() != ""
                                                                    && !(note["username"].ToString() == "Unauthenticated" && note["userdomain"].ToString() == ".."))
                                                                { %>
                                                                <a style="font-weight: bold;" href="<%=LS.General.PathPrefix() %>user.aspx?username=<%=Server.HtmlEncode(note["username"].ToString()) %>&userdomain=<%=Server.HtmlEncode(note["userdomain"].ToString()) %>" class="popup" rel="u||<%=Server.HtmlEncode(note["userdomain"].ToString()) %>||<%=Server.HtmlEncode(note["username"].ToString()) %>"><%=HttpUtility.HtmlEncode(note["name"])%></a>
                                                            <% }
                                                                else
                                                                { %>
                                                                <a href="<%=LS.General.PathPrefix() %>hduser.aspx?uid=<%=HttpUtility.HtmlEncode(note["userid"])%>" class="popup clientname" href="#" rel="hdu||<%=HttpUtility.HtmlEncode(note["userid"])%>"  style="font-weight: bold;"><%=HttpUtility.HtmlEncode(note["name"])%></a>
                                                            <% }
                                                            }
                                                            else { %>
                                                            <span class="popup" href="#" rel="hdu||<%=HttpUtility.HtmlEncode(note["userid"])%>" style="font-weight: bold; cursor: pointer; white-space: nowrap;"><%=HttpUtility.HtmlEncode(note["name"])%></span>
                                                        <% } %>
                                                    </span>
                                                    <% if(isAgent && subtype < 3) { %>
                                                        <a href="#" class="settimeworked" data-nid="<%=note["noteid"] %>" style="<%if(!(Boolean)ticketdetails.Rows[0]["timeworked"]) { %>display: none;<%} %>" title="<%=LS.Tr.Do("Set time worked on") %>"><img alt="" src="<%=LS.General.PathPrefix() %>images/hammer.png"/></a>
                                                    <% } %>
                                                    <% if ((isAgent || note["userid"].ToString() == LS.User.Current().UserId.ToString()) && bool.Parse(note["edited"].ToString()) && subtype < 3) { %><span  style="float: right; margin-right: 5px; margin-left: 5px; margin-top: 5px;"><a href="#" class="editnotehistory" data-id="<%=note["noteid"] %>" title="<%= LS.Tr.Do("Note editing history") %>"><img alt="" src="<%=LS.General.PathPrefix() %>images/user_edit_info.gif" width="16" height="16"/></a></span><% } %>
                                                    <% if ((isAgent && note["agentid"].ToString() == "" && LS.User.Current().IsInRole(LS.Enums.Permission.TicketAdministrateNotes))
                                                        || (isAgent && note["agentid"].ToString() != "" && LS.User.Current().IsInRole(LS.Enums.Permission.TicketAdministrateOwnNotes))
                                                        || (isAgent && LS.User.Current().AgentId.ToString() == note["agentid"].ToString()) || note["userid"].ToString() == LS.User.Current().UserId.ToString()) {
                                                        if (subtype < 3) { %>
                                                        <span  style="float: right; margin-right: 5px;  margin-top: 5px; margin-left: 5px;"><a href="#" class="editnote" title="<%= LS.Tr.Do("Edit note")%>" data-id="<%=note["noteid"] %>"><img alt="" src="<%=LS.General.PathPrefix() %>images/user_edit.gif" width="16" height="16"/></a></span>
                                                        <%} } %>
                                                        <span  style="float: right; margin-right: 5px; margin-left: 5px;"><% try { %><%=Server.HtmlEncode(((DateTime)note["date"]).ToString(LS.User.Current().DateFormat + " HH:mm")) %><%} catch {} %></span>
                                                </div>
                                                <% if (isAgent) { %>
                                                    <div class="notetimeworked" data-nid="<%=note["noteid"] %>" style="float: right; margin-right: 10px; margin-top: 10px; <%if(!(Boolean)ticketdetails.Rows[0]["timeworked"] || note["timeworked"].ToString() == "") { %>display: none;<%} %>">
                                                        <% if(note["timeworked"].ToString() != "") { %>
                                                            <% double _total = Int32.Parse(note["timeworked"].ToString());
                                                            int days_worked = (int)Math.Floor(_total / 24 / 60);
                                                            int hours_worked = (int)(Math.Floor(_total / 60) - (days_worked * 24));
                                                            _total = (int)(_total - (hours_worked * 60) - (days_worked*60*24)); %>
                                                            <b>&nbsp;<%=LS.Tr.Do("Worked on") %>:&nbsp;</b>
                                                            <span>
                                                                <% if (days_worked != 0) { %><%=days_worked %>&nbsp;<%=LS.Tr.Do("days") %>&nbsp;<% } %>
                                                                <% if (hours_worked != 0) { %><%=hours_worked %>&nbsp;<%=LS.Tr.Do("hours") %>&nbsp;<% } %>
                                                                <% if (_total != 0) { %><%=_total %>&nbsp;<%=LS.Tr.Do("minutes") %>&nbsp;<% } %>
                                                            </span>
                                                            <span style="color: #888;">(<%=HttpUtility.HtmlEncode(note["timeworkedname"]) %>&nbsp;-&nbsp;<%=((DateTime)(note["timeworkeddate"])).ToString(LS.User.Current().DateTimeFormat) %>)</span>
                                                        <% } %>
                                                    </div>
                                                <% } %>
                                                <% if (isAgent && note["status"].ToString() == "2") { %>
                                                    <a style="float: right; margin-right: 15px;" href="#" class="tryresendingnote btn" data-nid="<%=note["noteid"] %>"><%= LS.Tr.Do("Try resending note") %></a>   
                                                <% } %>
                                                <div class="notetext" data-noteid="<%=note["noteid"] %>"><%=note["calendar"] %><%=note["note"]%><%=note["appendage"] %></div>
                                                <% if(((DataTable)note["files"]).Rows.Count > 0) { %><hr class="notedatasplitter"/><%} %>
                                                <div class="notefiles">
                                                    <% foreach (DataRow file in ((DataTable)note["files"]).Rows) { %>
                                                        <div class="attach">
                                                            <a data-fid="<%=file["fileid"] %>" href="<%=LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=<%=HttpUtility.HtmlEncode(file["uid"]) %>&nid=<%=note["noteid"]%>" <% if (LS.General.GetIcon(file["filename"].ToString()) == "picture.png") {%>rel="lightbox"<% } %>>
                                                            <img align="absbottom" src="<%=LS.General.PathPrefix() %>images/<%=Server.HtmlEncode(LS.General.GetIcon(file["filename"].ToString())) %>" alt="" width="16" height="16" />
                                                           <%=Server.HtmlEncode(LS.Strings.Shorten(file["filename"].ToString(), 50, 4))%></a>
                                                           <% if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketDeleteAttachments)) { %>
                                                                <a class="delAttachment" href="#" data-id="<%=HttpUtility.HtmlEncode(file["attachmentid"])%>"  data-fileid="<%=HttpUtility.HtmlEncode(file["fileid"]) %>">
                                                                    <img align="absbottom" src="<%=LS.General.PathPrefix() %>images/delete16.png" alt="" width="14" height="14" />
                                                                </a>
                                                            <% } %>
                                                        </div>
                                                    <%} %>
                                                </div>
                                          </td>
                                      </tr>
                                    </tbody>
                                </table>
                            </div>
                        <% } }
                        else if ((Int32)note["notetype"] == 1){ // *** EXTERNAL NOTE (notetype 1) *** // %>
            
                        <div id="notenr<%=note["noteid"] %>" data-nid="<%=note["noteid"] %>" class='noteblock' <%if (isAgent && note["status"].ToString() == "2") { %>class="unsentnote"<%} %>>
                            <table>
                                <tbody>
                                    <tr>
                                        <td width="45" valign="top" style="position: relative;">
                                            <% if (note["username"].ToString() != "" && note["userdomain"].ToString() != "") { %>
                                                <img src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(note["username"].ToString()) %>&domain=<%=Server.UrlEncode(note["userdomain"].ToString()) %>&size=32&name=<%=Server.UrlEncode(note["name"].ToString())%><%=LS.WS.HelpdeskActions.GetUserImageVersion(note["userid"].ToString(), note["userdomain"].ToString(), note["username"].ToString())%>" alt="" width="32" height="32" style="float: left;" class="avatar"/>
                                        <% }
                                            else { %>
                                                <img src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(note["name"].ToString()) %>&size=32&uid=<%=HttpUtility.HtmlEncode(note["userid"])%>&name=<%=Server.UrlEncode(note["name"].ToString())%><%=LS.WS.HelpdeskActions.GetUserImageVersion(note["userid"].ToString(), note["userdomain"].ToString(), note["username"].ToString())%>" alt="" width="32" height="32" style="float: left;" class="avatar"/>
                                        <% } %>
                                            <div class="notearrow<%if (note["dtype"].ToString() == "-2") { %> notearrowoutside<%} %>"></div>
                                            <div class="notearrow2<%if (note["dtype"].ToString() == "-2") { %> notearrow2outside<%} %>"></div>
                                            <% if(((DataTable)note["files"]).Rows.Count > 0) { %><img class="paperclip" alt="" src="<%=LS.General.PathPrefix() %>images/paper_clip_attachment.png" width="25" height="25"/><%} %>
                                            <img class="ticketispersonal" alt="" src="<%= LS.General.PathPrefix() %>images/imessage-32.png" width="32" height="32" <% if (!(Boolean)ticketdetails.Rows[0]["ispersonal"]) { %>style="display: none;"<% } %> title="<%= LS.Tr.Do("Ticket is personal") %>"/>
                                        </td>
                                        <td valign="top" class="<%=note["dtype"].ToString() == "-2" ? "outsidenote" : "publicnote"%>">
                                            <div class="noteheader">
                                                <% if (LS.User.Current().IsInRole(LS.Enums.Permission.Admin))
                                                {
                                                    if (note["username"].ToString() != "" && note["userdomain"].ToString() != ""
                                                        && !(note["username"].ToString() == "Unauthenticated" && note["userdomain"].ToString() == ".."))
                                                    { %>
                                                            <a style="font-weight: bold; color: #000000;" href="<%=LS.General.PathPrefix() %>user.aspx?username=<%=Server.UrlEncode(note["username"].ToString())%>&userdomain=<%=Server.UrlEncode(note["userdomain"].ToString())%>" class="popup" rel="u||<%=Server.HtmlEncode(note["userdomain"].ToString()) %>||<%=Server.HtmlEncode(note["username"].ToString()) %>"><%=HttpUtility.HtmlEncode(note["name"])%></a>
                                                        <% }
                                                    else
                                                    { %>
                                                            <a href="<%=LS.General.PathPrefix() %>hduser.aspx?uid=<%=HttpUtility.HtmlEncode(note["userid"])%>" class="popup clientname" href="#" rel="hdu||<%=HttpUtility.HtmlEncode(note["userid"])%>"  style="font-weight: bold;"><%=HttpUtility.HtmlEncode(note["name"])%></a>
                                                        <% }
                                                    }
                                                    else
                                                    { %>
                                                        <span class="popup" href="#" rel="hdu||<%=HttpUtility.HtmlEncode(note["userid"])%>" style="font-weight: bold; cursor: pointer; white-space: nowrap;"><%=HttpUtility.HtmlEncode(note["name"])%></span>
                                                    <% } %>
                                                    <% if (isAgent && subtype < 3)
                                                        { %>
                                                    <a href="#" class="settimeworked" data-nid="<%=note["noteid"] %>" style="<%if(!(Boolean)ticketdetails.Rows[0]["timeworked"]) { %>display: none;<%} %>" title="<%=LS.Tr.Do("Set time worked on") %>"><img alt="" src="<%=LS.General.PathPrefix() %>images/hammer.png"/></a>   
                                                <% } %>
                                                    <% if ((isAgent || note["userid"].ToString() == LS.User.Current().UserId.ToString()) && bool.Parse(note["edited"].ToString()) && subtype < 2) { %><span  style="float: right; margin-right: 5px; margin-top: 5px; margin-left: 5px;"><a href="#" class="editnotehistory" title="<%= LS.Tr.Do("Note editing history") %>" data-id="<%=note["noteid"] %>"><img alt="" src="<%=LS.General.PathPrefix() %>images/user_edit_info.gif" width="16" height="16"/></a></span><% } %>
                                                <% if ((isAgent && note["agentid"].ToString() == "" && LS.User.Current().IsInRole(LS.Enums.Permission.TicketAdministrateNotes))
                                                        || isAgent && note["agentid"].ToString() != "" && LS.User.Current().IsInRole(LS.Enums.Permission.TicketAdministrateOwnNotes)
                                                        || ((isAgent && LS.User.Current().AgentId.ToString() == note["agentid"].ToString()) || note["userid"].ToString() == LS.User.Current().UserId.ToString()) && subtype < 2
                                                    ) { %>
                                                        <span  style="float: right; margin-right: 5px; margin-top: 5px; margin-left: 5px;"><a href="#" class="editnote" title="<%=LS.Tr.Do("Edit note")%>" data-id="<%=note["noteid"] %>"><img alt="" src="<%=LS.General.PathPrefix() %>images/user_edit.gif" width="16" height="16"/></a></span>
                                                <% } %>
                                                <span style="float: right; margin-right: 5px;"><% try { %><%=Server.HtmlEncode(((DateTime)note["date"]).ToString(LS.User.Current().DateFormat + " HH:mm")) %><%} catch {} %></span>
                                            </div>
                                            <% if (isAgent) { %>
                                                <div class="notetimeworked" data-nid="<%=note["noteid"] %>" style="float: right; margin-right: 10px; margin-top: 10px; <%if(!(Boolean)ticketdetails.Rows[0]["timeworked"] || note["timeworked"].ToString() == "") { %>display: none;<%} %>">
                                                    <% if(note["timeworked"].ToString() != "") { %>
                                                        <% double _total = Int32.Parse(note["timeworked"].ToString());
                                                        int days_worked = (int)Math.Floor(_total / 24 / 60);
                                                        int hours_worked = (int)(Math.Floor(_total / 60) - (days_worked * 24));
                                                        _total = (int)(_total - (hours_worked * 60) - (days_worked*60*24)); %>
                                                        <b>&nbsp;<%=LS.Tr.Do("Worked on") %>:&nbsp;</b>
                                                        <span>
                                                            <% if (days_worked != 0) { %><%=days_worked %>&nbsp;<%=LS.Tr.Do("days") %>&nbsp;<% } %>
                                                            <% if (hours_worked != 0) { %><%=hours_worked %>&nbsp;<%=LS.Tr.Do("hours") %>&nbsp;<% } %>
                                                            <% if (_total != 0) { %><%=_total %>&nbsp;<%=LS.Tr.Do("minutes") %>&nbsp;<% } %>
                                                        </span>
                                                        <span style="color: #888;">(<%=HttpUtility.HtmlEncode(note["timeworkedname"]) %>&nbsp;-&nbsp;<%=((DateTime)(note["timeworkeddate"])).ToString(LS.User.Current().DateTimeFormat) %>)</span>
                                                    <% } %>
                                                </div>
                                            <% } %>
                                            <% if (isAgent && note["status"].ToString() == "2") { %>
                                                <a style="float: right; margin-right: 15px;" href="#" class="tryresendingnote btn" data-nid="<%=note["noteid"] %>"><%= LS.Tr.Do("Try resending note") %></a>   
                                            <% } %>
                                            <div class="notetext" data-noteid="<%=note["noteid"] %>"><%=note["calendar"] %><%=note["note"]%><%=note["appendage"] %></div>
                                            <% if(((DataTable)note["files"]).Rows.Count > 0) { %><hr class="notedatasplitter"/><%} %>
                                            <div class="notefiles">
                                                <% foreach (DataRow file in ((DataTable)note["files"]).Rows)
                                                   {
                                                       if (!Convert.ToBoolean(file["deleted"])) { %>
                                                        <div class="attach">
                                                            <a data-fid="<%=file["fileid"] %>" href="<%=LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=<%=HttpUtility.HtmlEncode(file["uid"]) %>&nid=<%=note["noteid"]%>" <% if (LS.General.GetIcon(file["filename"].ToString()) == "picture.png") {%>rel="lightbox"<% } %>>
                                                            <img align="absbottom" src="<%=LS.General.PathPrefix() %>images/<%=Server.HtmlEncode(LS.General.GetIcon(file["filename"].ToString())) %>" alt="" width="16" height="16"/>
                                                            <%=Server.HtmlEncode(LS.Strings.Shorten(file["filename"].ToString(), 50, 4))%></a>
                                                        <% if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketDeleteAttachments)) { %>
                                                            <a class="delAttachment" href="#" data-id="<%=HttpUtility.HtmlEncode(file["attachmentid"])%>"  data-fileid="<%=HttpUtility.HtmlEncode(file["fileid"]) %>">
                                                                <img align="absbottom" src="<%=LS.General.PathPrefix() %>images/delete16.png" alt="" width="14" height="14" />
                                                            </a>
                                                        <% } %>
                                                        </div>
                                                    <% } 
                                                    } %>
                                            </div>
                                      </td>
                                  </tr>
                                </tbody>
                            </table>
                        </div>
                    <% }
                        }
                }else { %>
                <img class="loadingGif" alt="" src="<%=LS.General.PathPrefix() %>images/loading.gif" width="24" height="24"/>
            <% } %>
        </div>
        <div id="notesbottomdiv">
            <ul style="display: none;">
                <%
                    for (int notespages2 = 1; (notespages2 - 1) * maxnotesperpage < notes.Rows.Count; notespages2++)
                    { %>
                    <li style="float: left; margin-left: 5px; margin-right: 5px;">
                        <% double maxpage2 = Math.Ceiling((double)notes.Rows.Count / maxnotesperpage); %>
                        <a href="#" class="<%= !(LS.User.Current().SortAscending) && (notespages2 == 1) || (LS.User.Current().SortAscending) && notespages2 == maxpage2 ? "selectedPage" : "unSelectedPage"%>" ><%=notespages2 %></a>
                    </li>
                <%} %>
            </ul>
        </div>
    </div>  
    <div id="mailreply" data-addable="<%=abletoadd ? "1" : "0" %>" <%if(!mayaddnote) { %>style="display: none;"<% } %>>
        <table>
            <tr>
                <td valign="top" style="position: relative;" width="45">
                    <img src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(LS.User.Current().UserName)%>&domain=<%=Server.UrlEncode(LS.User.Current().UserDomain)%>&size=32&uid=<%=HttpUtility.HtmlEncode(LS.User.Current().UserId) %>&name=<%=Server.UrlEncode(LS.User.Current().Displayname)%><%=LS.WS.HelpdeskActions.GetUserImageVersion(LS.User.Current().UserId.ToString(), LS.User.Current().UserDomain, LS.User.Current().UserName)%>" style="float: left; margin-right: 5px; margin-top: 20px;" alt="" width="32" height="32" class="avatar"/>
                    <div class="notearrow"></div>
                    <div class="notearrow2"></div>
                    <img class="ticketispersonal" alt="" src="<%= LS.General.PathPrefix() %>images/imessage-32.png" width="32" height="32" <% if (!(Boolean)ticketdetails.Rows[0]["ispersonal"]) { %>style="display: none;"<% } %> title="<%= LS.Tr.Do("Ticket is personal") %>"/>
                </td>
                <td>
                    <div id="addingnotes" style="visibility: hidden;"></div>
                    <form id="frmmail" action="HelpdeskActions2.aspx?action=sendmessage&tid=<%=Server.UrlEncode(ticketdetails.Rows[0]["ticketid"].ToString()) %>" method="post" enctype="multipart/form-data">
                        <div class="progress" style="display: none;">
                            <div class="waitmessage"><%= LS.Tr.Do("Please wait") %> ...</div>
                            <div class="barbg"></div>         
                            <div class="bar"></div>
                            <div class="percent">0%</div >
                        </div>
    
                        <div id="status"></div>
                        <textarea rows="30" cols="20" id="txtmail" name="txtmail"></textarea>
                        <div style="padding: 5px;min-height:67px;background-color: var(--surface-muted-input); border: 1px solid #999999; border-top: none; border-color: var(--border-input); position: relative;border-bottom-left-radius: 3px; border-bottom-right-radius: 3px;">
                            <% if(bool.Parse(((helpdesk_helpdesk)Master).hdSettings["allowattachments"].ToString())) { %>
                                <div style="display: inline-block">
                                    <a id="ButtonBrowseOverlap" title="<%=LS.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once") %>." class="btn"><img alt="" src="<%=LS.General.PathPrefix() %>images/icon-paperclip.png" align="absbottom" width="16" height="16"/>&nbsp;<%=LS.Tr.Do("Add attachment") %></a>
                                    <input type="file" class="multi" name="file" style="z-index: 3; margin-left: 5px;"/>
                                </div>
                            <%} %>
                            <div id="pasteBtn" style="display: inline-block; vertical-align: top;"></div>
                            <% if (LS.User.Current().IsAgent())
                                { %>
                                <% if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketRespondToClient) 
                                    || LS.User.Current().IsInRole(LS.Enums.Permission.TicketRespondToAPI)) { %>
                                
                                <table id="notetypeandstate">
                                    <tr>
                                        <td><label><%=LS.Tr.Do("Note type") %>: </label></td>
                                        <td>
                                            <select id="notetype" name="notetype">
                                                <%
                                                 if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketRespondToClient) && subtype != 2)
                                                 { %>
                                                    <option value="1" <% if (ticketdetails.Rows[0]["defnotetype"].ToString() == "1") { %>selected="selected"<% } %> style="background-image: url(<%=LS.General.PathPrefix() %>images/note3.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%=LS.Tr.Do("Public reply") %></option>
                                                <%} %>
                                                <% if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketRespondToAPI))
                                                    { %>
                                                    <% if (LS.User.Current().IsAgent() && subtype == 2 || HasEditRights)
                                                        { %>
                                                        <option value="2" <% if (ticketdetails.Rows[0]["defnotetype"].ToString() == "2") { %>selected="selected"<% } %> style="background-image: url(<%=LS.General.PathPrefix() %>images/note.gif); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%=LS.Tr.Do("Internal note") %></option>
                                                    <% } %>
                                                <% } %>
                                            </select>
                                        </td>
                                    </tr>
                                    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.TicketEdit) && LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterWithNote)
                                            && (LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterOthers) || LS.User.Current().AgentId.ToString() == ticketdetails.Rows[0]["agentid"].ToString())
                                            && HasEditRights)
                                        { %>
                                    <tr id="newstatediv">
                                        <td><label><%=LS.Tr.Do("New state") %>: </label></td>
                                        <td>
                                            <select id="notestatechange" name="notestatechange" data-size="9" class="dropup">
                                                <option style="color: var(--text-heading-muted);" value="-1"><%=LS.Tr.Do("Don't change")%>...</option>
                                                <% foreach (LS.Models.Helpdesk.State state in LS.Controllers.Helpdesk.StateController.GetClonedCachedStates().Values) { %>
                                                    <option style="color: <%=LS.User.Current().DarkMode ? "var(--global-white-80)" : state.Color %>" value="<%=HttpUtility.HtmlEncode(state.StateID) %>" <%=state.IsDefault && (bool)ticketdetails.Rows[0]["ignoredefaultstate"] == false ? "selected=\"selected\"" : "" %>><%=Server.HtmlEncode(state.GetNameTranslation()) %></option>
                                                <% } %>
                                            </select>
                                        </td>
                                    </tr>
                                    <% } %>
                                </table>
                            <%} } %>
                            <div style="margin-right: 5px; width: 200px;position: absolute;top: 5px;right: 5px;">
                                <a href="#" data-ret="0" class="sendmessage knop ui-widget ui-state-default ui-corner-all ui-button-text-only " style="display: block;padding: 4px 5px"><span class="ui-button-text"><img align="absbottom" src="<%=LS.General.PathPrefix() %>images/mail.png" style="margin-right: 2px;" width="16" height="16"/><%= LS.Tr.Do("Send message") %></span></a>
                                <a href="#" data-ret="1" class="sendmessage knop ui-widget ui-state-default ui-corner-all ui-button-text-only" style="display: block;margin-top: 3px;padding: 4px 5px">
                                    <div class="ui-button-text" style="padding: 0px 10px">
                                        <img align="absbottom" src="<%=LS.General.PathPrefix() %>images/mail--minus.png" style="margin-right: 2px; vertical-align: top" width="16" height="16"/><div style="display: inline-block; width: 150px"><%=LS.Tr.Do("Send and go to all tickets") %></div>
                                    </div>
                                </a>
                            </div>
                            <br class="clear"/>
                        </div>
                        <input type="hidden" id="inlineattachments" name="inlineattachments" value="0"/>
                        <input type="hidden" id="templateattachments" name="templateattachments" value="0"/>
                    </form>
                </td>
            </tr>
        </table>
    </div>

</div>
</div>
 
<div id="userdataleft" style="display: none;">
    <table width="100%" border="0" cellspacing="0" cellpadding="0" id="configtable" style="width: 200px; z-index: 105;">
        <tr>
            <td class="configcategory expanded" id="ticketsearchmenu" style="border-bottom:1px solid #b6b6b6; border-color: var(--border-default);">
                <div style="float: left; width: 81px;"><%=LS.Tr.Do("Search") %>&nbsp;</div>

                    <img align="absbottom" class="infoImageBalloon" style="cursor: help; margin-right-left: 5px; margin-top: 3px;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="12" height="12" rel="1<%=LS.Tr.Do("search_help") %>"/>
            </td>
        </tr>
    </table>
    <div style="overflow-y: auto; overflow-x: hidden; height: 65px; width: 200px; float: left; border-bottom:1px solid #b6b6b6; border-color:var(--border-input);" id="ticketsearchdiv">
        <table width="100%" border="0" cellpadding="2" cellspacing="0" style="margin-top: 2px;">
            <tr>
                <td style="position: relative;">
                    <input type="text" id="ticketsearchleft" class="stylish"/>
                    <a id="ticketsearchbtnleft"><img width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix() %>images/searchicon.png" alt="" class="dark-invert"></a>
                    <label id="ticketsearcherr" style="display: none;"><%=LS.Tr.Do("Empty") %>!</label>
                </td>
            </tr>
        </table>
    </div>
    <div style="float:left; width: 190px; margin-left: 5px; margin-top: 5px; padding-bottom: 5px;">
        <div id="ticketclientdata">
            <div style="width: 100%; float: left;">
                <%if (isAgent && LS.User.Current().IsInRole(LS.Enums.Permission.TicketEdit) && LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterClient))
                    { %><a id="edittickclient" href="<%=LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=edittickclient&tid=<%= HttpUtility.HtmlEncode(int.Parse(Request["tid"])) %>" style="position: absolute; top: 122px; left: 28px;"><img align="absbottom" src="<%=LS.General.PathPrefix() %>images/user-edit.png" alt="edit" width="16" height="16"/></a><% } %>
                <% if (ticketdetails.Rows[0]["fromusername"].ToString() != "" && ticketdetails.Rows[0]["fromuserdomain"].ToString() != "") { %>
                    <img src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromusername"].ToString()) %>&domain=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromuserdomain"].ToString()) %>&size=32&name=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString())%><%=LS.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString())%>" alt="" width="32" height="32" style="float: left" class="avatar"/>
                <% }
                else { %>
                    <img src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString()) %>&size=32&uid=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromuserid"].ToString()) %>&name=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString())%><%=LS.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString())%>" alt="" width="32" height="32" style="float: left" class="avatar"/>
                <% } %>
                <span style="float: left; padding-left: 5px; word-break: break-all; word-wrap: normal; overflow: hidden; width: 150px; white-space: nowrap;">
                    <% if(LS.User.Current().IsInRole(LS.Enums.Permission.Admin)) {
                            if (ticketdetails.Rows[0]["fromusername"].ToString() != "" && ticketdetails.Rows[0]["fromuserdomain"].ToString() != ""
                                && !(ticketdetails.Rows[0]["fromusername"].ToString() == "Unauthenticated" && ticketdetails.Rows[0]["fromuserdomain"].ToString() == ".."))
                            { %>
                            <a href="<%=LS.General.PathPrefix() %>user.aspx?username=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromusername"].ToString())%>&userdomain=<%=Server.UrlEncode(ticketdetails.Rows[0]["fromuserdomain"].ToString())%>" class="popup" rel="u||<%=Server.HtmlEncode(ticketdetails.Rows[0]["fromuserdomain"].ToString()) %>||<%=Server.HtmlEncode(ticketdetails.Rows[0]["fromusername"].ToString()) %>"><%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"]) %></a>
                        <% } else { %>
                            <a href="<%=LS.General.PathPrefix() %>hduser.aspx?uid=<%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserid"]) %>" class="popup clientname" href="#" rel="hdu||<%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserid"]) %>"><%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"]) %></a>
                        <% } } else { %>
                        <span class="popup" href="#" rel="hdu||<%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserid"])%>" style="font-weight: bold; cursor: pointer; white-space: nowrap;"><%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"])%></span>
                    <% } %>
                    <% if (ticketdetails.Rows[0]["fromemail"].ToString() != "")
                        { %>
                        <br/>&lt;<%=HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromemail"])%>&gt;
                <% }%>
                </span>
            </div>
            <% if(users.Rows.Count > 0) { %>
            <table style="margin-top: 5px; float: left;">
                    <% if(users.Rows[0]["address"].ToString() != "" || users.Rows[0]["company"].ToString() != "") { %>
                        <tr>
                            <td colspan="2" valign="top"> <% if(users.Rows[0]["company"].ToString() != "") { %><b><%=HttpUtility.HtmlEncode(users.Rows[0]["company"]) %><% if(users.Rows[0]["department"].ToString() != "") { %> - <%=HttpUtility.HtmlEncode(users.Rows[0]["department"]) %><% } %></b><br /><% } %><%=HttpUtility.HtmlEncode(users.Rows[0]["address"]) %></td>
                        </tr>
                    <% } %>
                    <% if(users.Rows[0]["telephone"].ToString() != "") { %>
                        <tr>
                            <td width="16" align="right" valign="top"><img src="<%=LS.General.PathPrefix() %>images/tel2.gif" width="18" height="15" hspace="4" /></td>
                            <td><%=HttpUtility.HtmlEncode(users.Rows[0]["telephone"])%></td>
                        </tr>
                    <% } %>
                    <% if(users.Rows[0]["mobile"].ToString() != "") { %>
                        <tr>
                            <td width="16" align="right" valign="top"><img src="<%=LS.General.PathPrefix() %>images/mobile-phone.png" width="16" height="16" hspace="4" /></td>
                            <td><%=HttpUtility.HtmlEncode(users.Rows[0]["mobile"])%></td>
                        </tr>
                    <% } %>
                    <% if(ticketsFromUser.Rows.Count > 1) { %>
                        <tr>
                            <td align="right" valign="top" style="white-space: nowrap;"><b># <%=LS.Tr.Do("tickets") %>:</b>&nbsp;</td>
                            <td><%=ticketsFromUser.Rows.Count %></td>
                        </tr>
                        <tr>
                            <td align="right" valign="top"><b><%=LS.Tr.Do("First") %>:</b>&nbsp;</td>
                            <td><%=((DateTime)ticketsFromUser.Rows[ticketsFromUser.Rows.Count - 1]["date"]).ToString(LS.User.Current().DateFormat + " HH:mm") %></td>
                        </tr>
                        <tr>
                            <td align="right" valign="top"><b><%=LS.Tr.Do("Last") %>:</b>&nbsp;</td>
                            <td><%=((DateTime)ticketsFromUser.Rows[0]["date"]).ToString(LS.User.Current().DateFormat + " HH:mm")%></td>
                        </tr>
                    <% } %>
                    <% if(users.Rows[0]["info"].ToString() != "") { %>
                        <tr>
                            <td width="16" align="right" valign="top" style="color: var(--text-info);"><b><%=LS.Tr.Do("Info") %>:</b>&nbsp;</td>
                            <td><div style="width: 100px; word-wrap: break-word; color: var(--text-info);"><%=HttpUtility.HtmlEncode(users.Rows[0]["info"]) %></div></td>
                        </tr>
                    <% } %>
                </table>
            <% } %>
        </div>
        <div id="ticketccusers">
            <% foreach (var item in ccusers) { %>
                <div style="width: 100%; float: left; margin-top: 10px; position: relative;" data-uid="<%= item.ClientID %>">
                     <%if (isAgent && LS.User.Current().IsInRole(LS.Enums.Permission.TicketEdit) && LS.User.Current().IsInRole(LS.Enums.Permission.TicketAlterClient))
                    { %><a class="deleteccuser" href="<%=LS.General.PathPrefix() %>helpdesk/HelpdeskActions.aspx?action=deleteccuser&tid=<%= HttpUtility.HtmlEncode(int.Parse(Request["tid"])) %>&uid=<%=HttpUtility.HtmlEncode(item.ClientID) %>"><img align="absbottom" src="<%=LS.General.PathPrefix() %>images/user-delete.png" alt="edit" width="16" height="16"/></a><% } %>
                    <% if (item.Username != "" && item.Userdomain != "") { %>
                        <img src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(item.Username) %>&domain=<%=Server.UrlEncode(item.Userdomain) %>&size=32&name=<%=Server.UrlEncode(item.Name)%><%=LS.WS.HelpdeskActions.GetUserImageVersion(item.ClientID.ToString(), item.Userdomain, item.Username)%>" alt="" width="32" height="32" style="float: left" class="avatar"/>
                    <% }
                    else { %>
                        <img src="<%=LS.General.PathPrefix() %>thumbnail.aspx?user=<%=Server.UrlEncode(item.Name) %>&size=32&uid=<%=HttpUtility.HtmlEncode(item.ClientID) %>&name=<%=Server.UrlEncode(item.Name)%>&domain=<%=LS.WS.HelpdeskActions.GetUserImageVersion(item.ClientID.ToString(), "", "")%>" alt="" width="32" height="32" style="float: left" class="avatar"/>
                    <% } %>
                    <span style="float: left; padding-left: 5px; width: 135px; word-break: break-all; word-wrap: normal; overflow: hidden; width: 150px; white-space: nowrap;">
                        <%=LS.WS.HelpdeskActions.MakeClientLink(item.ClientID, false, "")%>
                        <% if (item.Email != "")
                            { %>
                            <br/>&lt;<%=Server.HtmlEncode(item.Email)%>&gt;
                        <% }%>
                    </span>
                    <br class="clear"/>
                    <table style="margin-top: 5px; float: left;">
                        <% if (!String.IsNullOrEmpty(item.Address) || !String.IsNullOrEmpty(item.Company))
                            { %>
                            <tr>
                                <td colspan="2" valign="top"> <% if (!String.IsNullOrEmpty(item.Company))
                                        { %><b><%=Server.HtmlEncode(item.Company) %><% if (!String.IsNullOrEmpty(item.Department))
                                                                                        { %> - <%=Server.HtmlEncode(item.Department) %><% } %></b><br /><% } %><%=Server.HtmlEncode(item.Address) %></td>
                            </tr>
                        <% } %>
                        <% if (!String.IsNullOrEmpty(item.Telephone))
                            { %>
                            <tr>
                                <td width="16" valign="top"><img src="<%=LS.General.PathPrefix() %>images/tel2.gif" width="18" height="15" /></td>
                                <td><%=Server.HtmlEncode(item.Telephone)%></td>
                            </tr>
                        <% } %>
                        <% if (!String.IsNullOrEmpty(item.Mobile))
                            { %>
                            <tr>
                                <td width="16" valign="top"><img src="<%=LS.General.PathPrefix() %>images/mobile-phone.png" width="16" height="16" /></td>
                                <td><%=Server.HtmlEncode(item.Mobile)%></td>
                            </tr>
                        <% } %>
                    </table>
                </div>
            <%} %>
        </div>
    </div>
    <br class="clear"/>
    <div id="ticketsFromUser">
        <% if(ticketsFromUser.Rows.Count > 0) { %>
            <ul>
                <% foreach(DataRow itz in ticketsFromUser.Rows) { %>
                    <li <% if(itz["ticketid"].ToString() == ticketdetails.Rows[0]["ticketid"].ToString()) { %>class="thisTicket"<% } %> data-id="<%=itz["ticketid"] %>"><a class="popup" rel="hdi||<%=itz["ticketid"] %>" href="<%=LS.General.PathPrefix() %>helpdesk/ticket.aspx?tid=<%=itz["ticketid"] %>"><span style="<% if (itz["ticketstateid"].ToString() != "1") { %>font-weight: bold;<%} %>"><%=HttpUtility.HtmlEncode(itz["subject"]) %></span></a></li>
                <% } %>
            </ul>
        <% } %>
    </div>
</div>

<div id="attachmentdisplay">
    <img alt="" src="<%=LS.General.PathPrefix() %>img/spinner.gif" width="32" height="32"/>
</div>
<div id="noteinfo" class="ui-state-highlight ui-corner-all" style="display: none;"><%=LS.Tr.Do("A new note has been added by ") %><span></span>.</div>

<div style="position: fixed; display: none; z-index: 200;" id="pagealterfollowup">
    <ul style="padding: 0px; margin: 0px;display: block;">
        <li style="white-space: nowrap; width: 155px; text-align: left;" class="followupedit" data-length="0"><img align="absbottom" src="<%=LS.General.PathPrefix() %>images/flag_red.png" alt="" width="16" height="16"/><span><%=LS.Tr.Do("Today") %></span></li>
        <li style="white-space: nowrap; width: 155px; text-align: left;" class="followupedit" data-length="7"><img align="absbottom" src="<%=LS.General.PathPrefix() %>images/flag_orange.png" alt="" width="16" height="16"/><span>7 <%=LS.Tr.Do("days") %></span></li>
        <li style="white-space: nowrap; width: 155px; text-align: left;" class="followupedit" data-length="15"><img align="absbottom" src="<%=LS.General.PathPrefix() %>images/flag_yellow.png" alt="" width="16" height="16"/><span>15 <%=LS.Tr.Do("days") %></span></li>
        <li style="white-space: nowrap; width: 155px; text-align: left;" class="followupedit" data-length="30"><img align="absbottom" src="<%=LS.General.PathPrefix() %>images/flag_yellow.png" alt="" width="16" height="16"/><span>30 <%=LS.Tr.Do("days") %></span></li>
        <li style="white-space: nowrap; width: 155px; text-align: left;" class="followupedit" data-length="-1"><img align="absbottom" src="<%=LS.General.PathPrefix() %>images/flag_blue.png" alt="" width="16" height="16"/><span><%=LS.Tr.Do("No date") %></span></li>
        <li style="white-space: nowrap; width: 155px; text-align: left;" class="followupedit" data-length="-2"><img align="absbottom" src="<%=LS.General.PathPrefix() %>images/flag_purple.png" alt="" width="16" height="16"/><span><%=LS.Tr.Do("Custom...") %></span></li>
        <li style="white-space: nowrap; width: 155px; text-align: left;" class="followupedit" data-length="-3"><img align="absbottom" src="<%=LS.General.PathPrefix() %>images/flag_grey.png" alt="" width="16" height="16"/><span><%=LS.Tr.Do("Remove") %></span></li>
    </ul>
</div>

<% } else { %>
    <% if (ticketDeleted) { %><%=LS.Tr.Do("This ticket has been deleted") %>.
    <% } else { %>
            <p class="rred" style="margin-left: 20px;"><%=LS.Tr.Do("This ticket does not exist") %>!</p>
        <% } %>
    </p>  
    <div id="userdataleft">
        <table width="100%" border="0" cellspacing="0" cellpadding="0" id="configtable" style="width: 200px; z-index: 105;">
            <tr>
                <td class="configcategory expanded" id="ticketsearchmenu" style="border-bottom:1px solid #b6b6b6;">
                    <div style="float: left; width: 81px;"><%=LS.Tr.Do("Search") %>&nbsp;</div><b style="float: right; margin-right: 10px;"><img align="absbottom" class="infoImageBalloon" style="cursor: help; margin-right-left: 5px; margin-top: 3px;" src="<%=LS.General.PathPrefix() %>images/unknown16.png" width="12" height="12" rel="1<%=LS.Tr.Do("search_help") %>"/></b>
                </td>
            </tr>
        </table>
        <div style="overflow-y: auto; overflow-x: hidden; height: 65px; width: 200px; float: left; border-bottom:1px solid #b6b6b6; border-color: var(--border-input);" id="ticketsearchdiv">
            <table width="100%" border="0" cellpadding="2" cellspacing="0" style="margin-top: 2px;">
                <tr>
                    <td style="position: relative;">
                        <input type="text" id="ticketsearchleft" class="stylish"/>
                        <a id="ticketsearchbtnleft"><img width="16" height="16" align="absbottom" src="<%=LS.General.PathPrefix() %>images/searchicon.png" alt="" class="dark-invert"></a>
                        <label id="ticketsearcherr" style="display: none;"><%=LS.Tr.Do("Empty") %>!</label>
                    </td>
                </tr>
            </table>
        </div>
        </div>
<% } %>
</asp:content>
