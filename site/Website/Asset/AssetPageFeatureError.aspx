<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_AssetPageFeatureError" EnableViewState="false" %><%
    if (ErrorType.HasValue)
    {
        Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)ErrorType.Value).ToString());
    }
%>
