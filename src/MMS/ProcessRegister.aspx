<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProcessRegister.aspx.cs" Inherits="ALSAREL.Site.MMS.ProcessRegister" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工序登记</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnOrderId" runat="server" />
        <ext:Hidden ID="hdnMaterialId" runat="server" />
        <ext:Hidden ID="hdnBillId" runat="server" />
        <ext:TreePanel ID="tpnlRegisterTask" runat="server" Title="生产中的任务（点选查看工序）">
            <ext:Button ID="Button2" runat="server" Text="刷新" Handler="refreshTrees({tpnlRegisterTask:'RefreshTree'})" />
            <ext:Button ID="btnComplete" runat="server" Text="任务完成" Handler="treeAction('tpnlRegisterTask','TaskComplete',{tpnlRegisterTask:'RefreshTree'})" />
        </ext:TreePanel>
        <ext:GridPanel ID="gpnlProcess" runat="server" Title="工序">
            <ext:Button ID="Button1" runat="server" Text="刷新" Handler="Ext.net.directEvent('sreProcess','Read')" />
            <ext:Button ID="btnRegister" runat="server" Text="登记" Handler="register()" />
            <ext:Store ID="sreProcess" runat="server" OnReadData="sreProcess_ReadData">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="SECTION_NAME" />
                <ext:ModelField runat="server" Name="PROCESS_NAME" />
                <ext:ModelField runat="server" Name="SEQ_NO" />
                <ext:ModelField runat="server" Name="HOUR" />
                <ext:ModelField runat="server" Name="STATUS" />
                <ext:ModelField runat="server" Name="REGISTER_HOUR" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="SEQ_NO" Text="序号" />
            <ext:Column runat="server" DataIndex="SECTION_NAME" Text="工段" />
            <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序" />
            <ext:Column runat="server" DataIndex="HOUR" Text="工时" />
            <ext:Column runat="server" DataIndex="STATUS" Text="完成(1)" />
            <ext:Column runat="server" DataIndex="REGISTER_HOUR" Text="登记工时" />
        </ext:GridPanel>
        <iframe id="popup" style="width:100%;height:400px;border:0;display:none"></iframe>
    </form>
    <script src="mms.js"></script>
    <script>
        App.topWindow = { close: function () { var f = document.getElementById('popup'); f.style.display = 'none'; f.src = 'about:blank'; Ext.net.directEvent('sreProcess', 'Read'); } };
        function onTaskSelect(t) {
            if (!t.ORDER_ID) return;
            document.getElementById('hdnOrderId').value = t.ORDER_ID; document.getElementById('hdnMaterialId').value = t.MATERIAL_ID; document.getElementById('hdnBillId').value = t.BILL_ID || '';
            Ext.net.directEvent('sreProcess', 'Read');
        }
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('#gpnlProcess tr[data-record]'); if (!tr) return; [].forEach.call(document.querySelectorAll('#gpnlProcess tr.x-selected'), function (r) { r.classList.remove('x-selected'); }); tr.classList.add('x-selected'); });
        function register() {
            var tr = document.querySelector('#gpnlProcess tr.x-selected[data-record]'); if (!tr) { alert('请选择工序'); return; }
            var f = document.getElementById('popup'); f.src = 'ProcessRegisterDetail.aspx?ID=' + encodeURIComponent(JSON.parse(tr.dataset.record).P_ID); f.style.display = '';
        }
    </script>
</body>
</html>
