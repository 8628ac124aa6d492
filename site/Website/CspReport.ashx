<%@ WebHandler Language="C#" Class="CspReport" %>
