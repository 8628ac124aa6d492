<%@ Page Language="C#" ClassName="software_licenses_licensecalcsql_aspx_marker" Inherits="System.Web.UI.Page" %>
<%-- Marker: web.config's handler serves this page (ASP.software_licenses_licensecalcsql_aspx). It sits beside markup the host compiles with its
     folder, so it is a page that compiles rather than the plain marker text. --%>
