<%@ Application Language="C#" ClassName="global_asax_file" Inherits="ASP.global_asax" %>
