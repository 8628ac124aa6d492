<%@ Page Language="C#" AutoEventWireup="true" Inherits="Knowledgebase_KnowledgebasePageActions" EnableSessionState="true" EnableViewState="false" %>
