<%@ Page Language="C#" Inherits="Upgrade" %>
