<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MarketOrderQuery.aspx.cs" Inherits="ALSAREL.Site.CS.MarketOrderQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>销售订单查询</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnAppendFunctionID" runat="server" Text="MKM_ORDER_DETAIL" />
        <ext:TextField ID="tfdCustomerName" runat="server" FieldLabel="客户" />
        <ext:TextField ID="tfdProductName" runat="server" FieldLabel="产品名称" />
        <ext:TextField ID="tfdMidiaName" runat="server" FieldLabel="介质" Name="MKM_MEDIUM" />
        <ext:Button ID="btnSearch" runat="server" Text="查询" Handler="App.direct.GetResultByFilter();" />
        <ext:Button ID="btnExcel" runat="server" Text="导出" OnDirectClick="ToExcel" />
        <ext:GridPanel ID="gplResult" runat="server" Title="查询结果">
            <ext:Store ID="StoreAll" runat="server" />
        </ext:GridPanel>
    </form>
    <script>
        function onGroupCommand(el, command, record) {
            if (command == 'SelectGroup') window.open('MarketOrderDocs.aspx?OrderID=' + encodeURIComponent(record.data['订单号']), '_blank', 'width=800,height=500');
        }
    </script>
</body>
</html>
