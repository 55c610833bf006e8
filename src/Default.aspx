<%@ Page Title="Home" Language="C#" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p><a href="login.aspx">Register or log in</a></p>
    <p><a href="questions.aspx">Your questions</a></p>
</asp:Content>
