<%@ Page Language="C#" Inherits="Scanning_AssetRadar_AssetRadarActions" %>
