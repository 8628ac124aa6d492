<%@ Page Language="C#" Theme="Default" MasterPageFile="~/MasterPages/Main.master" AutoEventWireup="true" CodeFile="Reports_DatabaseDocumentation.aspx.cs" Inherits="Reports_DatabaseDocumentation" EnableSessionState="True" %>

<asp:Content ID="content1" ContentPlaceHolderID="cphMain" Runat="server">
    <strong>Miletra requires some filegroup space for contents. Please make sure to never decrease below minimum mentioned below.<br /><br /></strong>
    
    <b>Minimal</b> recommended space: <br />
    PRIMARY FILEGROUP: <br />
    - App_system: ~ 2200 MB<br />
    <br />
    LSDATA FILEGROUP:<br />
    - ComputerField_DT: ~ 1200 MB<br />
    - Chartdata: ~ 600 MB<br />
    - Detail_History: ~ 4000 MB<br />
    - Keyvalue: ~ 1400 MB<br />
    - Software_Computer: ~ 500 MB<br />
    <br />
    LSINDEXES FILEGROUP:<br />
    - Software_Computer: ~ 600 MB<br />
    - Detail_History_PK: ~ 4000 MB<br />

</asp:Content>
