<%@ Page Language="C#" Inherits="CheckIdleTimeLogoutNeeded" EnableViewState="false" %>
