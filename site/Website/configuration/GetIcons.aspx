<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration_GetIcons" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
