<%@ Page Language="C#" Inherits="export" %>
