<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CustomerEdit.aspx.cs" Inherits="ALSAREL.Site.MKM.CustomerManage.CustomerEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>客户</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidCustomerID" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:FormPanel ID="fpnlCustomer" runat="server" Title="客户信息">
            <ext:TextField ID="tfdCustomerChineseName" runat="server" FieldLabel="客户名称" AllowBlank="false" IsRemoteValidation="true" OnRemoteValidation="CheckField" />
            <ext:TextField ID="tfdChineseAlias" runat="server" FieldLabel="简称" />
            <ext:TextField ID="tfdCountry" runat="server" FieldLabel="国家" />
            <ext:TextField ID="tfdTrade" runat="server" FieldLabel="行业" />
            <ext:TextField ID="tfdArea" runat="server" FieldLabel="地区" />
            <ext:TextField ID="tfdContactor" runat="server" FieldLabel="联系人" />
            <ext:TextField ID="tfdTelephone" runat="server" FieldLabel="电话" />
            <ext:TextField ID="tfdAddress" runat="server" FieldLabel="地址" />
            <ext:TextField ID="tfdZipcode" runat="server" FieldLabel="邮编" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.SaveCustomer()" />
        </ext:FormPanel>
    </form>
    <script>
        // 远程验证：编码已存在时提示
        document.forms[0].elements['tfdCustomerChineseName'].addEventListener('change', function () {
            Ext.net.post({ __DirectEvent: 'tfdCustomerChineseName.RemoteValidation' }).then(function () { });
        });
    </script>
</body>
</html>
