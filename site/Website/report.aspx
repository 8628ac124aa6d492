<%@ Page Language="C#" Inherits="report" %>
