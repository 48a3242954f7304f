<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Item.aspx.cs" Inherits="ALSAREL.Site.FMS.Item" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>成本项</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnItemId" runat="server" />
        <ext:Button ID="btnAdd" runat="server" Text="添加成本项" OnDirectClick="PriceItem_Event" />
        <ext:TreePanel ID="PriceItemPara" runat="server" Title="成本项（双击改名）" Listeners-ItemClick-Handler="showPara(record.data)" Listeners-ItemDblClick-Handler="rename(item, record.data)" />
        <ext:Panel ID="Introduction" runat="server" Title="参数" />
    </form>
    <script>
        function showPara(d) {
            if (!d.ITEM_ID) return;
            document.getElementById('hdnItemId').value = d.ITEM_ID;
            document.getElementById('Introduction').innerHTML = '<iframe style="width:100%;height:400px;border:0" src="ItemEdit.aspx?PID=' + encodeURIComponent(d.ITEM_ID) + '"></iframe>';
        }
        function rename(a, d) {
            if (!d.ITEM_ID) return;
            var name = prompt('成本项名称', d.ITEM_NAME);
            if (!name) return;
            var parent = a.parentNode.parentNode.closest('li');
            App.direct.Edit(parent ? JSON.parse(parent.dataset.record).id : '', d.ITEM_ID, 'ITEM_NAME', d.ITEM_NAME, name, null);
        }
    </script>
</body>
</html>
