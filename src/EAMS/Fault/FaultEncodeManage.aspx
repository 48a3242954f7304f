<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaultEncodeManage.aspx.cs" Inherits="ALSAREL.Site.EAMS.Fault.FaultEncodeManagement" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>故障代码</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagFaultEncode" runat="server" />
        <ext:Viewport ID="viewFaultEncode" runat="server">
            <input type="hidden" id="tpnlDeviceType_selected" name="tpnlDeviceType_selected" />
            <ext:TreePanel ID="tpnlDeviceType" runat="server" Title="设备分类" Listeners-ItemClick-Handler="pick(record.data);" />
            <ext:Panel ID="Panel1" runat="server">
                <ext:Panel ID="pnlNorth" runat="server">
                    <uc:wucButtonTools ID="buttonTools" runat="server" />
                </ext:Panel>
                <ext:GridPanel ID="gplFaultEncod" runat="server" Title="故障代码">
                    <ext:Store ID="storeFaultEncode" runat="server" OnReadData="storeFaultEncode_ReadData">
                        <ext:Model runat="server" IDProperty="P_ID" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="FAULTY_NAME" Text="故障代码" />
                    <ext:Column runat="server" DataIndex="FAULTY_LEVEL" Text="故障级别" />
                    <ext:Column runat="server" DataIndex="FAULTY_DSCR" Text="故障描述" />
                    <ext:Column runat="server" DataIndex="FAULTY_REASON" Text="故障原因" />
                    <ext:Column runat="server" DataIndex="FAULTY_HANDLE" Text="处理方法" />
                    <ext:Column runat="server" DataIndex="SEQ" Text="序号" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:Viewport>
    </form>
    <script src="../eams.js"></script>
    <script>
        // 选中设备分类：列出其故障代码
        function pick(n) { window.selNode = n; document.getElementById('tpnlDeviceType_selected').value = JSON.stringify(n); refresh(); }
        function refresh() { reload('storeFaultEncode'); }
        function doAdd() { if (!window.selNode) alert('请先选择设备分类'); else popup('FaultEncodeAdd.aspx?SORT_ID=' + encodeURIComponent(window.selNode.SORT_ID)); }
        function doEdit() { var r = selectedRecord(); if (r) popup('FaultEncodeEdit.aspx?P_ID=' + encodeURIComponent(r.P_ID)); }
        function doDelete() { deleteRows('DeleteFaulty'); }
    </script>
</body>
</html>
