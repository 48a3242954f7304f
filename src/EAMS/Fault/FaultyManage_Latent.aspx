<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaultyManage_Latent.aspx.cs" Inherits="ALSAREL.Site.EAMS.Fault.FaultLatent" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>隐患记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagFaultLat" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <ext:Viewport ID="viewFaultLatent" runat="server">
            <ext:TreePanel ID="tpnlDeviceClassification" runat="server" Title="设备" Listeners-ItemClick-Handler="pickDevice(record.data);" />
            <ext:Panel ID="Panel1" runat="server">
                <ext:Panel ID="pnlNorth" runat="server">
                    <uc:wucButtonTools ID="buttonTools" runat="server" />
                </ext:Panel>
                <ext:GridPanel ID="gplFaultLatent" runat="server" Title="隐患记录">
                    <ext:Store ID="storeDanger" runat="server" OnReadData="storeDanger_ReadData">
                        <ext:Model runat="server" IDProperty="P_ID" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备" />
                    <ext:Column runat="server" DataIndex="FAULTY_DSCR" Text="隐患描述" />
                    <ext:Column runat="server" DataIndex="START_DATE" Text="发现时间" />
                    <ext:Column runat="server" DataIndex="STATUS" Text="状态（1 已处理）" />
                    <ext:Column runat="server" DataIndex="HANDLE_USER" Text="处理人" />
                    <ext:Column runat="server" DataIndex="HANDLE_DATE" Text="处理时间" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:Viewport>
    </form>
    <script src="../eams.js"></script>
    <script>
        // 选中设备节点：按设备编码列出隐患；编辑页以设备主键取设备
        function pickDevice(n) { if (n.TYPE != 'DEVICE') return; window.device = n; document.getElementById('hdnDeviceID').value = n.DEVICE_NO; refresh(); }
        function refresh() { reload('storeDanger'); }
        function doAdd() { popup('FaultyManage_Latent_Add.aspx?SORT_ID=HAZARD'); }
        function doEdit() { var r = selectedRecord(); if (r) popup('FaultLatentEditPage.aspx?P_ID=' + encodeURIComponent(r.P_ID) + '&DeviceID=' + encodeURIComponent(window.device.id)); }
        function doDelete() { deleteRows('DeleteFaultyRecord'); }
    </script>
</body>
</html>
