<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AlertStatusSet.aspx.cs" Inherits="ALSAREL.Site.WIS.AlertStatusSet" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>异常处理</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <p>异常类型：<span id="type" runat="server"></span>　发起人：<span id="person" runat="server"></span>　发起时间：<span id="time" runat="server"></span></p>
        <p>通知内容：<span id="msg" runat="server"></span></p>
        <ext:FormPanel ID="FormPanel1" runat="server">
            <label><input type="radio" id="radio1" name="state" value="1" runat="server" checked="true" />正在解决中</label>
            <label><input type="radio" id="radio2" name="state" value="2" runat="server" />已解决</label>
            <label><input type="radio" id="radio3" name="state" value="3" runat="server" />未解决，报后续处理人</label>
            <ext:Button ID="Button1" runat="server" Text="保存" OnDirectClick="BtnSave_Click" />
            <ext:Button ID="Button2" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close()" />
        </ext:FormPanel>
    </form>
</body>
</html>
