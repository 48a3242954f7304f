<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaultManagement.aspx.cs" Inherits="ALSAREL.Site.EAMS.Fault.FaultManagement" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>故障记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagFault" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <ext:Viewport ID="viewFault" runat="server">
            <ext:TreePanel ID="tpnlFaultClassification" runat="server" Title="故障分类" Listeners-ItemClick-Handler="window.selNode = record.data;" />
            <ext:Panel ID="Panel1" runat="server">
                <ext:Panel ID="pnlNorth" runat="server">
                    <label>设备</label>
                    <select id="device" onchange="pickDevice(this.value);">
                        <option value=""></option>
<% foreach (ALSAREL.Core.Model.EAM_DEVICE_INFO d in new ALSAREL.Core.Bussiness.EAMS.bllDevice().GetDeviceLedger()) { %>
                        <option value="<%: d.DEVICE_NO %>"><%: d.DEVICE_NO %> <%: d.DEVICE_NAME %></option>
<% } %>
                    </select>
                    <uc:wucButtonTools ID="buttonTools" runat="server" />
                    <ext:Button ID="btnRepair" runat="server" Text="申请维修" Handler="repair();" />
                </ext:Panel>
                <ext:GridPanel ID="gplFault" runat="server" Title="故障记录">
                    <ext:Store ID="storeFaultRecord" runat="server" OnReadData="storeFaultRecord_ReadData">
                        <ext:Model runat="server" IDProperty="P_ID" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备" />
                    <ext:Column runat="server" DataIndex="FAULTY_NAME" Text="故障代码" />
                    <ext:Column runat="server" DataIndex="FAULTY_DSCR" Text="故障描述" />
                    <ext:Column runat="server" DataIndex="START_DATE" Text="开始时间" />
                    <ext:Column runat="server" DataIndex="END_DATE" Text="结束时间" />
                    <ext:Column runat="server" DataIndex="HANDLE_USER" Text="处理人" />
                    <ext:Column runat="server" DataIndex="STATUS" Text="状态（1 已申请维修）" />
                    <ext:RowExpander ID="RowExpander1" runat="server" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:Viewport>
    </form>
    <script src="../eams.js"></script>
    <script>
        function pickDevice(no) { document.getElementById('hdnDeviceID').value = no; refresh(); }
        function refresh() { reload('storeFaultRecord'); }
        function doAdd() { if (!window.selNode) alert('请先选择故障分类'); else popup('FaultAdd.aspx?SORT_ID=' + encodeURIComponent(window.selNode.id)); }
        function doEdit() { var r = selectedRecord(); if (r) popup('FaultEditPage.aspx?P_ID=' + encodeURIComponent(r.P_ID) + '&DeviceID=' + encodeURIComponent(r.DEVICE_ID)); }
        function doDelete() { deleteRows('DeleteFaultyRecord'); }
        function repair() { var r = selectedRecord(); if (r && confirm('为故障“' + (r.FAULTY_NAME || '') + '”申请维修？')) App.direct.RepairRequest(r.P_ID); }
    </script>
</body>
</html>
