<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebRegist.aspx.cs" Inherits="ALSAREL.Site.Frame.WebRegist" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>服务器注册</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:FormPanel ID="FormPanel1" runat="server" Title="服务器注册">
            <ext:TextField ID="tfdMachineCode" runat="server" FieldLabel="机器码" ReadOnly="true" />
            <ext:TextArea ID="tfdRegistCode" runat="server" FieldLabel="注册码" />
            <ext:Button ID="btnRegist" runat="server" Text="注册" OnDirectClick="btnRegist_Click" />
        </ext:FormPanel>
    </form>
</body>
</html>
