<%@ Application Language="C#" Inherits="salary.Global" %>
