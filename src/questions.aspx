<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="questions.aspx.cs" Inherits="MaskAsk.questions" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>MaskAsk - questions</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Your link to share: <a href="writeQuestion.aspx?id=<%= Session["userId"] %>">writeQuestion.aspx?id=<%= Session["userId"] %></a></p>
        <asp:Label ID="label_no_questions" runat="server" Visible="false" Text="No questions yet" />
    </form>
    <h2>Questions</h2>
    <ul><%= getQuestions() %></ul>
    <h2>Answered</h2>
    <ul><%= getAnsweredQuestions() %></ul>
    <%= getBottom() %>
</body>
</html>
