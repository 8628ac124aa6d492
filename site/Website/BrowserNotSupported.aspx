<%@ Page Language="C#" Inherits="BrowserNotSupported" %>
