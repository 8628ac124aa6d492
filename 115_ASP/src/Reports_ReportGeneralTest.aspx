<%@ Page Language="C#" Theme="Default" MasterPageFile="~/MasterPages/Main.master" AutoEventWireup="true" CodeFile="Reports_report.aspx.cs" Inherits="reportGeneralTest" EnableSessionState="ReadOnly" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Classes" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Xml.Linq" %>

<asp:Content ID="mainContent" ContentPlaceHolderID="cphMain" Runat="server">

</asp:Content>
