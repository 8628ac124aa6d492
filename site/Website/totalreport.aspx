<%@ Page Language="C#" Inherits="Totalreport" %>
