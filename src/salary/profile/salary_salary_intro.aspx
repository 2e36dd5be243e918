<%@ Page Title="我的工资" Language="C#" MasterPageFile="salary.master" AutoEventWireup="true" Inherits="profile.profile.salary_salary_intro" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:Panel ID="pnl_login" runat="server">
        <p>
            员工号 <asp:TextBox ID="txt_username" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_username" ErrorMessage="请输入员工号"></asp:RequiredFieldValidator>
        </p>
        <p>
            密码 <asp:TextBox ID="txt_pwd" runat="server" TextMode="Password"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_pwd" ErrorMessage="请输入密码"></asp:RequiredFieldValidator>
        </p>
        <asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" />
    </asp:Panel>
    <asp:Panel ID="pnl_salary" runat="server">
        <asp:DropDownList ID="ddl_year" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_year_SelectedIndexChanged"></asp:DropDownList> 年
        <asp:DropDownList ID="ddl_month" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_month_SelectedIndexChanged"></asp:DropDownList> 月
        <h3><asp:Label ID="lbl_title" runat="server"></asp:Label></h3>
        <asp:Label ID="lbl_result" runat="server"></asp:Label>
    </asp:Panel>
</asp:Content>
