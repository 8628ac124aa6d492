<%@ Page Language="c#" Inherits="User_Tabs_OnPremisesAd_General" EnableViewState="false" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="LS.Models.ActiveDirectory" %>

<script type="text/javascript">
    $(document).on('click', '#imgDel', function(e) {
        e.preventDefault();
        CustomConfirmdialog('Are you sure you want to delete this image?', function (data) {
            if (data) {
                $('#delimg').val('1');
                $('#imgInfo').hide();
                $('#userPicture').attr('src', '<%= LS.General.PathPrefix() %>images/loading.gif');
                $('#userPicture').attr('src', 'Thumbnail.aspx?user=<%= HttpUtility.UrlEncode(Username) %>&domain=<%= HttpUtility.UrlEncode(Userdomain) %>&size=100&temp=0&ddd=' + Math.round(Math.random()*10000) + '<% if(Application["UserThumbnailVersions"] != null && ((Dictionary<string, int>)Application["UserThumbnailVersions"]).ContainsKey(Userdomain + "\\" + Username)) { Response.Write("&imageversion=" + ((Dictionary<string, int>)Application["UserThumbnailVersions"])[Userdomain + "\\" + Username].ToString()); } %>');
                <% if(AdUser != null && !string.IsNullOrEmpty(AdUser.Picture)) {%>
                $('.customdefaultimg').hide();
                <% } %>
            }
            else return false;
        });
    });
</script>

<div data-parent-id="<%= HttpUtility.HtmlEncode((object)1) %>" data-id="<%= HttpUtility.HtmlEncode((object)1) %>" class="userdataTab">
    <% if(LocalUser == null) { %>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
            <img src="<%= LS.General.PathPrefix() %>images/<%= AdUser.WhenCreated != null ?  "activedirectory.png" : "scanning-ad-domain-16.png"%>" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
            <%= AdUser.WhenCreated != null ?  "Active Directory" : "Domain"%> User Information
            <span id="lastuserscan" class="lastuserscan">
                <% if(AdUser != null && AdUser.LastChanged != null) {%>
                    &nbsp;-&nbsp;
                    Last scan attempt:&nbsp;<%= HttpUtility.HtmlEncode(AdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat)) %>
                <% } %>
            </span>
        </div>
        <table class="wrapa" border="0" cellspacing="0" cellpadding="2">
            <tr>
                <td valign="top">
                    <table width="100%" border="0" cellpadding="2" cellspacing="0" >
                        <% if((AdUser != null && !string.IsNullOrEmpty(AdUser.Username)) || !string.IsNullOrEmpty(Request["username"])) {%>
                            <tr>
                                <td width="95" align="right" valign="top"><strong>Username:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode((AdUser == null || string.IsNullOrEmpty(AdUser.Username)) ? Request["username"] : AdUser.Username) %></td>
                            </tr>
                        <% } %>
                        <% if((AdUser != null && !string.IsNullOrEmpty(AdUser.Userdomain)) || !string.IsNullOrEmpty(Request["domain"])) {%>
                            <tr>
                                <td width="95" align="right" valign="top"><strong>Domain:</strong>&nbsp;</td>
                                <td align="left" class="stippel">
                                    <% if(AdUser == null || string.IsNullOrEmpty(AdUser.Userdomain)) {%><%=HttpUtility.HtmlEncode(Request["domain"])%>
                                    <% } else { %>
                                        <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50findusersbydomain&amp;title=Users in domain <%= HttpUtility.UrlEncode(AdUser.Userdomain) %>&amp;@domain=<%= HttpUtility.UrlEncode(AdUser.Userdomain) %>"><%= HttpUtility.HtmlEncode(LS.General.MakeTextok(AdUser.Userdomain)) %></a>
                                    <% } %>
                                </td>
                            </tr>
                        <% } %>
                        <% if(AdUser != null) {%>
                            <% if(!string.IsNullOrEmpty(AdUser.FirstName)) {%>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>First name:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(AdUser.FirstName) %></td>
                                </tr>
                            <% } %>
                            <% if(!string.IsNullOrEmpty(AdUser.Initials)) {%>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Initials:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(AdUser.Initials) %></td>
                                </tr>
                            <% } %>
                            <% if(!string.IsNullOrEmpty(AdUser.LastName)) {%>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Last name:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(AdUser.LastName) %></td>
                                </tr>
                            <% } %>
                            <% if(!string.IsNullOrEmpty(AdUser.Name)) {%>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Name:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(AdUser.Name) %></td>
                                </tr>
                            <% } %>
                            <% if(!string.IsNullOrEmpty(AdUser.DisplayName)) {%>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Display name:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(AdUser.DisplayName) %></td>
                                </tr>
                            <% } %>
                            <% if(!string.IsNullOrEmpty(AdUser.Upn)) {%>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>UPN:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(AdUser.Upn) %></td>
                                </tr>
                            <% } else if (!string.IsNullOrEmpty(Upn)) { %>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>UPN:</strong>&nbsp;</td>
                                    <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Upn) %></td>
                                </tr>
                            <% } %>
                            <% if(!string.IsNullOrEmpty(AdUser.Email)) {%>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Email:</strong>&nbsp;</td>
                                    <td align="left" class="stippel">
                                        <a href="mailto:<%= HttpUtility.HtmlEncode(AdUser.Email) %>"><%= HttpUtility.HtmlEncode(AdUser.Email) %></a>
                                    </td>
                                </tr>
                            <% } %>
                            <% if(AdUser.WebPages.Count > 0) {%>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Web page<%= HttpUtility.HtmlEncode(AdUser.WebPages.Count > 1 ? "s" : "") %>:</strong>&nbsp;</td>
                                    <td align="left" class="stippel">
                                        <% foreach(var page in AdUser.WebPages) {%><% if(page.Contains("http://") || page.Contains("https://")) {%>
                                                <a href="<%= HttpUtility.HtmlEncode(page) %>"><%= HttpUtility.HtmlEncode(page) %></a>
                                            <% } else if(page.Length > 5 && page.Substring(0,4) == "www.") { %>
                                                <a href="http://<%= HttpUtility.HtmlEncode(page) %>"><%= HttpUtility.HtmlEncode(page) %></a>
                                            <% } else { %><%= HttpUtility.HtmlEncode(page) %>
                                            <% } %>
                                            <br />
                                        <% } %> 
                                    </td>
                            <% } %><% if(!string.IsNullOrEmpty(AdUser.Description)) {%>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>Description:</strong>&nbsp;</td>
                                    <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%= HttpUtility.HtmlEncode(AdUser.Description) %></td>
                                </tr>
                            <% } %>
                            <% if(!string.IsNullOrEmpty(AdUser.Ou)) {%>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>OU:</strong>&nbsp;</td>
                                    <td align="left" class="stippel" style="word-break:break-all;max-width:300px;">
                                        <a style="white-space:normal" href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50findusersbyOU&amp;title=<%= HttpUtility.UrlEncode(AdUser.Ou) %>&amp;@OU=<%= HttpUtility.UrlEncode(AdUser.Ou) %>">
                                            <%= HttpUtility.HtmlEncode(LS.Strings.Replace(LS.Strings.Replace(AdUser.Ou, ",", ", "), @"\,", ",")) %>
                                        </a>
                                    </td>
                                </tr>
                            <% } %>
                            <% if(!string.IsNullOrEmpty(AdUser.ObjectSid)) {%>
                                <tr>
                                    <td width="95" align="right" valign="top"><strong>SID:</strong>&nbsp;</td>
                                    <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%= HttpUtility.HtmlEncode(AdUser.ObjectSid) %></td>
                                </tr>
                            <% } %>
                        <% } else if(!string.IsNullOrEmpty(Upn)) { %>
                            <tr>
                                <td width="95" align="right" valign="top"><strong>UPN:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(Upn) %></td>
                            </tr>
                        <% } %>
                    </table>
                    <br />
                    <br />
                </td>
                <td valign="top" class="stipleft">
                    <table width="100%" border="0" cellpadding="2" cellspacing="0">
                        <% if(!string.IsNullOrEmpty(AdUser.ProfilePath)) {%>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Profile path:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%= HttpUtility.HtmlEncode(AdUser.ProfilePath)%></td>
                            </tr>
                        <% } %>
                        <% if(!string.IsNullOrEmpty(AdUser.LogonScript)) {%>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Logon script:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%= HttpUtility.HtmlEncode(AdUser.LogonScript)%></td>
                            </tr>
                        <% } %>
                        <% if(!string.IsNullOrEmpty(AdUser.HomeDirectory)) {%>
                            <tr>
                                <td width="95" align="right" valign="top" style="white-space: nowrap;"><strong>Home directory:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%= HttpUtility.HtmlEncode(AdUser.HomeDirectory)%></td>
                            </tr>
                        <% } %>
                        <% if(AdUser.WhenCreated != null) {%>
                            <tr>
                                <td width="95" align="right" valign="top"><strong>Created:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%= HttpUtility.HtmlEncode(AdUser.WhenCreated.Value.ToString(LS.User.Current().DateTimeFormat)) %></td>
                            </tr>
                        <% } %>
                        <% if(AdUser.WhenChanged != null) {%>
                            <tr>
                                <td width="95" align="right" valign="top"><strong>Changed:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="word-break:break-all;max-width:300px;"><%= HttpUtility.HtmlEncode(AdUser.WhenChanged.Value.ToString(LS.User.Current().DateTimeFormat)) %></td>
                            </tr>
                        <% } %>
                        <% if(AdUser.LastComputerLogons.Rows.Count > 0) {%>
                            <tr>
                                <td width="100" align="right" valign="top" style="white-space: nowrap;"><strong>Last computer:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: wrap;max-width:300px">
                                    <img src="<%= LS.General.PathPrefix() %>images/Windows16.png" alt="" width="16" height="16" align="absbottom" style="margin-right: 3px;"/>
                                    <a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%= HttpUtility.HtmlEncode(AdUser.LastComputerLogons.Rows[0]["AssetID"]) %>" class="popup" rel="<%= HttpUtility.HtmlEncode(AdUser.LastComputerLogons.Rows[0]["AssetID"]) %>">
                                        <%= HttpUtility.HtmlEncode(LS.General.GetAssetID(AdUser.LastComputerLogons.Rows[0]["AssetUnique"].ToString())) %>
                                    </a>
                                </td>
                            </tr>
                        <% } %>
                    </table>
                </td>
            </tr>
        </table>
    <% } else {%><% if(AdUser != null && AdUser.LastChanged != null) {%>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px; margin-top: -1px;">
            <img src="<%= LS.General.PathPrefix() %>images/user.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
            Local User
            <span id="lastuserscan" class="lastuserscan">
                &nbsp;-&nbsp;
                Last scan attempt:&nbsp;<%= HttpUtility.HtmlEncode(AdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat)) %>
            </span>
        </div>    
        <% } %>
        <table class="wrapa" border="0" cellspacing="0" cellpadding="2">
            <tr>
                <td valign="top">
                    <table width="100%" border="0" cellpadding="2" cellspacing="0" >
                        <% if(!string.IsNullOrEmpty(LocalUser.Name)) {%>
                            <tr>
                                <td align="right" valign="top"><strong>Name:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(LocalUser.Name) %></td>
                            </tr>
                        <% } %>
                        <% if(!string.IsNullOrEmpty(LocalUser.Fullname)) {%>
                            <tr>
                                <td align="right" valign="top" style="white-space: nowrap;"><strong>Full name:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(LocalUser.Fullname)%></td>
                            </tr>
                        <% } %>
                        <% if(LocalUser.Disabled != null) {%>
                            <tr>
                                <td align="right" valign="top"><strong>Enabled:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%=  HttpUtility.HtmlEncode(LocalUser.Disabled.Value ? "no" : "yes")%></td>
                            </tr>
                        <% } %>
                        <% if(LocalUser.Lockout != null) {%>
                            <tr>
                                <td align="right" valign="top"><strong>Lockout:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%=  HttpUtility.HtmlEncode(LocalUser.Lockout.Value ? "yes" : "no") %></td>
                            </tr>
                        <% } %>
                        <% if(LocalUser.PasswordChangeable != null) {%>
                            <tr>
                                <td align="right" valign="top" style="white-space: nowrap;"><strong>Password changeable:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%=  HttpUtility.HtmlEncode(LocalUser.PasswordChangeable.Value ? "yes" : "no") %></td>
                            </tr>
                        <% } %>
                        <% if(LocalUser.PasswordExpires != null) {%>
                            <tr>
                                <td align="right" valign="top" style="white-space: nowrap;"><strong>Password expires:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%=  HttpUtility.HtmlEncode(LocalUser.PasswordExpires.Value ? "yes" : "no") %></td>
                            </tr>
                        <% } %>
                        <% if(LocalUser.PasswordRequired != null) {%>
                            <tr>
                                <td align="right" valign="top" style="white-space: nowrap;"><strong>Password required:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%=  HttpUtility.HtmlEncode(LocalUser.PasswordRequired.Value ? "yes" : "no") %></td>
                            </tr>
                        <% } %>
                        <% if(!string.IsNullOrEmpty(LocalUser.Sid)) {%>
                            <tr>
                                <td align="right" valign="top"><strong>SID:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%=  HttpUtility.HtmlEncode(LocalUser.Sid)%></td>
                            </tr>
                        <% } %>
                        <% if(!string.IsNullOrEmpty(LocalUser.Status)) {%>
                            <tr>
                                <td align="right" valign="top"><strong>Status:</strong>&nbsp;</td>
                                <td align="left" class="stippel"><%=  HttpUtility.HtmlEncode(LocalUser.Status)%></td>
                            </tr>
                        <% } %>
                        <tr>
                            <td align="right" valign="top" style="white-space: nowrap;"><strong>Build-In Admin:</strong>&nbsp;</td>
                            <td align="left" class="stippel"><%= HttpUtility.HtmlEncode(LocalUser.BuildInAdmin ? "yes" : "no") %></td>
                        </tr>
                        <% if(LocalUser.LastComputerLogons.Rows.Count > 0) {%>
                            <tr>
                                <td width="100" align="right" valign="top"><strong>Last computer:</strong>&nbsp;</td>
                                <td align="left" class="stippel" style="white-space: wrap;max-width:300px">
                                    <img src="<%= LS.General.PathPrefix() %>images/Windows16.png" alt="" width="16" height="16" align="absbottom" />
                                    <a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%= HttpUtility.HtmlEncode(LocalUser.LastComputerLogons.Rows[0]["AssetID"]) %>" class="popup" rel="<%= HttpUtility.HtmlEncode(LocalUser.LastComputerLogons.Rows[0]["AssetID"]) %>">
                                        &nbsp;<%= HttpUtility.HtmlEncode(LS.General.GetAssetID(LocalUser.LastComputerLogons.Rows[0]["AssetUnique"].ToString())) %>
                                    </a>
                                </td>
                            </tr>
                        <% } else {
                            string asset = LocalUser.AssetId == null ? "" : AssetController.GetAssetLink((int) LocalUser.AssetId);
                            if(!string.IsNullOrEmpty(asset)) {%>
                                <tr>
                                    <td align="right" valign="top"><strong>Asset:</strong>&nbsp;</td>
                                    <td align="left" class="stippel">
                                        <%= asset %>
                                    </td>
                                </tr>
                            <% } %>
                        <% } %>
                    </table>
                </td>
            </tr>
        </table>
    <% } %>
    <% if(Editing || HasCustomImage || AdUser == null || string.IsNullOrEmpty(AdUser.Picture)) {%>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;"><img src="<%= LS.General.PathPrefix() %>images/picture.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Website Image</div>
        <table border="0" cellpadding="2" cellspacing="0" style="margin-top: 5px; margin-left: 5px; margin-bottom: 10px;">
            <tr>
                <td align="top">
                    <img class="customdefaultimg avatar" <% if(!HasCustomImage && AdUser != null && !string.IsNullOrEmpty(AdUser.Picture)) {%>style="display: none;"<% } %> id="userPicture" src="Thumbnail.aspx?user=<%= HttpUtility.UrlEncode(Username)%>&amp;domain=<%=HttpUtility.UrlEncode(Userdomain)%>&amp;size=100<%= LS.WS.HelpdeskActions.GetUserImageVersion("", Userdomain, Username) %>" alt=""  hspace="6" width="100" height="100" /><br class="clear"/>
                    <% if(Editing) {%>
                        <a style="margin-left: 10px; margin-top: 5px;" id="imgUpload" href="<%= LS.General.PathPrefix() %>UserActions.aspx?action=imgupload&username=<%= HttpUtility.UrlEncode(Username)%>&userdomain=<%=HttpUtility.UrlEncode(Userdomain)%>" class="btn" style="margin-top: 5px;">Upload image</a>
                        <div id="frfileupload" style="display: none;">
                            <iframe marginheight="0" marginwidth="0" frameborder="0"></iframe>
                        </div>
                        <% } %> 
                </td>
                <td align="top">
                    <% if(Editing) {%>
                        <table class="customdefaultimg" style="<% if(!HasCustomImage && AdUser != null && !string.IsNullOrEmpty(AdUser.Picture)) {%>display: none;<% } %>">
                            <% string path = LS.Utility.Hashing.UserPictureHash.GetRelativePath(Userdomain, Username);  %>
                            <tr id="imgInfo" <% if(!File.Exists(Server.MapPath(path))) {%>style="display: none;"<% } %>>
                                <td align="top">
                                    <a id="imgDel" href="#"><img alt="delete" src="<%= LS.General.PathPrefix() %>images/delete16.png"/></a>&nbsp;
                                </td>
                                <td align="top">
                                    <div style="width: 120px;">Image from Miletra folder</div>
                                </td>
                            </tr>
                        </table> 
                    <% } %>        
                </td>
            </tr>
        </table>
    <% } %>
    <% if(LogonComputers.Rows.Count > 0) {%>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;">
            <img src="<%= LS.General.PathPrefix() %>images/os.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;
            Windows computers logged onto <span style="font-weight: normal;">- <%= LogonComputers.Rows.Count %> items found (only last 50 displayed)</span>
        </div>
        <div>
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr>
                    <td valign="middle" class="tblcell">&nbsp;</td>
                    <td valign="middle" class="tblcell">Computer</td>
                    <td valign="middle" class="tblcell">OS</td>
                    <td valign="middle" class="tblcell">SP</td>
                    <td valign="middle" class="tblcell">Domain</td>
                    <td valign="middle" class="tblcell">Logon</td>
                    <td valign="middle" class="tblcell">Description</td>
                    <td width="100%" align="right" valign="middle" class="tblcell">&nbsp;</td>
                </tr>
                <% int f = 1; foreach (DataRow row in LogonComputers.DefaultView.Table.Rows) {%>
                    <tr <% if((f % 2) == 0) {%>class="ne" <% } %>>
                        <td width="10" class="lef" ><img src="<%= LS.General.PathPrefix() %>images/winsm.gif" alt="" width="10" height="10" /></td>
                        <td class="lef" style="white-space: nowrap;"><a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%= HttpUtility.HtmlEncode(row["AssetID"]) %>" class="popup" rel="<%= HttpUtility.HtmlEncode(row["AssetID"]) %>"> <%= HttpUtility.HtmlEncode(LS.General.GetAssetID(row["AssetUnique"].ToString()))%></a></td>
                        <td class="lef" style="white-space: nowrap;"><% try{ if(row["OS"].ToString() != "notscanned.png") { %><%= HttpUtility.HtmlEncode(row["OS"])%><% } } catch{}%></td>
                        <td class="lef"  style="white-space: nowrap;"><%= HttpUtility.HtmlEncode(row["SP"]) %></td>
                        <td class="lef" style="white-space: nowrap;"><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50getdomain&amp;title=Computers in domain <%= HttpUtility.UrlEncode(row["Domain"].ToString()) %>&amp;@domain=<%= HttpUtility.UrlEncode(row["Domain"].ToString()) %>"> <%= HttpUtility.HtmlEncode(row["Domain"]) %></a></td>
                        <td class="lef" style="white-space: nowrap;"><%= ((DateTime)row["lastlogon"]).ToString(LS.User.Current().DateTimeFormat)%></td>
                        <td class="lef"  style="white-space: nowrap;"><%= HttpUtility.HtmlEncode(row["Description"])%></td>
                        <td class="lef">&nbsp;</td>
                    </tr>
                    <% f++; } %>
            </table>
            <br />
        </div>
    <% } %>
    <% if(LogonMacOs.Rows.Count > 0) {%>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;">
            <img src="<%= LS.General.PathPrefix() %>images/applemac16.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="dark-invert"/>&nbsp;
            Mac OS logged onto <span style="font-weight: normal;">- <%= LogonMacOs.Rows.Count %> items found (only last 50 displayed)</span>
        </div>
        <div>
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr>
                    <td valign="middle" class="tblcell">&nbsp;</td>
                    <td valign="middle" class="tblcell">Computer</td>
                    <td valign="middle" class="tblcell">Logon</td>
                    <td valign="middle" class="tblcell">Description</td>
                    <td width="100%" align="right" valign="middle" class="tblcell">&nbsp;</td>
                </tr>
                <% int f = 1; foreach (DataRow row in LogonMacOs.Rows) {%>
                    <tr <% if((f % 2) == 0) {%>class="ne" <% } %>>
                        <td width="10" class="lef" ><img src="<%= LS.General.PathPrefix() %>images/MAC16.png" alt="" width="10" height="10" /></td>
                        <td class="lef" style="white-space: nowrap;"><a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%= HttpUtility.HtmlEncode(row["AssetId"]) %>" class="popup" rel="<%= HttpUtility.HtmlEncode(row["AssetId"]) %>"><%= HttpUtility.HtmlEncode(row["AssetName"].ToString())%></a></td>
                        <td class="lef" style="white-space: nowrap;"><%=((DateTime)row["LastLogin"]).ToString(LS.User.Current().DateTimeFormat) %></td>
                        <td class="lef"  style="white-space: nowrap;"><%= HttpUtility.HtmlEncode(row["Description"]) %></td>
                        <td class="lef">&nbsp;</td>
                    </tr>
                    <% f++; } %>
            </table>
            <br />
        </div>
    <% } %>
    <% if(AdUser != null && !string.IsNullOrEmpty(AdUser.Email)) {
        Server.Execute(LS.General.PathPrefix() + "User/Tabs/SubPages/LastChromeOs.aspx?email=" +  HttpUtility.UrlEncode(AdUser.Email));
    } %>
    
    <% if(AdUser != null && AdUser.AdGroups.Count > 0) {%>
        <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;"><img src="<%= LS.General.PathPrefix() %>images/group.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Active Directory Groups</div>
        <div>
            <table width="100%" cellspacing="0" cellpadding="2" border="0" >
                <tr>
                    <td valign="middle" class="tblcell">&nbsp;</td>
                    <td valign="middle" class="tblcell">Name</td>
                    <td valign="middle" class="tblcell">Type</td>
                    <td valign="middle" class="tblcell">Description</td>
                    <td width="100%" align="right" valign="middle" class="tblcell">&nbsp;</td>
                </tr>
                <% int f = 0; foreach (AdGroup group in AdUser.AdGroups) {%>
                    <tr <% if((++f % 2) != 0) {%>class="ne"<% } %> >
                        <td class="lef" style="white-space: nowrap;"><img src="<%= LS.General.PathPrefix() %>images/adgroup.png" alt="" width="10" height="10" /></td>
                        <td class="lef" style="white-space: nowrap;">
                            <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50usersbyadgroup&title=Active%20Directory%20group:%20<%= HttpUtility.UrlEncode(group.Name) %>&@id=<%= HttpUtility.HtmlEncode((object)group.AdObjectId) %>" title="<%= HttpUtility.HtmlEncode(group.Description) %>"><%= HttpUtility.HtmlEncode(group.Name) %></a>
                        </td>
                        <td class="lef" style="white-space: nowrap;"><%= HttpUtility.HtmlEncode(group.Type) %></td>
                        <td class="lef" style="white-space: nowrap;"><%= HttpUtility.HtmlEncode(group.Description) %></td>
                        <td class="lef" width="100%"> </td>
                    </tr>
                <% } %>
            </table>
        </div>
        <br class="clear"/>
    <% } %>
    <% if(LocalUser != null || (AdUser != null && AdUser.AdUserId > 0)) {
        Server.Execute(LS.General.PathPrefix() + "User/Tabs/SubPages/Relations.aspx?Username=" + HttpUtility.UrlEncode(Request["username"]) + "&Userdomain=" + HttpUtility.UrlEncode(Request["userdomain"]) + "&Email=" + HttpUtility.UrlEncode(Request["email"]) + "&Upn=" + HttpUtility.UrlEncode(Request["upn"]) + (Request["edit"] == "1" ? "&edit=1" : ""));
    } %>
</div>
