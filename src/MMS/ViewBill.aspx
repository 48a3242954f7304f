<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ViewBill.aspx.cs" Inherits="ALSAREL.Site.MMS.ViewBill" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>订单物料清单</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:GridPanel ID="gpnl" runat="server" Title="订单物料清单（入库物料，数量为订单总需求）">
            <ext:Button ID="btnExport" runat="server" Text="导出Excel" Handler="exportBill();return;" OnDirectClick="Export" />
            <ext:Store ID="Store" runat="server" OnReadData="InitStore">
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="UNIT" />
                <ext:ModelField runat="server" Name="Amount" />
                <ext:ModelField runat="server" Name="PARENT_MATERIAL_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
            <ext:Column runat="server" DataIndex="Amount" Text="数量" />
            <ext:Column runat="server" DataIndex="PARENT_MATERIAL_ID" Text="上级物料" />
            <ext:GridView ID="GridView" runat="server" />
        </ext:GridPanel>
    </form>
    <script>
        function exportBill() {
            var f = document.forms[0], e = document.createElement('input');
            f.elements['hidJson'].value = JSON.stringify([].map.call(document.querySelectorAll('#gpnl tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); }));
            e.type = 'hidden'; e.name = '__DirectEvent'; e.value = 'btnExport.Click'; f.appendChild(e); f.submit(); f.removeChild(e);
        }
    </script>
</body>
</html>
