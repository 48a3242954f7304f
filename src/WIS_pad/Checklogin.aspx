<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Checklogin.aspx.cs" Inherits="ALSAREL.Site.WIS_pad.Checklogin" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>平板报工</title></head>
<body>
    <form id="form1" runat="server">
        <input id="hdnUserId" runat="server" type="hidden" />
        <h3 id="label2" runat="server">当前用户：<%= username %></h3>
        <a href="Test.aspx?btnid=1">首检</a> <a href="Test.aspx?btnid=2">巡检</a> <a href="Test.aspx?btnid=3">完工检</a>
        <a href="processCheck.aspx">报工检验</a> <a href="FixList.aspx">返修</a>
    </form>

</body>
</html>
