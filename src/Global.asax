<%@ Application Inherits="Mini_Dic.MvcApplication" %>
