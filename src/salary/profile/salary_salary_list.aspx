<%@ Page Title="工资表" Language="C#" MasterPageFile="salary.master" AutoEventWireup="true" Inherits="profile.profile.salary_salary_list" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:DropDownList ID="ddl_year" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_year_SelectedIndexChanged"></asp:DropDownList> 年
    <h3><asp:Label ID="lbl_title" runat="server"></asp:Label></h3>
    <asp:Label ID="lbl_table" runat="server"></asp:Label>
</asp:Content>
