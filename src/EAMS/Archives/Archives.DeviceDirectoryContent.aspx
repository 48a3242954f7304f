<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Archives.DeviceDirectoryContent.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.DeviceDirectoryContent" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备备件</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnSubPage" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <input type="hidden" id="selectedParts" name="gpnlSparePart_selected" />
        <ext:TextField ID="tfdFilter" runat="server" FieldLabel="查找设备" onkeyup="filterTree(this.value);" />
        <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备" Listeners-ItemClick-Handler="device(record.data);" />
        <ext:FormPanel ID="fpnlSparePart" runat="server">
            <ext:Button ID="btnAdd" runat="server" Text="新增" Handler="editPart('');" />
            <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="var r=selectedRecords();if(r.length==1)editPart(r[0].ATTACHMENT_ID);else alert('请选择一个备件');" />
            <ext:Button ID="btnDel" runat="server" Text="删除" Handler="del();" />
        </ext:FormPanel>
        <ext:GridPanel ID="gpnlSparePart" runat="server" Title="备件">
            <ext:Store ID="sreSparePart" runat="server" OnReadData="BindData" PageSize="20">
                <ext:Model ID="mdlSparePart" runat="server" IDProperty="ATTACHMENT_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ATTACHMENT_NO" Text="备件编号" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_NAME" Text="备件名" />
            <ext:Column runat="server" DataIndex="ATTACHMENT_TYPE" Text="备件类型" />
            <ext:Column runat="server" DataIndex="SPEC" Text="规格" />
            <ext:Column runat="server" DataIndex="INVENTORY" Text="当前库存" />
            <ext:Column runat="server" DataIndex="QUOTA" Text="配额" />
            <ext:Column runat="server" DataIndex="MIN_INVENTORY" Text="最小库存" />
            <ext:RowSelectionModel runat="server" Mode="Multi" />
            <ext:GridView ID="GridView1" runat="server" />
            <ext:PagingToolbar ID="PagingToolBar1" runat="server" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:500px;border:0;display:none"></iframe>
    </form>
    <script>
        // 点击行选中/取消选中；selectedRecords() 取选中行的数据
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('tr[data-record]'); if (tr) tr.classList.toggle('x-selected'); });
        function selectedRecords() { return [].map.call(document.querySelectorAll('tr.x-selected[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }
        // 弹出页面（框架内），子页面以 window.parent.window.App.topWindow.close() 关闭
        var App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; if (window.afterPopup) afterPopup(); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
    </script>
    <script>
        function afterPopup() { Ext.net.directEvent('sreSparePart', 'Read'); }
        function filterTree(text) { [].forEach.call(document.querySelectorAll('#tpnlDeviceClassification li'), function (li) { var r = JSON.parse(li.dataset.record); if (r.TYPE == 'DEVICE') li.style.display = r.text.indexOf(text) >= 0 ? '' : 'none'; }); }
        function device(n) { if (n.TYPE != 'DEVICE') return; document.getElementById('hdnDeviceID').value = n.id; Ext.net.directEvent('sreSparePart', 'Read'); }
        function editPart(id) { if (!document.getElementById('hdnDeviceID').value) { alert('请先选择设备'); return; } popup('../SpareParts/SparePartEdit.aspx?ID=' + encodeURIComponent(document.getElementById('hdnSubPage').value) + '&DeviceID=' + encodeURIComponent(document.getElementById('hdnDeviceID').value) + (id ? '&ObjectID=' + encodeURIComponent(id) : '')); }
        function del() {
            var ids = selectedRecords().map(function (r) { return r.ATTACHMENT_ID; });
            if (!ids.length || !confirm('确定删除选中的备件？')) return;
            document.getElementById('selectedParts').value = ids.join(','); App.direct.Delete();
        }
    </script>
</body>
</html>
