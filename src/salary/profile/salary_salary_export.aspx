<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.salary_salary_export" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>导出工资</title>
</head>
<body>
    <form id="form2" runat="server">
        <p>
            <asp:DropDownList ID="ddl_year" runat="server"></asp:DropDownList> 年
            <asp:DropDownList ID="ddl_month" runat="server"></asp:DropDownList> 月
        </p>
        <asp:Button ID="Button1" runat="server" Text="导出" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
    </form>
</body>
</html>
