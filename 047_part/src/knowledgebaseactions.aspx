<%@ Page Language="C#" MasterPageFile="KnowledgebaseOptions.master" AutoEventWireup="true" CodeFile="KnowledgebaseActions.aspx.cs" Inherits="Knowledgebase_Knowledgebase_KnowledgebaseActions" %>
