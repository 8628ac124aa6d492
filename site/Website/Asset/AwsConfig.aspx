<%@ Page Language="C#" Inherits="Asset_AwsConfig" EnableViewState="false" %>
<%-- The first commit keeps only this page's code (199 AwsConfig.aspx.cs), which checks the user's access and loads nothing to show. --%>
