<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CostMaterialPage.aspx.cs" Inherits="ALSAREL.Site.PTM.CostMaterial.CostMaterialPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>售后备件</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidTask_id" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <ext:Panel ID="pnlWesth" runat="server">
                <ext:GridPanel ID="StateAfterSaled" runat="server" Title="待添加备件的任务单">
                    <ext:Button runat="server" Text="备件" Handler="var r=selectedOne('StateAfterSaled','请选择一个任务单'); if(r) App.direct.show(JSON.stringify([r]))" />
                    <ext:Button runat="server" Text="提交" Handler="var r=selectedOne('StateAfterSaled','请选择一个任务单'); if(r) App.direct.RepairRequest(r.TASK_ID)" />
                    <ext:Store ID="stateStore" runat="server" OnReadData="stateStore_ReadData">
                        <ext:ModelField runat="server" Name="TASK_ID" />
                        <ext:ModelField runat="server" Name="CUSTOM_ID" />
                        <ext:ModelField runat="server" Name="BATCH_CODE" />
                        <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                        <ext:ModelField runat="server" Name="PROBLEM_DSCR" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="TASK_ID" Text="任务单号" />
                    <ext:Column runat="server" DataIndex="CUSTOM_ID" Text="客户" />
                    <ext:Column runat="server" DataIndex="BATCH_CODE" Text="生产批号" />
                    <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="产品" />
                    <ext:Column runat="server" DataIndex="PROBLEM_DSCR" Text="问题描述" />
                    <ext:RowSelectionModel runat="server" Mode="Single" />
                </ext:GridPanel>
            </ext:Panel>
            <ext:Panel ID="Panel1" runat="server">
                <ext:GridPanel ID="gpAfterSaleMaterial" runat="server" Title="备件">
                    <ext:Button ID="btnAdd" runat="server" Text="添加" Handler="var t=document.forms[0].elements['hidTask_id'].value; if(t) popup('AddCostMaterial.aspx?TASK_ID='+encodeURIComponent(t))" />
                    <ext:Button runat="server" Text="修改" Handler="var r=selectedOne('gpAfterSaleMaterial','请选择一个备件'); if(r) popup('EditCostMaterial.aspx?TaskId='+encodeURIComponent(r.TASK_ID)+'&amp;P_ID='+encodeURIComponent(r.P_ID))" />
                    <ext:Button ID="btnDel" runat="server" Text="删除" Handler="var r=selectedRecords('gpAfterSaleMaterial'); if(r.length) App.direct.DeleteMaterial(JSON.stringify(r))" />
                    <ext:Store ID="storeMaterial" runat="server" OnReadData="storeMaterial_ReadData">
                        <ext:ModelField runat="server" Name="P_ID" />
                        <ext:ModelField runat="server" Name="TASK_ID" />
                        <ext:ModelField runat="server" Name="MATERIAL_ID" />
                        <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                        <ext:ModelField runat="server" Name="SPEC_DSCR" />
                        <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                        <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                        <ext:ModelField runat="server" Name="MATERIAL_PRICE" />
                        <ext:ModelField runat="server" Name="INVENTORY_NUM" />
                        <ext:ModelField runat="server" Name="REMARK" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
                    <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                    <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                    <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
                    <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
                    <ext:Column runat="server" DataIndex="MATERIAL_PRICE" Text="单价" />
                    <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="库存" />
                    <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
                    <ext:RowSelectionModel runat="server" Mode="Multi" />
                    <ext:Grouping ID="Grouping1" runat="server" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:Viewport>
        <iframe id="popup" style="width:100%;height:420px;border:0;display:none"></iframe>
    </form>
    <script src="../../MKM/mkm.js"></script>
    <script>function onPopupClosed() { readStore('storeMaterial'); }</script>
</body>
</html>
