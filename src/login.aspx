<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="MaskAsk.register" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>MaskAsk - register or log in</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Register</h2>
        <p>First name: <asp:TextBox ID="register_fname" runat="server" /></p>
        <p>Last name: <asp:TextBox ID="register_lname" runat="server" /></p>
        <p>Username: <asp:TextBox ID="register_username" runat="server" /></p>
        <p>Password: <asp:TextBox ID="register_password" runat="server" TextMode="Password" /></p>
        <p>Confirm password: <asp:TextBox ID="register_confirm" runat="server" TextMode="Password" /></p>
        <asp:Button ID="Button1" runat="server" Text="Register" OnClick="Button1_Click" />
        <h2>Log in</h2>
        <p>Username: <asp:TextBox ID="login_username" runat="server" /></p>
        <p>Password: <asp:TextBox ID="login_password" runat="server" TextMode="Password" /></p>
        <asp:Button ID="Button2" runat="server" Text="Log in" OnClick="Button2_Click" />
        <p><asp:Label ID="label_valid" runat="server" /></p>
    </form>
</body>
</html>
