<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MoneyPaymentEdit.aspx.cs" Inherits="ALSAREL.Site.MKM.FinanceManage.MoneyPaymentEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>回款</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:FormPanel ID="fpnlCustomer" runat="server" Title="回款">
            <ext:Panel ID="Panel1" runat="server">
                <ext:TextField ID="tfdCustomerID" runat="server" FieldLabel="客户编码" />
                <ext:TextField ID="tfdChineseAlias" runat="server" FieldLabel="简称" />
                <ext:TextField ID="tfdCountry" runat="server" FieldLabel="国家" />
                <ext:TextField ID="tfdTelephone" runat="server" FieldLabel="电话" />
                <ext:TextField ID="tfdAddress" runat="server" FieldLabel="地址" />
            </ext:Panel>
            <ext:Panel ID="Panel2" runat="server">
                <ext:TextField ID="tfdCustomerChineseName" runat="server" FieldLabel="客户名称" />
                <ext:TextField ID="tfdTrade" runat="server" FieldLabel="行业" />
                <ext:TextField ID="tfdContactor" runat="server" FieldLabel="联系人" />
                <ext:TextField ID="tfdZipcode" runat="server" FieldLabel="邮编" />
            </ext:Panel>
        </ext:FormPanel>
    </form>
</body>
</html>
