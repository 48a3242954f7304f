<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Para.aspx.cs" Inherits="ALSAREL.Site.FMS.Para" %>
<%@ Register Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>成本设置</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button ID="btnItem" runat="server" Text="成本项" Handler="openSelected('Item.aspx?ID=')" />
        <ext:Button ID="btnPriceItem" runat="server" Text="核算项" Handler="openSelected('PriceItem.aspx?PID=')" />
        <ext:GridPanel ID="gpnlProductList" runat="server" Title="产品">
            <ext:Store ID="sreProductList" runat="server" OnReadData="LoadProductList">
                <ext:Model ID="mdlProductList" runat="server" IDProperty="MATERIAL_ID">
                    <ext:ModelField runat="server" Name="MATERIAL_ID" />
                    <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                    <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                    <ext:ModelField runat="server" Name="UNIT" />
                </ext:Model>
            </ext:Store>
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
        </ext:GridPanel>
    </form>
    <script>
        function openSelected(url) {
            var s = document.querySelector('#gpnlProductList tr[data-record].x-selected');
            if (s) location.href = url + encodeURIComponent(JSON.parse(s.dataset.record).MATERIAL_ID);
        }
        window.addEventListener('load', function () { Ext.net.directEvent('sreProductList', 'Read'); });
        document.addEventListener('click', function (e) { var t = e.target.closest('tr[data-record]'); if (t) { document.querySelectorAll('tr.x-selected').forEach(function (r) { if (r != t) r.classList.remove('x-selected'); }); t.classList.toggle('x-selected'); } });
    </script>
</body>
</html>
