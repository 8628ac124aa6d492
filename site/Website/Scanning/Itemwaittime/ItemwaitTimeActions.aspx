<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_Itemwaittime_ItemwaitTimeActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
