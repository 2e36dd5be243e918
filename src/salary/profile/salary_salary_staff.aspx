<%@ Page Title="员工列表" Language="C#" MasterPageFile="salary.master" AutoEventWireup="true" Inherits="salary.profile.salary_salary_staff" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p>
        <asp:TextBox ID="txt_key" runat="server"></asp:TextBox>
        <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
    </p>
    <p>
        员工号 <asp:TextBox ID="txt_员工号" runat="server"></asp:TextBox>
        <asp:RequiredFieldValidator ID="rf" runat="server" ControlToValidate="txt_员工号" ErrorMessage="*" ValidationGroup="add"></asp:RequiredFieldValidator>
        密码 <asp:TextBox ID="txt_密码" runat="server"></asp:TextBox>
        姓名 <asp:TextBox ID="txt_姓名" runat="server"></asp:TextBox>
        部门 <asp:TextBox ID="txt_部门" runat="server"></asp:TextBox>
        管理员 <asp:DropDownList ID="ddl_管理员" runat="server">
            <asp:ListItem>否</asp:ListItem>
            <asp:ListItem>是</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" ValidationGroup="add" />
    </p>
    <asp:GridView ID="gv_lists" runat="server" AutoGenerateColumns="false" AllowPaging="true" CssClass="table"
        OnRowEditing="gv_lists_RowEditing" OnRowUpdating="gv_lists_RowUpdating" OnRowCancelingEdit="gv_lists_RowCancelingEdit"
        OnRowDeleting="gv_lists_RowDeleting" OnPageIndexChanging="gv_lists_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="员工号" HeaderText="员工号" ReadOnly="true" />
            <asp:BoundField DataField="密码" HeaderText="密码" />
            <asp:BoundField DataField="姓名" HeaderText="姓名" />
            <asp:BoundField DataField="部门" HeaderText="部门" />
            <asp:BoundField DataField="管理员" HeaderText="管理员" />
            <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" EditText="编辑" UpdateText="更新" CancelText="取消" DeleteText="删除" />
        </Columns>
    </asp:GridView>
</asp:Content>
