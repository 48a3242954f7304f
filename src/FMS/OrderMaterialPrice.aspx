<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderMaterialPrice.aspx.cs" Inherits="ALSAREL.Site.FMS.OrderMaterialPrice" %>
<%@ Register Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>价格计算</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnMaterial" runat="server" />
        <ext:Hidden ID="hdnOrder" runat="server" />
        <ext:Hidden ID="hdnMaterialName" runat="server" />
        <ext:Hidden ID="hdnPID" runat="server" />
        <ext:TaskManager ID="TaskManager1" runat="server">
            <ext:DirectEvent runat="server" Name="Update" OnEvent="RefreshProgress" />
        </ext:TaskManager>
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:Button ID="btnCalculate" runat="server" Text="计算" Handler="calculate()" />
        <ext:Button ID="btnView" runat="server" Text="查看结果" Handler="document.getElementById('winResult').style.display=''; Ext.net.directEvent('sreResult','Read');" />
        <div id="mask"></div>
        <ext:FormPanel ID="fpnlDetail" runat="server" Title="核算参数" />
        <ext:Window ID="winResult" runat="server" Title="计算结果">
            <ext:GridPanel ID="gpnlResult" runat="server">
                <ext:Store ID="sreResult" runat="server" OnReadData="LoadResult">
                    <ext:Model ID="mdlResult" runat="server">
                        <ext:ModelField runat="server" Name="ITEM_NAME" />
                        <ext:ModelField runat="server" Name="PARA_NAME" />
                        <ext:ModelField runat="server" Name="PARA_VALUE" />
                    </ext:Model>
                </ext:Store>
                <ext:Column runat="server" DataIndex="ITEM_NAME" Text="核算项" />
                <ext:Column runat="server" DataIndex="PARA_NAME" Text="参数" />
                <ext:Column runat="server" DataIndex="PARA_VALUE" Text="值" />
                <ext:Grouping ID="Grouping1" runat="server" />
            </ext:GridPanel>
            <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="document.getElementById('winResult').style.display='none';" />
        </ext:Window>
    </form>
    <script>
        function updateMask(text) { document.getElementById('mask').textContent = text; }
        function calculate() {
            var o = {};
            document.querySelectorAll('#fpnlDetail [name]').forEach(function (e) { o[e.name] = e.value; });
            document.getElementById('hdnJson').value = JSON.stringify(o);
            App.direct.CalculatePrice();
        }
    </script>
</body>
</html>
