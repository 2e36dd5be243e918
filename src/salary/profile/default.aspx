<%@ Page Language="C#" AutoEventWireup="true" Inherits="salary.profile._default" %>
