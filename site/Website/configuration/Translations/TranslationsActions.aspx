<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_Translations_TranslationsActions" EnableViewState="false" EnableEventValidation="false" %>
