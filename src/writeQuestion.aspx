<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="writeQuestion.aspx.cs" Inherits="MaskAsk.writeQuestion" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>MaskAsk - ask</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" />
        <h2>Ask a question</h2>
        <asp:TextBox ID="text_question" runat="server" TextMode="MultiLine" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="text_question" ErrorMessage="Write a question first" />
        <asp:LinkButton ID="link_send_ques" runat="server" Text="Send" OnClick="link_send_ques_Click" />
        <asp:Label ID="label_cookie" runat="server" />
    </form>
    <h2>Answers</h2>
    <ul><%= getAnswers() %></ul>
</body>
</html>
