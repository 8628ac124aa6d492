<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_HelpdeskUsers_CurrentUsers" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
