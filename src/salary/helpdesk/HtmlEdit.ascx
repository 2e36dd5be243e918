<%@ Control Language="C#" AutoEventWireup="true" Inherits="helpdesk.helpdesk.HtmlEdit" %>
<asp:TextBox ID="content" runat="server" TextMode="MultiLine" Width="800px" Height="400px"></asp:TextBox>
