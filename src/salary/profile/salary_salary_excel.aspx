<%@ Page Title="Excel 文件" Language="C#" MasterPageFile="salary.master" AutoEventWireup="true" Inherits="profile.profile.salary_salary_excel" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <p>
        工资表模板 (<a href="../template/Salary_Template.xlsx">Salary_Template.xlsx</a>)
        <asp:FileUpload ID="f" runat="server" />
        <asp:Button ID="btn_upload" runat="server" Text="上传" OnClick="btn_upload_Click" />
    </p>
    <p>
        员工列表 (员工列表.xlsx: 员工号, 密码, 姓名, 部门, 管理员)
        <asp:FileUpload ID="f2" runat="server" />
        <asp:Button ID="btn_upload2" runat="server" Text="上传" OnClick="btn_upload2_Click" />
    </p>
</asp:Content>
