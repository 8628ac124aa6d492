<%@ Page Language="C#" Inherits="Reportjson" %>
