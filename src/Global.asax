<%@ Application Language="C#" CodeBehind="Global.asax.cs" Inherits="MaskAsk.Global" %>
