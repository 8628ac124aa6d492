<%@ Page Language="C#" Inherits="Asset_ChromeOs_ChromeOsSummary" EnableViewState="false" %>
<%-- The first commit keeps only this page's code (182 ChromeOsSummary.aspx.cs and .2): its render half writes the sections itself. --%>
