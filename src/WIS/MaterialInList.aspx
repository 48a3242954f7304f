<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialInList.aspx.cs" Inherits="ALSAREL.Site.WIS.MaterialInList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>选择物料</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="levelid" runat="server" />
        <ext:GridPanel ID="gpnlProduct" runat="server" Title="物料（双击选择）">
            <ext:Store runat="server" OnReadData="BindProduct"><ext:Model runat="server" IDProperty="MATERIAL_ID" /></ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        // 双击的物料交回打开本页的窗口（selectMaterial，带 levelid），再关闭本窗口
        document.addEventListener('dblclick', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlProduct tr[data-record]');
            if (!tr) return;
            var r = JSON.parse(tr.dataset.record), opener = window.parent !== window ? window.parent : window.opener;
            if (opener && opener.selectMaterial) opener.selectMaterial(r, document.forms[0].elements['levelid'].value);
            if (opener && opener.App && opener.App.topWindow) opener.App.topWindow.close();
        });
    </script>
</body>
</html>
