<%@ Page Language="C#" AutoEventWireup="true" Inherits="salary._default" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>员工工资</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
