<%@ Page Language="C#" AutoEventWireup="true" CodeFile="GetIcons.aspx.cs" Inherits="Configuration_GetIcons" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
