<%@ Page Language="C#" AutoEventWireup="true" Inherits="MainMaster_MenuNotifications" EnableViewState="false" %>
