<%@ Page Language="C#" Inherits="helpdesk_RefreshCache" EnableViewState="false" %>
