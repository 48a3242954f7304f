<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SpecialMaintenanceRecord.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.SpecialMaintenanceRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>特护记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:GridPanel ID="gpnlRecord" runat="server" Title="特护记录（点击行查看）">
            <ext:Toolbar runat="server">
                <ext:Button ID="btnAdd" runat="server" Text="新增" Handler="popup('SpecialMaintenanceAddRecord.aspx')" />
                <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="if (record) popup('SpecialMaintenanceEditRecord.aspx?P_ID=' + encodeURIComponent(record.P_ID)); else alert('请选择记录');" />
                <ext:Button ID="btnDelete" runat="server" Text="删除" Handler="if (record && confirm('确定删除？')) App.direct.Delete(JSON.stringify([record])).then(function () { Ext.net.directEvent('storeLoadRecord', 'Read'); });" />
            </ext:Toolbar>
            <ext:Store ID="storeLoadRecord" runat="server" OnReadData="storeLoadRecord_ReadData" />
            <ext:Column runat="server" DataIndex="UNIT_NAME" Text="机组" />
            <ext:Column runat="server" DataIndex="RECORD_CLASS" Text="类别（0 日常 1 维护 2 维修 3 更换 4 其他）" />
            <ext:Column runat="server" DataIndex="RECORD_CONTENT" Text="内容" />
            <ext:Column runat="server" DataIndex="RECORD_ISHANDLE" Text="已处理" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建时间" />
        </ext:GridPanel>
        <ext:Panel ID="Panel1" runat="server" Title="记录详情" Hidden="true">
            <ext:DisplayField ID="txtUNIT_ID" runat="server" FieldLabel="机组" />
            <ext:DisplayField ID="txtRECORD_CLASS" runat="server" FieldLabel="类别" />
            <ext:DisplayField ID="txtRECORD_CONTENT" runat="server" FieldLabel="内容" />
            <ext:DisplayField ID="txtRECORD_ISHANDLE" runat="server" FieldLabel="是否处理" />
            <ext:DisplayField ID="txtRECORD_HANDLE" runat="server" FieldLabel="处理" Hidden="true" />
            <ext:DisplayField ID="txtRECORD_RESULT" runat="server" FieldLabel="处理效果" Hidden="true" />
            <ext:DisplayField ID="txtCREATE_USER" runat="server" FieldLabel="创建人" />
            <ext:DisplayField ID="txtCREATE_DATE" runat="server" FieldLabel="创建时间" />
            <ext:DisplayField ID="txtMODIFY_DATE" runat="server" FieldLabel="修改时间" Hidden="true" />
            <ext:DisplayField ID="txtMODIFY_USER" runat="server" FieldLabel="修改人" Hidden="true" />
            <ext:DisplayField ID="txtREMARK" runat="server" FieldLabel="备注" />
        </ext:Panel>
        <iframe id="popup" style="width:100%;height:480px;border:0;display:none"></iframe>
    </form>
    <script>
        var record = null, App = window.App || {};
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; Ext.net.directEvent('storeLoadRecord', 'Read'); } };
        function popup(url) { var f = document.getElementById('popup'); f.src = url; f.style.display = ''; }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlRecord tr[data-record]'); if (!tr) return;
            [].forEach.call(tr.parentNode.querySelectorAll('tr.x-selected'), function (t) { t.classList.remove('x-selected'); }); tr.classList.add('x-selected');
            record = JSON.parse(tr.dataset.record); App.direct.Show(JSON.stringify([record]));
        });
    </script>
</body>
</html>
