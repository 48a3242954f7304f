<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SparePartsLedger.aspx.cs" Inherits="ALSAREL.Site.EAMS.SpareParts.SparePartsLedger" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>备件台账</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnSubPage" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <input type="hidden" name="gpnlSparePart_selected" />
        <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备（点击设备筛选备件）"
            Listeners-ItemClick-Handler="setField('hdnDeviceID', record.data.TYPE == 'DEVICE' ? record.data.id : ''); Ext.net.directEvent('sreSparePart', 'Read');" />
        <ext:GridPanel ID="gpnlSparePart" runat="server" Title="备件（点击行选中）">
            <ext:Toolbar runat="server">
                <ext:Button runat="server" Text="新增" Handler="window.open('SparePartEdit.aspx')" />
                <ext:Button runat="server" Text="修改" Handler="if (chosenPart) window.open('SparePartEdit.aspx?ObjectID=' + chosenPart.ATTACHMENT_ID); else alert('请选择备件');" />
                <ext:Button runat="server" Text="删除" Handler="if (field('gpnlSparePart_selected') && confirm('确定删除所选备件？')) App.direct.Delete();" />
                <ext:Button runat="server" Text="刷新" Handler="Ext.net.directEvent('sreSparePart', 'Read')" />
            </ext:Toolbar>
            <ext:Store ID="sreSparePart" runat="server" OnReadData="BindData"><ext:Model runat="server" IDProperty="ATTACHMENT_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="编码" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="名称" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_TYPE" Text="类型" />
            <ext:Column runat="server" DataIndex="SPEC" Text="规格" />
            <ext:Column runat="server" DataIndex="INVENTORY" Text="库存" />
            <ext:Column runat="server" DataIndex="QUOTA" Text="定额" />
            <ext:Column runat="server" DataIndex="MIN_INVENTORY" Text="最低库存" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
        </ext:GridPanel>
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        var chosenPart = null;
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlSparePart tr[data-record]'); if (!tr) return;
            tr.classList.toggle('x-selected');
            setField('gpnlSparePart_selected', [].map.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { return JSON.parse(t.dataset.record).ATTACHMENT_ID; }).join(','));
            chosenPart = JSON.parse(tr.dataset.record);
        });
    </script>
</body>
</html>
