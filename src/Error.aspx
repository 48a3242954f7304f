<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Error.aspx.cs" Inherits="ALSAREL.Site.Error" %>
<!DOCTYPE html>
<html>
<head><title>错误</title></head>
<body>
    <form id="form1" runat="server">
        <h3>系统错误</h3>
        <p>页面处理时发生错误，错误已记入系统日志。</p>
        <a runat="server" href="~/Frame/DefaultSwitch.aspx">返回首页</a>
    </form>
</body>
</html>
