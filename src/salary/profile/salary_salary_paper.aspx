<%@ Page Title="工资单模板" Language="C#" MasterPageFile="salary.master" AutoEventWireup="true" ValidateRequest="false" Inherits="profile.profile.salary_salary_paper" %>
<%@ Register Src="../helpdesk/HtmlEdit.ascx" TagName="HtmlEdit" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <uc1:HtmlEdit ID="HtmlEdit1" runat="server" />
    <p>
        <asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
        <asp:LinkButton ID="btn_read_default" runat="server" OnClick="btn_read_default_Click">读取默认模板</asp:LinkButton>
    </p>
    <asp:Label ID="lbl_tip" runat="server"></asp:Label>
</asp:Content>
