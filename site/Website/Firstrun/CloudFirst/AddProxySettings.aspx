<%@ Page EnableViewState="false" Language="C#" Debug="true" AutoEventWireup="true" Inherits="Firstrun_CloudFirst_AddProxySettings" %><% if (!IsPostBack)
    { %><form if="addProxySettingsFrm" runat="server">
        <table cellpadding="1" cellspacing="1">
            <tbody>
                <tr>
                    <td><input type="checkbox" id="enableProxy" name="enableProxy" <% if (Settings.EnableProxy) { %>checked="checked"<% } %>/></td>
                    <td><label for="enableProxy">Enable Proxy Server</label></td>
                </tr>
            </tbody>
        </table>
        <table style="margin-left: 5px;" class="normalProxySettings">
            <tbody>
                <tr>
                    <td><label for="proxyName" <% if (!Settings.EnableProxy) { %>class="disabled"<% } %>>Proxy server: </label></td>
                    <td><input type="text" id="proxyName" name="proxyName" class="required stylish" maxLength="100" value="<%=Server.HtmlEncode(Settings.ProxyName)%>" <% if (!Settings.EnableProxy) { %>disabled="disabled"<% } %>></td>
                </tr>
                <tr>
                    <td><label for="proxyPort" <% if (!Settings.EnableProxy) { %>class="disabled"<% } %>>Proxy port: </label></td>
                    <td><input type="text" class="digits required stylish max65535" id="proxyPort" name="proxyPort" width="55" <% if (!Settings.EnableProxy) { %>disabled="disabled"<% } %> value="<%: Settings.ProxyPort %>"/></td>
                </tr>
                <tr>
                    <td><label for="proxyTimeout" <% if (!Settings.EnableProxy) { %>class="disabled"<% } %>>Timeout in seconds: </label></td>
                    <td><input type="text" class="digits required stylish max1000 min100" id="proxyTimeout" name="proxyTimeout" width="55" <% if (!Settings.EnableProxy) { %>disabled="disabled"<% } %> value="<%: Settings.ProxyTimeout %>"/></td>
                </tr>
            </tbody>
        </table>
        <br />
        <table class="normalProxySettings">
            <tbody>
                <tr>
                    <td><input type="checkbox" id="enableProxyAuth" name="enableProxyAuth" <% if (Settings.EnableProxyAuth) { %>checked="checked"<% } %><%if (!Settings.EnableProxy) { %>disabled="disabled"<% } %>/></td>
                    <td><label for="enableProxyAuth" <% if (!Settings.EnableProxy) { %>class="disabled"<% } %>>Enable Proxy Authorization</label></td>
                </tr>
            </tbody>
        </table>
        <table style="margin-left: 5px;" id="proxyAuthSettings">
            <tbody>
                <tr>
                    <td><label for="proxyLogin" <% if (!Settings.EnableProxy || !Settings.EnableProxyAuth) { %>class="disabled"<% } %>>Username: </label></td>
                    <td><input type="text" class="required stylish" id="proxyLogin" name="proxyLogin" maxLength="255" autocomplete="off" <% if (!Settings.EnableProxy || !Settings.EnableProxyAuth) { %>disabled="disabled"<% } %> value="<%=Server.HtmlEncode(Settings.ProxyLogin)%>"/></td>
                </tr>            
                <tr>
                    <td><label for="proxyPassword" <% if (!Settings.EnableProxy || !Settings.EnableProxyAuth) { %>class="disabled"<% } %>>Password: </label></td>
                    <td><input type="password" class="required stylish" id="proxyPassword" name="proxyPassword" maxLength="500" autocomplete="off" <% if (!Settings.EnableProxy || !Settings.EnableProxyAuth) { %>disabled="disabled"<% } %> value="<%=Server.HtmlEncode(string.IsNullOrEmpty(Settings.ProxyPassword) ? "" : "*****")%>"/></td>
                </tr>
                <tr>
                    <td><label for="proxyDomain" <% if (!Settings.EnableProxy || !Settings.EnableProxyAuth) { %>class="disabled"<% } %>>Domain: </label></td>
                    <td><input type="text" class="stylish" id="proxyDomain" name="proxyDomain" maxLength="255" autocomplete="off" <% if (!Settings.EnableProxy || !Settings.EnableProxyAuth) { %>disabled="disabled"<% } %> value="<%=Server.HtmlEncode(Settings.ProxyDomain)%>"/></td>
                </tr>
            </tbody>
        </table>
    </form>
<% } %>
