<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialAppointDetail.aspx.cs" Inherits="ALSAREL.Site.MMS.MaterialAppointDetail" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>物料预约明细</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:GridPanel ID="gpnlOrder" runat="server" Title="任务投入物料（点选行后暂存或撤销暂存；提交生成出库单）">
            <ext:Button ID="btnRefresh" runat="server" Text="刷新" Handler="readStore('sreOrder')" />
            <ext:Button ID="btnSave" runat="server" Text="暂存预约" Handler="var r=selectedRecords('gpnlOrder');if(r.length)App.direct.AppointMaterial(JSON.stringify(r));else alert('请选择物料')" />
            <ext:Button ID="btnSaveCancel" runat="server" Text="撤销暂存" Handler="var r=selectedRecords('gpnlOrder');if(r.length)App.direct.AppointMaterialCancel(JSON.stringify(r));else alert('请选择物料')" />
            <ext:Button ID="btnSubmit" runat="server" Text="提交预约" Handler="App.direct.SubmitAppoint(JSON.stringify(allRecords('gpnlOrder')))" />
            <ext:Button ID="btnReport" runat="server" Text="报表" Hidden="true" />
            <ext:Store ID="sreOrder" runat="server" OnReadData="sreOrder_ReadData">
                <ext:ModelField runat="server" Name="P_ID" />
                <ext:ModelField runat="server" Name="ORDER_ID" />
                <ext:ModelField runat="server" Name="BATCH_CODE" />
                <ext:ModelField runat="server" Name="MATERIAL_ID" />
                <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                <ext:ModelField runat="server" Name="SPEC_DSCR" />
                <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                <ext:ModelField runat="server" Name="UNIT" />
                <ext:ModelField runat="server" Name="SUM_NUM" />
                <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                <ext:ModelField runat="server" Name="APPOINT_NUM" />
                <ext:ModelField runat="server" Name="LACK_NUM" />
                <ext:ModelField runat="server" Name="APPOINT_FLAG" />
                <ext:ModelField runat="server" Name="REMARK" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ORDER_ID" Text="任务号" />
            <ext:Column runat="server" DataIndex="BATCH_CODE" Text="批次" />
            <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编码" />
            <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
            <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
            <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
            <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
            <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="需求数量" />
            <ext:Column runat="server" DataIndex="APPOINT_NUM" Text="预约数量" />
            <ext:Column runat="server" DataIndex="LACK_NUM" Text="缺件数量" />
            <ext:Column runat="server" DataIndex="APPOINT_FLAG" Text="状态" />
            <ext:GridView ID="GridView1" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="AddWin" runat="server" Title="顺序" Hidden="true">
            <ext:ComboBox ID="OrderID" runat="server" FieldLabel="任务号" />
            <ext:NumberField ID="Seq" runat="server" FieldLabel="顺序" />
            <ext:Button ID="btnAdd" runat="server" Text="确定" />
        </ext:Window>
    </form>
    <script src="../MKM/mkm.js"></script>
    <script>function allRecords(gridId) { return [].map.call(document.querySelectorAll('#' + gridId + ' tr[data-record]'), function (t) { return JSON.parse(t.dataset.record); }); }</script>
</body>
</html>
