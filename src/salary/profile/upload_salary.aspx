<%@ Page Title="上传工资" Language="C#" MasterPageFile="simple.Master" AutoEventWireup="true" Inherits="profile.profile.upload_salary" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3><asp:Label ID="lbl_title" runat="server"></asp:Label></h3>
    <asp:FileUpload ID="f" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
</asp:Content>
