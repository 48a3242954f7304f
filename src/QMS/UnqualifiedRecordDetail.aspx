<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UnqualifiedRecordDetail.aspx.cs" Inherits="ALSAREL.Site.QMS.UnqualifiedRecordDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>不合格品明细</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <ext:Panel ID="plOrder" runat="server" Title="不合格品">
                <ext:GridPanel ID="ElementGrid" runat="server">
                    <ext:Toolbar ID="Toolbar1" runat="server">
                        <ext:Button ID="btnOutbound" runat="server" Text="出库" OnDirectClick="btnOutbound_Event" />
                        <ext:Button ID="btnRefresh" runat="server" Text="刷新" Handler="readStore('ElementStore')" />
                        <ext:Button ID="btnExport" runat="server" Text="导出" OnClick="SaveToExcel" />
                    </ext:Toolbar>
                    <ext:Store ID="ElementStore" runat="server" OnReadData="InfoBind" />
                    <ext:GridView ID="GridView1" runat="server" />
                    <ext:CheckboxSelectionModel ID="CheckboxSelectionModel1" runat="server" />
                    <ext:DirectEvent runat="server" Name="ItemDblClick" OnEvent="GridDBClick" />
                    <ext:DirectEvent runat="server" Name="Command" OnEvent="Command" />
                </ext:GridPanel>
                <ext:GridPanel ID="CompleteGrid" runat="server" Title="已出库">
                    <ext:DateField ID="dfStart" runat="server" FieldLabel="开始" />
                    <ext:DateField ID="dfEnd" runat="server" FieldLabel="结束" />
                    <ext:Button ID="Button1" runat="server" Text="导出" OnClick="SaveToExcel2" />
                    <ext:Store ID="CompleteStore" runat="server" OnReadData="CompleteStorageInfoBind" />
                    <ext:GridView ID="GridView2" runat="server" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:Viewport>
    </form>
    <script src="../BOM/Bom.js"></script>
</body>
</html>
