<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="productionprint.aspx.cs" Inherits="ALSAREL.Site.WMS.productionprint" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>生产入库打印</title></head>
<body onload="if (window.opener) { document.getElementById('list').innerHTML = window.opener.document.getElementById('gpnl1').innerHTML; window.print(); }">
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <h2>生产入库单</h2>
        <div id="list"></div>
    </form>
</body>
</html>
