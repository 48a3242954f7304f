<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PriceItem.aspx.cs" Inherits="ALSAREL.Site.FMS.PriceItem" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>核算项</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnMaterialId" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:GridPanel ID="gpnlMaterialItem" runat="server" Title="核算项">
            <ext:Store ID="sreMaterialItem" runat="server" OnReadData="LoadMaterialItem">
                <ext:Model runat="server" IDProperty="ITEM_ID">
                    <ext:ModelField runat="server" Name="ITEM_ID" />
                    <ext:ModelField runat="server" Name="ITEM_NAME" />
                    <ext:ModelField runat="server" Name="PARENT_ID" />
                    <ext:ModelField runat="server" Name="CREATE_DATE" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="ITEM_NAME" Text="核算项" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建日期" />
        </ext:GridPanel>
        <ext:Button ID="btnNew" runat="server" Text="新增" Handler="showForm({})" />
        <ext:Button ID="btnEdit" runat="server" Text="编辑" Handler="var s=document.querySelector('#gpnlMaterialItem tr[data-record].x-selected'); if (s) showForm(JSON.parse(s.dataset.record));" />
        <ext:Button ID="btnPara" runat="server" Text="参数" Handler="var s=document.querySelector('#gpnlMaterialItem tr[data-record].x-selected'); if (s) location.href='ItemEdit.aspx?PID='+encodeURIComponent(JSON.parse(s.dataset.record).ITEM_ID);" />
        <ext:Window ID="winEditor" runat="server" Title="核算项">
            <ext:FormPanel ID="fplDetail" runat="server">
                <ext:Hidden ID="hdnPID" runat="server" />
                <label>核算项 <input id="ITEM_NAME" type="text" /></label>
                <ext:Button ID="btnSave" runat="server" Text="保存" Handler="fillJson()" OnDirectClick="btnSave_Click" />
            </ext:FormPanel>
        </ext:Window>
    </form>
    <script>
        var current = {};
        function showForm(r) {
            current = r;
            document.getElementById('winEditor').style.display = '';
            document.getElementById('hdnPID').value = r.ITEM_ID || '';
            document.getElementById('ITEM_NAME').value = r.ITEM_NAME || '';
        }
        function fillJson() {
            document.getElementById('hdnJson').value = JSON.stringify({ ITEM_ID: document.getElementById('hdnPID').value, PARENT_ID: current.PARENT_ID || '', ITEM_NAME: document.getElementById('ITEM_NAME').value });
        }
        window.addEventListener('load', function () { Ext.net.directEvent('sreMaterialItem', 'Read'); });
        document.addEventListener('click', function (e) { var t = e.target.closest('tr[data-record]'); if (t) { document.querySelectorAll('tr.x-selected').forEach(function (r) { if (r != t) r.classList.remove('x-selected'); }); t.classList.toggle('x-selected'); } });
    </script>
</body>
</html>
