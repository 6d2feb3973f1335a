<%@ Application Inherits="Mini_Dic.MvcApplication" Language="C#" %>
