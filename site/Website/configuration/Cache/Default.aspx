<%@ Page Title="" Language="C#" EnableViewState="false" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_Cache_Default" %>

<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <title>Website cache | Configuration</title>
    <style type="text/css">
        #cacheContainer .configtable td {
            vertical-align: top;
        }
    </style>
    <script type="text/javascript">
        var goingToCachePage = false;

        $(document).ready(function () {
            $("#navigationLeft a#websiteCache").addClass("active");
        });

        $(document).on('click', '#cacheTabs .selectedtab', function (e) {
            e.preventDefault();
        });

        $(document).on('click', '#cacheTabs .unselectedtab', function (e) {
            e.preventDefault();
            if (goingToCachePage) return false;

            var selectedTab = $('#cacheTabs > div.selectedtab');

            <%if (!LS.User.Current().DarkMode)
            {%>
                selectedTab.find('div:first-child img').attr('src', '<%=LS.General.PathPrefix()%>images/tabl.png');
                selectedTab.find('div:nth-child(2)').css({ 'background-image': 'url(<%=LS.General.PathPrefix()%>images/tabback.png)' });
                selectedTab.find('div:nth-child(3) img').attr('src', '<%=LS.General.PathPrefix()%>images/tabr.png');

                $(this).find('div:first-child img').attr('src', '<%=LS.General.PathPrefix()%>images/tablw.png');
                $(this).find('div:nth-child(2)').css({ 'background-image': 'url(<%=LS.General.PathPrefix()%>images/tabbackw.png)' });
                $(this).find('div:nth-child(3) img').attr('src', '<%=LS.General.PathPrefix()%>images/tabrw.png');
            <%}
            else
            {%>
                selectedTab.find('> div').removeClass('active-dark-tab');
                $(this).find('> div').addClass('active-dark-tab');
            <%}%>

            selectedTab.attr('class', 'unselectedtab');
            $(this).attr('class', 'selectedtab');

            goToCachePage();
        });

        $(document).on('keydown', '#cacheId', function (e) {
            if (e.which === 13) {
                e.preventDefault();
                e.stopPropagation();
                var id = $('#cacheId').val();
                goToCachePage(id);
                return false;
            }
        });

        function goToCachePage(id) {
            goingToCachePage = true;
            $('#cacheContainer').html('');
            $('#cacheLoading').show();
            $('#cacheId').attr('disabled', 'disabled');
            $('#cacheContainer').load('<%=LS.General.PathPrefix()%>' + 'Configuration/Cache/' + $('#cacheTabs .selectedtab a').attr('href') + (id === undefined || id == 0 ? '' : ('?id=' + id)), function () {
                $('#cacheLoading').hide();
                if (id === undefined) {
                    $('#cacheId').val('');
                    $('#clearCacheId').hide();
                }
                else $('#clearCacheId').show();
                $('#cacheId').removeAttr('disabled');
                goingToCachePage = false;
            });
        }

        $(document).on('click', '#clearCacheId', function () {
            $('#cacheId').val('');
            goToCachePage();
        });

        $(document).on('click', '#refreshCache', function (e) {
            e.preventDefault();
            CustomConfirmdialog('Are you sure you want to refresh the ' + $('#cacheTabs .selectedtab a').text().trim().toLowerCase() + ' cache?', function (data) {
                if (data) {
                    $.post('<%=LS.General.PathPrefix()%>Configuration/Cache/CacheActions.aspx?action=refreshcache', { type : $('#cacheTabs .selectedtab').attr('id') }, function () {
                        goToCachePage();
                    }).fail(function (xhr, status, error) {
                        CustomAlert(xhr.responseText, "error", "error");
                    });
                }
                else return false;
            });
        });
    </script>
</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="Server">
    <div class="scanningblock" style="width:100%;">
        <%=new LS.CustomControls.LsConfigBarControl() { Title = "Website cache", Top = true }%>
        <%Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Models.InfoBlocks.TypeID.Static).ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.WebsiteCache.InfoBlockId.ToString());%>
        <div style="margin-top: 0px; width:100%">
            <div class="menubar">
    		    <div id="menuheader">
    			    <div>
                    <%=new LS.CustomControls.LsTabsControl() { ID = "cacheTabs", Selected = "Credential mappings", CustomStyle = "float: left;", Names = new List<string>{
                        "Credential mappings", "Agents", "Clients", "Custom fields", "Events", "Event types", "Helpdesk reports", "KB articles", "KB categories", "News", "Priorities", "Shortcuts", "Sources", "Ticket states", "Teams", "Ticket types", "Email templates", "Auto-closing rules"
                    }, Ids = new List<string>{
                        "CredentialMappings", "Agents", "Clients", "CustomFields", "Events", "EventTypes", "HDReports", "KBArticles", "KBCategories", "News", "Priorities", "Shortcuts", "Sources", "States", "Teams", "TicketTypes", "EmailTemplates", "AutoClosingRules"
                    }, Icons = new List<string>{
                        "key.png", "agent.png", "user.png", "customfields.png", "cal.png", "cal.png", "report.png", "file.gif", "cards.png", "bank.png", "Performanceinfo.png", "keyboard.png", "multigear.png", "bar.png", "group.png", "mapping.png", "document-template.png", "tick.png"
                    }, Links = new List<string>{
                        "CredentialMapping.aspx", "Agent.aspx", "Client.aspx", "CustomField.aspx", "Event.aspx", "EventType.aspx", "HDReport.aspx", "KBArticle.aspx", "KBCategory.aspx", "News.aspx", "Priority.aspx", "Shortcut.aspx", "Source.aspx", "State.aspx", "Team.aspx", "TicketType.aspx", "EmailTemplate.aspx", "AutoClosingRule.aspx"
                    } }%>
                    </div>
                    <div class="clearall">
                    </div>
    		    </div>
    		</div>
        </div>
    </div>

   	<br class="clear"/>
    <br/>
    
    <table>
        <tbody>
            <tr>
                <td>
                    <label for="cacheId" style="font-size: 14px;">Search by ID:</label>
                </td>
                <td>
                    <input id="cacheId" class="stylish" />
                </td>
                <td>
                    <%=new LS.CustomControls.LsIconControl() { ID = "clearCacheId", Image = "red_cross.png", CustomStyle = "cursor: pointer; display: none;" }%>
                </td>
            </tr>
        </tbody>
    </table>
    <br class="clear"/>

    <%=new LS.CustomControls.LsButtonControl() { ID = "refreshCache", Icon = new LS.CustomControls.LsIconControl() { Image = "refresh.png" }, Text = "Refresh cache" }%>
    <br class="clear"/>
       
    <br />

    <%=new LS.CustomControls.LsIconControl() { ID = "cacheLoading", Image = "loading.gif", CustomClass = "loadingGif", CustomStyle = "display: none;" }%>
    <div id="cacheContainer"><%Server.Execute(LS.General.PathPrefix() + "Configuration/Cache/CredentialMapping.aspx");%></div>
</asp:Content>
