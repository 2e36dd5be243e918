<%@ Page Title="工资汇总" Language="C#" MasterPageFile="salary.master" AutoEventWireup="true" Inherits="profile.profile.salary_pay" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:DropDownList ID="ddl_year" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_year_SelectedIndexChanged"></asp:DropDownList> 年
    <asp:DropDownList ID="ddl_dept" runat="server" AutoPostBack="true" AppendDataBoundItems="true" OnSelectedIndexChanged="ddl_dept_SelectedIndexChanged">
        <asp:ListItem Value="">全部部门</asp:ListItem>
    </asp:DropDownList>
    <table class="table">
        <tr>
            <th></th>
            <% for (int m = 1; m <= 12; m++) { %><th><%= m %>月</th><% } %>
        </tr>
        <% foreach (string t in new string[] { "基本工资", "加班费", "奖金", "其他补贴", "高温津贴", "满勤奖", "养老保险金", "医疗保险金", "失业保险金", "住房公积金", "无薪假期", "个人所得税", "其他调整", "实发薪金" }) { %>
        <tr>
            <th><%= t %></th>
            <% for (int m = 1; m <= 12; m++) { %><td><%= GetSalary(t, m) %></td><% } %>
        </tr>
        <% } %>
    </table>
</asp:Content>
