<%@ Page Language="C#" EnableViewState="false" EnableEventValidation="false" Inherits="customdata_banner" AutoEventWireup="true" ResponseEncoding="utf-8" %>

<!DOCTYPE html>

<html>
    <head runat="server">
        <title></title>
    </head>
    <body>
        <form id="form1" runat="server">
        <div>
            test
        </div>
        </form>
    </body>
</html>
