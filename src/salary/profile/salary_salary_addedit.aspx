<%@ Page Title="添加工资" Language="C#" MasterPageFile="salary.master" AutoEventWireup="true" Inherits="profile.profile.salary_salary_addedit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <table class="table">
        <tr>
            <th>员工号</th>
            <td>
                <asp:TextBox ID="staffcode" runat="server"></asp:TextBox>
                <asp:RequiredFieldValidator ID="rf_staffcode" runat="server" ControlToValidate="staffcode" ErrorMessage="*"></asp:RequiredFieldValidator>
            </td>
        </tr>
        <tr>
            <th>月份</th>
            <td>
                <asp:DropDownList ID="ddl_year" runat="server"></asp:DropDownList> 年
                <asp:DropDownList ID="ddl_month" runat="server">
                    <asp:ListItem>1</asp:ListItem>
                    <asp:ListItem>2</asp:ListItem>
                    <asp:ListItem>3</asp:ListItem>
                    <asp:ListItem>4</asp:ListItem>
                    <asp:ListItem>5</asp:ListItem>
                    <asp:ListItem>6</asp:ListItem>
                    <asp:ListItem>7</asp:ListItem>
                    <asp:ListItem>8</asp:ListItem>
                    <asp:ListItem>9</asp:ListItem>
                    <asp:ListItem>10</asp:ListItem>
                    <asp:ListItem>11</asp:ListItem>
                    <asp:ListItem>12</asp:ListItem>
                </asp:DropDownList> 月
            </td>
        </tr>
        <tr><th>基本工资</th><td><asp:TextBox ID="basic" runat="server"></asp:TextBox></td></tr>
        <tr><th>加班费</th><td><asp:TextBox ID="overtime" runat="server"></asp:TextBox></td></tr>
        <tr><th>奖金</th><td><asp:TextBox ID="bonus" runat="server"></asp:TextBox></td></tr>
        <tr><th>其他补贴</th><td><asp:TextBox ID="othersubsidy" runat="server"></asp:TextBox></td></tr>
        <tr><th>高温津贴</th><td><asp:TextBox ID="highsubsidy" runat="server"></asp:TextBox></td></tr>
        <tr><th>满勤奖</th><td><asp:TextBox ID="fullday" runat="server"></asp:TextBox></td></tr>
        <tr><th>养老保险金</th><td><asp:TextBox ID="retire" runat="server"></asp:TextBox></td></tr>
        <tr><th>医疗保险金</th><td><asp:TextBox ID="medical" runat="server"></asp:TextBox></td></tr>
        <tr><th>失业保险金</th><td><asp:TextBox ID="unemployeed" runat="server"></asp:TextBox></td></tr>
        <tr><th>住房公积金</th><td><asp:TextBox ID="housing" runat="server"></asp:TextBox></td></tr>
        <tr><th>无薪假期</th><td><asp:TextBox ID="nosalary" runat="server"></asp:TextBox></td></tr>
        <tr><th>个人所得税</th><td><asp:TextBox ID="tax" runat="server"></asp:TextBox></td></tr>
        <tr><th>其他调整</th><td><asp:TextBox ID="adjust" runat="server"></asp:TextBox></td></tr>
        <tr><th>实发薪金</th><td><asp:TextBox ID="total" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    </table>
    <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
    <asp:Button ID="btn_update" runat="server" Text="更新" OnClick="btn_update_Click" />
    <asp:Button ID="btn_del" runat="server" Text="删除" OnClick="btn_delete_Click" CausesValidation="false" />
</asp:Content>
